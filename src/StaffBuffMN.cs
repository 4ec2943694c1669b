/*
 * Holds one manager skill bonus and drives the auto-grill toggle label for a hired manager. Awake
 * registers the component on GameData so other code can reach it. AddCount and RemoveCount set or
 * clear the skill type and points that ManagerResult reads. The auto-grill methods read the hire
 * state from the manager and the flag from player data, then update the label and show a toast or
 * notice. ApplyBuffMent builds the display sentence for a buff type.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class StaffBuffMN : MonoBehaviour
{
	JsonData _jsonList = null;

	public List<float> _pointPerValue = new List<float> ();
	public List<string> _buffName = new List<string> ();
	public List<GameObject> _buffListGroup = new List<GameObject> ();
	public List<StaffBuffObjMN> _staffBuffObjList = new List<StaffBuffObjMN> ();
	public List<GameObject> _skillIconGroup = new List<GameObject> ();
	public List<GameObject> _buffApplyBtn = new List<GameObject> ();
	public List<GameObject> _autoGrilledChk = new List<GameObject> ();

	public string _currentBuffTitle;

	public float _buffRate;

	public int _typeSkillCount;
	public int _skillPoint;

	public bool _managerMNSkill;

	public UILabel _autoChk;

	int canUsingBuffCount = 0;
	
	void Awake ()
	{
		GameData.Instance._staffBuffMN = this;
	}

	public void AddCount (int type, int value)
	{
		_managerMNSkill = true;
		_typeSkillCount = type;
		_skillPoint = value;
	}

	public void RemoveCount ()
	{
		_managerMNSkill = false;
		_typeSkillCount = 0;
		_skillPoint = 0;
	}

	/// <summary>
	/// Returns a bonus only when a skill is active and the requested type matches the stored one;
	/// otherwise it returns 0. Types 0–2 give half the points and type 3 gives fifty times the
	/// points. For example, 4 skill points yield 2 for type 0 and 200 for type 3, while any other
	/// type yields 0.
	/// </summary>
	public float ManagerResult (int type)
	{
		float currentBuff = 0;
		float result = _skillPoint;

		if (type == _typeSkillCount && _managerMNSkill)
		{
			switch (type)
			{
				case 0 :
					currentBuff = result * 0.5f;
					break;

				case 1 :
					currentBuff = result * 0.5f;
					break;

				case 2 :
					currentBuff = result * 0.5f;
					break;

				case 3 :
					currentBuff = result * 50f;
					break;
			}
		}

		return currentBuff;
	}

	/// <summary>
	/// Only sets the label text, with no popup and no save. There are three outcomes: hired with
	/// the flag on, hired with the flag off, or no manager hired.
	/// </summary>
	public void InitManagerState ()
	{
		if (GameData.Instance._managerMN.isManagerHire)
		{
			if (GameData.Instance._playerData._nowAutoGrilled)
				_autoChk.text = Localization.Get ("UI_TITLE_45");

			else
				_autoChk.text = Localization.Get ("UI_TITLE_48");
		}

		else
		{
			_autoChk.text = Localization.Get ("UI_TITLE_6");
		}
	}

	/// <summary>
	/// Does nothing in challenge mode. With a manager hired, it flips the flag on both the manager
	/// and player data so the two stay equal, then toasts the new state. Without a manager, it
	/// shows a notice instead.
	/// </summary>
	public void ManagerAutoGrilledChk ()
	{
		if (!GameData.Instance._orderMN._nowChallengeMode)
		{
			UIMN uiMN = GameData.Instance._uiMN;
			String autoChkString = String.Empty;
			
			if (GameData.Instance._managerMN.isManagerHire && !GameData.Instance._orderMN._nowChallengeMode)
			{
				if (GameData.Instance._playerData._nowAutoGrilled)
				{
					autoChkString = Localization.Get ("UI_TITLE_48");
					GameData.Instance._managerMN.autoGrilledChk = false;
					GameData.Instance._playerData._nowAutoGrilled = false;
				}
				
				else
				{
					autoChkString = Localization.Get ("UI_TITLE_45");
					GameData.Instance._managerMN.autoGrilledChk = true;
					GameData.Instance._playerData._nowAutoGrilled = true;
				}
				
				uiMN.ToastPopup (autoChkString);
				
				if (GameData.Instance._playerData._nowAutoGrilled)
					_autoChk.text = Localization.Get ("UI_TITLE_45");
				
				else
					_autoChk.text = Localization.Get ("UI_TITLE_48");
			}

			else
			{
				_autoChk.text = Localization.Get ("UI_TITLE_6");
				
				autoChkString = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("STAFF_MANAGER_NONE"));
				
				uiMN.NoticePopupOpen (0, autoChkString, null, "", 1);
			}

			// Saving runs in both branches, including when no manager is hired and nothing was
			// toggled.
			GameData.Instance.SaveData ();
		}
	}

	/// <summary>
	/// Reports the current auto-grill state in a toast and on the label, without toggling it or
	/// saving.
	/// </summary>
	public void CurrentAutoGrillState ()
	{
		if (!GameData.Instance._orderMN._nowChallengeMode)
		{
			UIMN uiMN = GameData.Instance._uiMN;
			String autoChkString = String.Empty;
			
			if (GameData.Instance._managerMN.isManagerHire && !GameData.Instance._orderMN._nowChallengeMode)
			{
				if (GameData.Instance._playerData._nowAutoGrilled)
					autoChkString = Localization.Get ("UI_TITLE_45");
				
				else
					autoChkString = Localization.Get ("UI_TITLE_48");
				
				uiMN.ToastPopup (autoChkString);
				
				if (GameData.Instance._playerData._nowAutoGrilled)
					_autoChk.text = Localization.Get ("UI_TITLE_45");
				
				else
					_autoChk.text = Localization.Get ("UI_TITLE_48");
			}

			else
			{
				_autoChk.text = Localization.Get ("UI_TITLE_6");
			}
		}
	}

	public void ManagerInfo ()
	{
		ManagerMN managerMN = GameData.Instance._managerMN;

		if (managerMN.isManagerHire)
		{
			GameData.StaffLoadData loadData = GameData.Instance._staffLoadDataDic [managerMN.index];
		}
	}

	/// <summary>
	/// Returns an empty string for types outside 0–4. Type 3 scales the value by 0.01 before
	/// formatting, so 250 is shown as 2.5. Type 4 uses a fixed sentence with the raw value and a
	/// percent sign instead of a localization key.
	/// </summary>
	public string ApplyBuffMent (int type, float buffValue)
	{
		string result = string.Empty;

		switch (type)
		{
			case 0 :
				result = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("BUFF_MENT0"), buffValue.ToString ());
				break;

			case 1 :
				result = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("BUFF_MENT1"), buffValue.ToString ());
				break;

			case 2 :
				result = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("BUFF_MENT2"), buffValue.ToString ());
				break;

			case 3 :
				result = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("BUFF_MENT3"), (buffValue * 0.01f).ToString ());
				break;

			case 4 :
				result = "성공 - 스텝들의 굽기 성공률을 " + buffValue + "% 올려준다";
				break;
		}

		return result;
	}
}
