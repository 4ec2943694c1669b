using System.Text;
using UnityEngine;

public class LocalizationBuilder : MonoBehaviour
{
	private StringBuilder sb;

	private void Awake()
	{
		GameData.Instance._localizationBuilder = this;
	}

	public string SentenceBuild(string text, int order)
	{
		this.sb = new StringBuilder();
		this.sb.Append(text);
		this.sb.Append(order);
		return this.sb.ToString();
	}

	public string SentenceBuild(string text, float price)
	{
		this.sb = new StringBuilder();
		this.sb.Append(text);
		// Formats the float with the current culture, so the decimal separator can vary.
		this.sb.Append(price);
		return this.sb.ToString();
	}

	public string SentenceBuild(string text)
	{
		this.sb = new StringBuilder();
		this.sb.Append(text);
		return this.sb.ToString();
	}

	public string SentenceBuild(string text, string par_1)
	{
		this.sb = new StringBuilder();
		// AppendFormat throws FormatException if text references an index beyond the given
		// arguments.
		this.sb.AppendFormat(text, par_1);
		return this.sb.ToString();
	}

	public string SentenceBuild(string text, string par_1, string par_2)
	{
		this.sb = new StringBuilder();
		this.sb.AppendFormat(text, par_1, par_2);
		return this.sb.ToString();
	}

	public string SentenceBuild(string text, string par_1, string par_2, string par_3)
	{
		this.sb = new StringBuilder();
		this.sb.AppendFormat(text, par_1, par_2, par_3);
		return this.sb.ToString();
	}
}
