/*
 * Fills one loan option's labels from parallel lists held by the bank manager, indexed by type,
 * and tracks which option is currently picked. InitBankLoanObj must run before SelectBankLoanObj,
 * because it caches the bank manager that selection writes to.
 */
using UnityEngine;
using System.Collections.Generic;

public class BankLoanObjMN : MonoBehaviour
{	
	public int type;

	public UILabel _titleLabel;
	public UILabel _interestExplainLabel;
	public UILabel _needCreaditPointLabel;
	public UILabel _loanGoldLabel;
	public GameObject _select;
	
	public List<GameObject> _bg = new List<GameObject>();

	UIMN _uiMN;
	BankMN _bankMN;

	public void InitBankLoanObj()
	{	
		_uiMN = GameData.Instance._uiMN;
		_bankMN = GameData.Instance._bankMN;

		_titleLabel.text = Localization.Get(_bankMN._loanTitle[type]);
		
		// Types up to 2 and higher types get different unit text, and the rate is stored as a
		// fraction, so 0.05 shows as 5%.
		string strUnit = (type <= 2) ? Localization.Get("UI_TITLE_98") : Localization.Get("UI_TITLE_99");
		_interestExplainLabel.text = Localization.Get("UI_TITLE_100") + strUnit + _bankMN._interest[type] * 100 + "%";

		_needCreaditPointLabel.text = _bankMN._needCreaditPoint[type].ToString();
		_loanGoldLabel.text = _bankMN._loanGold[type].ToString();

		if (type <= 2)
		{
			_uiMN.ListOrder(_bg, 0);
		}
		else
		{
			_uiMN.ListOrder(_bg, 1);
		}
	}

	/// <summary>
	/// Only one option is selected at a time, held in GameData.Instance._bankLoanObjMN. The
	/// previous holder's marker is hidden before this row takes over, and the bank's current-loan
	/// title then follows the new choice.
	/// </summary>
	public void SelectBankLoanObj()
	{
		if (GameData.Instance._bankLoanObjMN == null)
		{
			GameData.Instance._bankLoanObjMN = this;
			_select.SetActive(true);
		}
		else
		{
			GameData.Instance._bankLoanObjMN._select.SetActive(false);
			GameData.Instance._bankLoanObjMN = this;

			_select.SetActive(true);
		}

		_bankMN._currentLoanTitleLabel.text = Localization.Get(_bankMN._loanTitle[type]);
	}
}
