/*
 * Handles one part-time job entry: choosing it stores its index in player data and the job
 * manager, reinitializes the job, and moves the highlight from the last chosen entry.
 */
using UnityEngine;

public class PartTimeJobObjMN : MonoBehaviour
{
	public int index;
	public GameObject _select;
	public UILabel _title;
	public UILabel _explain;

	public void SetPartTimeJobObj(string title)
	{
		_title.text = title;
	}

	public void PartTimeJobChoice()
	{
		GameData.Instance._playerData.currentPartTimeJobIndex = index;
		GameData.Instance._partTimeJobMN.currentIndex = index;
		GameData.Instance._partTimeJobMN.InitPartTime(true);
		// This is null on the first choice, before any entry has been highlighted.
		if (GameData.Instance._partTimeJobObjMN != null)
		{
			GameData.Instance._partTimeJobObjMN._select.SetActive(false);
		}
		_select.SetActive(true);
		GameData.Instance._partTimeJobObjMN = this;
	}
}
