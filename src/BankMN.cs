/*
 * Runs the bank screen: switching product tabs, the loan system, banner-ad settings, a random gift
 * popup and buying gold with diamonds. It registers itself in GameData.Instance in Awake, where
 * loan rows read it, and keeps its persistent state in GameData.Instance._playerData, saving after
 * the changes that matter. A loan is picked on a BankLoanObjMN row and confirmed through a notice
 * popup that calls back by method name. Update then charges interest each time the loan timer
 * passes loanTimerLimit. Loan types up to 2 use simple interest and cost credit points, while
 * higher types use compound interest.
 */
using UnityEngine;
using System.Collections.Generic;

public class BankMN : MonoBehaviour
{	
	public UIGrid _financeGrid;

	public GameObject _loanTimerObj;
	public UILabel _currentMyCreaditPointLabel;
	public UILabel _currentLoanTitleLabel;
	public UILabel _loanTimerLabel;
	public UISprite _loanTimerGaze;
	public UILabel _loanAndInterstLabel;
	public UILabel _loanSpecificLabel;
	public float loanTimer;
	/// <summary>
	/// Length of one interest period in seconds, since Update adds Time.deltaTime to the loan
	/// timer; it also scales the gauge fill.
	/// </summary>
	public float loanTimerLimit;

	public UILabel _freeCoinAdsRemainCountLabel;
	public UILabel _freeDiaAdsRemainCountLabel;
	public UILabel _bottomAdsStateLabel;	

	public float _bannerTimer;
	public float _bannerTimerLimit;
	
	public GameObject _bankNewObj;
	public GameObject _sponcerTapNewObj;
	public GameObject _specialTapNewObj;
	public GameObject _couponObj;
	public GameObject _nasObj;
	public GameObject _tnkObj;
	public UIScrollView _sponcerlist;
	
	public List<int> _purchaseDiaCount = new List<int> ();
	public List<int> _purchaseGoldCount = new List<int> ();

	public List<GameObject> _specialPackageBlock = new List<GameObject> ();
	public List<GameObject> _specialPackageBlockPopup = new List<GameObject> ();
	public List<GameObject> _specialPackageObj = new List<GameObject> ();
	public UIGrid _diaList;
	public UIGrid _specialPopupList;

	UIMN _uiMN;

	public bool _seasonItemEnable;

	public List<GameObject> _bankProductList = new List<GameObject>();
	public List<GameObject> _bankPackageSortBtn = new List<GameObject>();
	public List<GameObject> _bankTapBtn = new List<GameObject>();
	public List<GameObject> _bankGoldPackageObj = new List<GameObject>();
	public List<GameObject> _bankDiaPackageObj = new List<GameObject>();
	public List<GameObject> _bankSpecialPackageObj = new List<GameObject>();
	public List<int> _needDiaValue = new List<int>();
	public List<string> _needCashValue = new List<string>();
	public List<string> _needCashValue_Won = new List<string>();	
	public List<GameObject> _loanBtn = new List<GameObject>();
	public List<GameObject> _loanObjList = new List<GameObject>();
	/// <summary>
	/// _loanTitle, _needCreaditPoint, _interest and _loanGold are parallel lists indexed by loan
	/// type. _interest holds a fraction per period.
	/// </summary>
	public List<string> _loanTitle = new List<string>();
	public List<int> _needCreaditPoint = new List<int>();
	public List<float> _interest = new List<float>();
	public List<float> _loanGold = new List<float>();
	public List<GameObject> _bottomAdsStateBtn = new List<GameObject>();
	public GameObject _specialPopupPresentObj;
	
	public List<UILabel> _specialKitCostLabel = new List<UILabel>();
	public List<UILabel> _specialKitCostLabelPopup = new List<UILabel>();

	/// <summary>
	/// Index of the gold pack chosen in PurchaseGoldToDia, kept here because the confirm popup
	/// later calls PurchaseGoldDone with no arguments.
	/// </summary>
	int purchaseGoldOrder=0;

	void Awake()
	{
		GameData.Instance._bankMN = this;
	}

	/// <summary>
	/// Leaves the diamond grid enabled with hideInactive on, so inactive children take no slot in
	/// the layout.
	/// </summary>
	public void DiaListScroll()
	{
		_diaList.enabled = true;
		_diaList.hideInactive = false;
		_diaList.hideInactive = true;
	}

	void Update()
	{
		if (GameData.Instance._gameLoadingState == 4)
		{
			if (GameData.Instance._playerData.nowLoan)
			{
				// Brings the timer panel in whenever a loan is active but the panel is inactive.
				if (!_loanTimerObj.activeInHierarchy)
				{
					TweenLoanTimer(_loanTimerObj, true);
				}

				GameData.Instance._playerData.nowLoanTimer += Time.deltaTime;
				
				// The gauge fills from 0 toward 1 over one period, so 30 s into a 60 s limit gives
				// 0.5.
				_loanTimerGaze.fillAmount = GameData.Instance._playerData.nowLoanTimer / loanTimerLimit * 1.0f;

				if (GameData.Instance._playerData.nowLoanTimer > loanTimerLimit) //주기마다 대출금 이자 차감
				{
					List<float> loanValues = new List<float>();
					
					if (GameData.Instance._playerData.currentSelectLoan <= 2)
					{
						loanValues = IsolationValue(GameData.Instance._playerData.interestCount);
					}
					else
					{
						loanValues = WellfareValue(GameData.Instance._playerData.interestCount);
					}					
					
					// Charges the interest returned for the current interestCount, which is the
					// amount accrued over that many periods. With 1000 gold at 0.1 simple
					// interest, count 1 charges 100 and count 2 charges 200. The (int) cast
					// applies before the negation, so the fraction is dropped.
					GameData.Instance._gm.GoldGet((int)loanValues[1] * -1);
					GameData.Instance._playerData.interestCount++;
					
					loanValues.Clear();
					
					// The count has already been advanced, so the label shows what the next period
					// will charge.
					if (GameData.Instance._playerData.currentSelectLoan <= 2)
					{
						loanValues = IsolationValue(GameData.Instance._playerData.interestCount);
					}
					else
					{
						loanValues = WellfareValue(GameData.Instance._playerData.interestCount);
					}
					
					_loanTimerLabel.text = ((int)loanValues[1]).ToString();
					
					// The timer resets only after charging, and the save stores the new count.
					GameData.Instance._playerData.nowLoanTimer = 0;
					GameData.Instance.SaveData();
				}
			}			
		}
	}

	/// <summary>
	/// Hiding the present icon restarts the game manager's show timer from 0; showing it leaves
	/// that timer alone.
	/// </summary>
	public void SpecialPresentObjOnOff(bool activeChk = true)
	{
		_specialPopupPresentObj.SetActive(activeChk);

		if(!activeChk)
		{
			GameData.Instance._gm._specialPopupPresentShowTimer = 0;
		}
	}

	public void ShowSpecialPresentPopup()
	{
		if(SpecialPopupChk())
		{
			float random = UnityEngine.Random.Range(0f, 1f);

			// When SpecialPopupChk holds, a roll above 0.5 opens the special package screen
			// instead of a gift. A roll in (0.3, 0.5] gives 10000 gold, and anything lower gives 1
			// diamond; the next present limit is then 600.
			if(random > 0.5f)
			{
				GameData.Instance._uiMN.OpenSpecialPackage();				
			}
			else
			{
				if(random > 0.3f)
				{
					string msg = Localization.Get("PRESENT_MENT_GOLD");
					GameData.Instance._uiMN.NoticePopupOpen(0, msg, null, "CloseAllNoticePopup", 0);
					GameData.Instance._gm.GoldGet(10000);
				}
				else
				{
					string msg = Localization.Get("PRESENT_MENT_DIA");
					GameData.Instance._uiMN.NoticePopupOpen(0, msg, null, "CloseAllNoticePopup", 0);
					GameData.Instance._gm.DiaGet(1);
				}
			}

			GameData.Instance._gm._specialPopupPresentTimerLimit = 600;
		}
		else
		{
			float random = UnityEngine.Random.Range(0f, 1f);
			
			// Without an open package, rolls above 0.4 give 10000 gold and the rest give 1
			// diamond, with a longer limit of 1200.
			if(random > 0.4f)
			{
				string msg = Localization.Get("PRESENT_MENT_GOLD");
				GameData.Instance._uiMN.NoticePopupOpen(0, msg, null, "CloseAllNoticePopup", 0);
				GameData.Instance._gm.GoldGet(10000);
			}
			else
			{
				string msg = Localization.Get("PRESENT_MENT_DIA");
				GameData.Instance._uiMN.NoticePopupOpen(0, msg, null, "CloseAllNoticePopup", 0);
				GameData.Instance._gm.DiaGet(1);
			}

			GameData.Instance._gm._specialPopupPresentTimerLimit = 1200;
		}

		SpecialPresentObjOnOff(false);
	}

	/// <summary>
	/// True as soon as any entry of _specialPackage_New is false; an empty list gives false.
	/// </summary>
	public bool SpecialPopupChk()
	{
		bool chk = false;

		for(int i=0; i<GameData.Instance._playerData._specialPackage_New.Count; i++)
		{
			if(GameData.Instance._playerData._specialPackage_New[i] == false)
			{
				chk = true;
				break;
			}
		}

		return chk;
	}

	public void InitSpecialKit()
	{		
	}

	/// <summary>
	/// Clears the active loan without charging or saving. interestCount is left as is until
	/// LoanStartDone sets it to 1 again.
	/// </summary>
	public void ResetLoan()
	{
		if (_loanTimerObj.activeInHierarchy)
		{
			TweenLoanTimer(_loanTimerObj, false);
		}
		
		GameData.Instance._playerData.nowLoanTimer = 0;
		GameData.Instance._playerData.nowLoan = false;
		GameData.Instance._playerData.currentSelectLoan = 0;
	}
	
	/// <summary>
	/// true slides the panel in from x 800 to 365, and false slides it back out, with y fixed at
	/// -225. The object is activated first and stays active after sliding out, so activeInHierarchy
	/// checks still see it as shown.
	/// </summary>
	public void TweenLoanTimer(GameObject obj, bool direction)
	{
		TweenPosition tp = _loanTimerObj.GetComponent<TweenPosition>();
		_loanTimerObj.SetActive(true);

		if(direction)
		{
			tp.from = new Vector3 (800f, -225f, 0f);
			tp.to = new Vector3 (365f, -225f, 0f);
		}
		else
		{
			tp.from = new Vector3 (365f, -225f, 0f);
			tp.to = new Vector3 (800f, -225f, 0f);
		}

		// ResetToBeginning snaps to the start point before playing, so a tween already running
		// restarts rather than continuing from its current point.
		tp.ResetToBeginning();
		tp.PlayForward();
		tp.enabled = true;
	}

	/// <summary>
	/// Needs GameData.Instance._uiMN and player data in place. Loan rows are initialised here,
	/// which they need before SelectBankLoanObj can be used.
	/// </summary>
	public void InitBankMN()
	{
		_uiMN = GameData.Instance._uiMN;

		if(GameData.Instance._playerData._onePlusOneDia == null)
		{
			GameData.Instance._playerData._onePlusOneDia = new List<bool>();
		}

		// A missing or empty _onePlusOneDia gets five true flags; a list that already has entries
		// is kept.
		if(GameData.Instance._playerData._onePlusOneDia.Count == 0)
		{
			for(int i=0;i<5; i++)
			{
				GameData.Instance._playerData._onePlusOneDia.Add(true);
			}
		}

		for (int i=0; i<_bankGoldPackageObj.Count; i++)
		{
			_bankGoldPackageObj[i].GetComponent<BankFinanceObjMN>().InitBankFinanceObj();
		}

		for (int i=0; i<_bankDiaPackageObj.Count; i++)
		{
			_bankDiaPackageObj[i].GetComponent<BankFinanceObjMN>().InitBankFinanceObj();
		}

		for(int i=0; i<_loanObjList.Count; i++)
		{
			_loanObjList[i].GetComponent<BankLoanObjMN>().InitBankLoanObj();
		}

		// The timer label uses whatever currentSelectLoan and interestCount are stored, even when
		// no loan is active.
		List<float> loanValues = new List<float>();
		
		if (GameData.Instance._playerData.currentSelectLoan <= 2)
		{
			loanValues = IsolationValue(GameData.Instance._playerData.interestCount);
		}
		else
		{
			loanValues = WellfareValue(GameData.Instance._playerData.interestCount);
		}

		_loanTimerLabel.text = loanValues[1].ToString();

		BankNewChk();
	}

	/// <summary>
	/// The bank badge stays until both the sponsor and special tabs have been opened; the special
	/// tab badge tracks only the special tab.
	/// </summary>
	public void BankNewChk()
	{
		if(GameData.Instance._playerData.sponserTap && GameData.Instance._playerData.specialTap)
		{
			_bankNewObj.SetActive(false);
		}
		else
		{
			_bankNewObj.SetActive(true);
		}
		
		_specialTapNewObj.SetActive(!GameData.Instance._playerData.specialTap);
	}

	/// <summary>
	/// Opening this tab also counts as visiting the sponsor tab, since InitSponcerTap sets
	/// sponserTap, saves and logs its event.
	/// </summary>
	public void GoldPurchaseTap()
	{
		_uiMN.ListOrder(_bankProductList, 2);
		_uiMN.ListOrder(_bankPackageSortBtn, 0);
		_uiMN.ListOrder (_bankSpecialPackageObj, 100);
		_uiMN.ListOrder(_bankTapBtn, 2);
		_financeGrid.Reposition();

		InitSponcerTap();
		SetBottomAds();
	}

	/// <summary>
	/// Resetting the scroll view after toggling the coupon entry lets the list fit its changed
	/// contents.
	/// </summary>
	public void IOSHideObj(bool chk)
	{
		_couponObj.SetActive (chk);
		_sponcerlist.ResetPosition ();
	}

	public void DiaPurchaseTap()
	{		
		_uiMN.ListOrder(_bankProductList, 0);
		_uiMN.ListOrder(_bankPackageSortBtn, 1);
		_uiMN.ListOrder(_bankTapBtn, 0);
		_financeGrid.Reposition();
	}

	/// <summary>
	/// Package visibility is refreshed before the tab switch, then the visit is recorded and saved
	/// so the badge stays cleared.
	/// </summary>
	public void SpecialPackageTap()
	{
		InitSpecialKit();
		SpecialPackageBlock();
		_uiMN.ListOrder(_bankProductList, 1);
		_uiMN.ListOrder(_bankPackageSortBtn, 2);
		_uiMN.ListOrder(_bankTapBtn, 0);

		GameData.Instance._firebaseMN.LogEvent("SpecialMenu");

		GameData.Instance._playerData.specialTap = true;
		GameData.Instance.SaveData();

		BankNewChk();
	}

	public void SpecialPackageBlock()
	{
		if(GameData.Instance._playerData._specialPackage_New == null)
		{
			GameData.Instance._playerData._specialPackage_New = new List<bool>();
		}

		// Four true entries are appended whenever there are fewer than four, so an empty list
		// becomes four entries. The loop below indexes the three object lists with the same i, so
		// each of them needs at least as many entries.
		if(GameData.Instance._playerData._specialPackage_New.Count < 4)
		{
			for(int i=0; i<4; i++)
			{
				GameData.Instance._playerData._specialPackage_New.Add(true);
			}
		}

		int blockCount = 0;
		
		for(int i=0; i<GameData.Instance._playerData._specialPackage_New.Count; i++)
		{
			// Without _day7Chk the loop stops before the last entry, leaving that package's
			// objects as they were.
			if(!GameData.Instance._inappPurchaseMN._day7Chk)
			{
				if(i == GameData.Instance._playerData._specialPackage_New.Count-1)
				{
					break;
				}
			}

			_specialPackageBlock[i].SetActive(!GameData.Instance._playerData._specialPackage_New[i]);
			_specialPackageBlockPopup[i].SetActive(!GameData.Instance._playerData._specialPackage_New[i]);

			// Only the first two true entries get their package object shown. For [false, true,
			// true, true], objects 1 and 2 show, 0 and 3 hide, and blocks show only for index 0.
			if(blockCount < 2)
			{
				if(GameData.Instance._playerData._specialPackage_New[i])
				{
					blockCount++;
					_specialPackageObj[i].SetActive(GameData.Instance._playerData._specialPackage_New[i]);
				}
				else
				{
					_specialPackageObj[i].SetActive(false);
				}
			}
			else
			{
				_specialPackageObj[i].SetActive(false);
			}
		}

		_specialPopupList.enabled = true;
	}

	/// <summary>
	/// Each purchase button logs its own event, then passes a fixed pair of arguments to
	/// BuySpecialPack.
	/// </summary>
	public void PurchaseSpecialPack()
	{
		GameData.Instance._firebaseMN.LogEvent("special1Click");
		GameData.Instance._inappPurchaseMN.BuySpecialPack(10, 8);
	}

	public void PurchaseSpecialPack_A()
	{
		GameData.Instance._firebaseMN.LogEvent("special2Click");
		GameData.Instance._inappPurchaseMN.BuySpecialPack(11, 6);
	}

	public void PurchaseSpecialPack_B()
	{
		GameData.Instance._firebaseMN.LogEvent("special3Click");
		GameData.Instance._inappPurchaseMN.BuySpecialPack(12, 7);
	}

	public void PurchaseSpecialPack_C()
	{
		GameData.Instance._firebaseMN.LogEvent("special4Click");
		GameData.Instance._inappPurchaseMN.BuySpecialPack(13, 9);
	}

	/// <summary>
	/// Does nothing until a loan row has been selected. The confirm popup calls LoanStartDone on
	/// this object by name, so renaming that method breaks confirmation.
	/// </summary>
	public void LoanStart()
	{
		if (GameData.Instance._bankLoanObjMN != null)
		{
			int type = GameData.Instance._bankLoanObjMN.type;
			string msg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOAN_CHK"), Localization.Get(_loanTitle[type]));
			_uiMN.NoticePopupOpen(1, msg, gameObject, "LoanStartDone", 0);
		}
	}

	public void LoanStartDone()
	{
		// Relies on the row picked in LoanStart still being selected when the popup confirms.
		int type = GameData.Instance._bankLoanObjMN.type;
		List<float> loanValues = new List<float>();
		GameData.PlayerData _pd = GameData.Instance._playerData;

		// Types up to 2 cost credit points and only show a notice if there are too few; higher
		// types skip the credit check and cost none.
		if(type <= 2)
		{
			if(_needCreaditPoint[type] <= GameData.Instance._playerData.creaditPoint)
			{
				_pd.creaditPoint -= _needCreaditPoint[type];
				// currentSelectLoan must be set before IsolationValue or WellfareValue runs,
				// because both read it instead of taking the type.
				_pd.currentSelectLoan = type;
				_pd.nowLoan = true;
				// The count starts at 1, so the first label shows one period's interest: 1000 gold
				// at 0.1 shows 100.
				_pd.interestCount = 1;

				_uiMN.CloseAllPopup();

				GameData.Instance._gm.GoldGet((int)_loanGold[type]);

				string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("LOAN_CONFIRM"), Localization.Get (_loanTitle[type]));
				_uiMN.NoticePopupOpen (0, msg, null, "CloseAllNoticePopup", 0);

				loanValues = IsolationValue(_pd.interestCount);
				_loanTimerLabel.text = loanValues[1].ToString();
				
				TweenLoanTimer(_loanTimerObj, true);

				GameData.Instance._firebaseMN.LogEvent("loanUse");
			}
			else
			{
				string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("LOAN_CREADIT_LACK"));
				_uiMN.NoticePopupOpen (0, msg, null, string.Empty, 1);
			}
		}
		else
		{
			_pd.currentSelectLoan = type;
			_pd.nowLoan = true;
			_pd.interestCount = 1;
			_uiMN.CloseAllPopup();

			GameData.Instance._firebaseMN.LogEvent("loanUse");

			string msg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOAN_CONFIRM"), Localization.Get(_loanTitle[type]));
			GameData.Instance._gm.GoldGet((int)_loanGold[type]);
			_uiMN.NoticePopupOpen(0, msg, null, "CloseAllNoticePopup", 0);
			loanValues = WellfareValue(_pd.interestCount);
			_loanTimerLabel.text = loanValues[1].ToString();
			
			TweenLoanTimer(_loanTimerObj, true);
		}

		GameData.Instance._playerData = _pd;
	}
	
	/// <summary>
	/// Repayment is the principal plus the interest for the current interestCount: 1000 gold at 0.1
	/// simple interest after count 3 costs 1300. With too little gold nothing changes and only a
	/// notice appears.
	/// </summary>
	public void ReturnAllLoan()
	{
		float returnValue = 0f;
		float moneyValue = 0f;
		float interestValue = 0f;
		List<float> loanValues = new List<float>();

		GameData.PlayerData _pd = GameData.Instance._playerData;
		int type = _pd.currentSelectLoan;
		
		if (type <= 2)
		{
			// Values are read before currentSelectLoan is cleared below, since both calculators
			// look it up.
			loanValues = IsolationValue(_pd.interestCount);
			moneyValue = loanValues[0];
			interestValue = loanValues[1];
		}
		else
		{
			loanValues = WellfareValue(_pd.interestCount);
			moneyValue = loanValues[0];
			interestValue = loanValues[1];
		}

		returnValue = moneyValue + interestValue;

		if (_pd.gold >= returnValue)
		{
			GameData.Instance._firebaseMN.LogEvent("loanReturn");

			_pd.nowLoan = false;
			_pd.nowLoanTimer = 0;
			_pd.currentSelectLoan = 0;
			TweenLoanTimer(_loanTimerObj, false);
			
			_uiMN.ListOrder(_loanBtn, 0);
			
			// Re-selecting the first row makes the default loan the picked option again and resets
			// the shown title.
			_loanObjList[0].GetComponent<BankLoanObjMN>().SelectBankLoanObj();

			// The (int) cast drops the fraction before negating.
			GameData.Instance._gm.GoldGet((int)returnValue * -1);

			string msg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOAN_RETURN"), returnValue.ToString());
			_uiMN.NoticePopupOpen(0, msg, null, string.Empty, 1);
		}
		else
		{
			string msg = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOAN_RETURN_LACK"));
			_uiMN.NoticePopupOpen(0, msg, null, string.Empty, 1);
		}
	}

	/// <summary>
	/// Shows credit points, the title for currentSelectLoan, loan buttons chosen by whether a loan
	/// is active, and the total and breakdown from CalcurateInterst.
	/// </summary>
	public void InitLoanTap()
	{
		GameData.PlayerData _pd = GameData.Instance._playerData;
		_currentMyCreaditPointLabel.text = _pd.creaditPoint.ToString();
		_currentLoanTitleLabel.text = Localization.Get(_loanTitle[_pd.currentSelectLoan]);

		if (_pd.nowLoan)
		{
			_uiMN.ListOrder(_loanBtn, 1);
		}
		else
		{
			_uiMN.ListOrder(_loanBtn, 0);
		}

		_loanAndInterstLabel.text = CalcurateInterst(0);
		_loanSpecificLabel.text = CalcurateInterst(1);
		_uiMN.ListOrder(_bankTapBtn, 1);
	}

	/// <summary>
	/// Re-applies the stored banner setting so the label, button and banner match it, then records
	/// the tab visit and saves.
	/// </summary>
	public void InitSponcerTap()
	{
		GameData.PlayerData _pd = GameData.Instance._playerData;
		_freeCoinAdsRemainCountLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FREE_ADS_REMAIN"), _pd.dailyFreeAdsCount.ToString ());
		_uiMN.ListOrder(_bankTapBtn, 2);

		SettingBottomAds(GameData.Instance._playerData.bottomAdsOnOff);

		GameData.Instance._firebaseMN.LogEvent("SpawnMenu");
		GameData.Instance._playerData.sponserTap = true;
		GameData.Instance.SaveData();

		BankNewChk();
	}
	
	public void SetBottomAds()
	{
		if(GameData.Instance._playerData.bottomAdsOnOff == true)
		{
			GameData.Instance._uiMN.BannerPopupUpDown(true);
			GameData.Instance._adsManager.BannerAdsInit();
		}
		else
		{
			GameData.Instance._uiMN.BannerPopupUpDown(false);
			GameData.Instance._adsManager.RemoveBannerAds ();
		}
	}

	/// <summary>
	/// Stores the flag without saving; OnOffBottomAds is the path that also saves. Turning banners
	/// off also zeroes the banner timer.
	/// </summary>
	public void SettingBottomAds(bool chk)
	{		
		GameData.Instance._playerData.bottomAdsOnOff = chk;

		if(GameData.Instance._playerData.bottomAdsOnOff)
		{
			_bottomAdsStateLabel.text = Localization.Get("UI_TITLE_82");
			GameData.Instance._uiMN.ListOrder (_bottomAdsStateBtn, 0);
		}
		else
		{
			_bottomAdsStateLabel.text = Localization.Get("UI_TITLE_83");
			GameData.Instance._uiMN.ListOrder (_bottomAdsStateBtn, 1);
			GameData.Instance._playerData.bannerTimer = 0;
		}
		
		SetBottomAds();
	}

	public void OnOffBottomAds()
	{
		GameData.Instance._playerData.bottomAdsOnOff = !GameData.Instance._playerData.bottomAdsOnOff;		
		SettingBottomAds(GameData.Instance._playerData.bottomAdsOnOff);
		GameData.Instance.SaveData();
	}
	
	/// <summary>
	/// The granted amount and the number in the message are separate literals and must be changed
	/// together.
	/// </summary>
	public void RewardSponcerAds()
	{
		GameData.Instance._gm.GoldGet(5000);
		string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("ADS_GOLD_GET"), "5000");
		_uiMN.NoticePopupOpen (0, msg, null, "CloseAllNoticePopup", 0);
	}

	/// <summary>
	/// Type 0 gives the total owed as a truncated integer formatted with N1 in the current culture,
	/// so 1000 + 210.5 becomes 1210 and then "1,210.0" under en-US. Type 1 gives a bracketed
	/// principal and interest breakdown, and any other type returns an empty string.
	/// </summary>
	public string CalcurateInterst(int returnType)
	{
		string returnString = string.Empty;
		GameData.PlayerData _pd = GameData.Instance._playerData;
		List<float> loanValues = new List<float>();

		if (_pd.currentSelectLoan <= 2)
		{
			loanValues = IsolationValue(_pd.interestCount);
		}
		else
		{
			loanValues = WellfareValue(_pd.interestCount);
		}

		float moneyValue = loanValues[0];
		float interestValue = loanValues[1];

		switch (returnType)
		{
			case 0 :
				returnString = ((int)(moneyValue + interestValue)).ToString("N1");
				break;

			case 1 :
				returnString = "(" + Localization.Get("UI_TITLE_79") + ": " + moneyValue + Localization.Get("UI_TITLE_80") + ": " + interestValue.ToString("N1") + ")";
				break;
		}

		return returnString;
	}

	/// <summary>
	/// Returns principal then interest using compound interest, money times (1 + rate) to the power
	/// count, minus money. For 1000 at 0.1 and count 2, 1000 × 1.21 − 1000 = 210. Count 0 gives no
	/// interest, and the type comes from currentSelectLoan.
	/// </summary>
	public List<float> WellfareValue(int count)
	{
		List<float> _list = new List<float>();
		float money = _loanGold[GameData.Instance._playerData.currentSelectLoan];
		
		//복리 이자
		float interest = 1.0f + _interest[GameData.Instance._playerData.currentSelectLoan];
		
		float interestPow = Mathf.Pow(interest, count);
		interest = money * interestPow - money;
		
		_list.Add(money);
		_list.Add(interest);

		return _list;
	}

	/// <summary>
	/// Returns principal then interest using simple interest, one period's interest times count.
	/// For 1000 at 0.1 and count 3, (1100 − 1000) × 3 = 300. The type comes from currentSelectLoan.
	/// </summary>
	public List<float> IsolationValue(int count)
	{
		List<float> _list = new List<float>();
		float money = _loanGold[GameData.Instance._playerData.currentSelectLoan];

		float interest = money * (1.0f + _interest[GameData.Instance._playerData.currentSelectLoan]);
		interest -= money;
		interest *= count;

		_list.Add(money);
		_list.Add(interest);

		return _list;
	}

	/// <summary>
	/// order indexes both _needDiaValue and _purchaseGoldCount and must be valid for each; it is
	/// kept in purchaseGoldOrder for the callback.
	/// </summary>
	public void PurchaseGoldToDia(int order)
	{
		purchaseGoldOrder = order;
		
		string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("CAPITAL_GOLD"), _needDiaValue [order].ToString (), _purchaseGoldCount [order].ToString());
		_uiMN.NoticePopupOpen (1, msg, gameObject, "PurchaseGoldDone", 0);
	}
	
	public void PurchaseGoldDone()
	{
		// Diamonds are checked only here, at confirm time, not when the popup opens.
		if(GameData.Instance._playerData.diamond >= _needDiaValue[purchaseGoldOrder])
		{
			string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("CAPITAL_GOLD_CONFIRM"), _purchaseGoldCount[purchaseGoldOrder].ToString());
			_uiMN.NoticePopupOpen (0, msg, null, "CloseAllNoticePopup", 0);

			GameData.Instance._gm.GoldGet(_purchaseGoldCount[purchaseGoldOrder]);
			GameData.Instance._gm.DiaGet(_needDiaValue[purchaseGoldOrder] * -1);
			
			string eventName = string.Empty;
			
			// Orders 0 to 2 map to fixed event names; any other order leaves the name empty.
			switch(purchaseGoldOrder)
			{
			case 0:
				eventName = "buyGold1000";
				break;			
			case 1:
				eventName = "buyGold15000";
				break;			
			case 2:
				eventName = "buyGold200000";
				break;
			}

			GameData.Instance._firebaseMN.LogEvent(eventName);
		}
		else
		{
			string msg = GameData.Instance._localizationBuilder.SentenceBuild (Localization.Get ("DIA_LACK"));
			_uiMN.NoticePopupOpen (0, msg, null, string.Empty, 1);
		}
	}
}
