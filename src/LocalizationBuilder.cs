/*
 * Builds display strings, either by appending a number to text or by filling a format template
 * with one to three string arguments. The instance registers itself in GameData on Awake.
 */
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
		// A new builder is made on every call, so no text carries over between calls.
		sb = new StringBuilder();
		sb.Append(text);
		sb.Append(order);
		return sb.ToString();
	}

	public string SentenceBuild(string text, float price)
	{
		sb = new StringBuilder();
		sb.Append(text);
		// Append(float) uses the current culture's number format.
		sb.Append(price);
		return sb.ToString();
	}

	public string SentenceBuild(string text)
	{
		sb = new StringBuilder();
		sb.Append(text);
		return sb.ToString();
	}

	public string SentenceBuild(string text, string par_1)
	{
		sb = new StringBuilder();
		// A placeholder index greater than the arguments given raises a FormatException.
		sb.AppendFormat(text, par_1);
		return sb.ToString();
	}

	public string SentenceBuild(string text, string par_1, string par_2)
	{
		sb = new StringBuilder();
		sb.AppendFormat(text, par_1, par_2);
		return sb.ToString();
	}

	public string SentenceBuild(string text, string par_1, string par_2, string par_3)
	{
		sb = new StringBuilder();
		sb.AppendFormat(text, par_1, par_2, par_3);
		return sb.ToString();
	}
}
