/*
 * Runs the game's weekly accounting cycle: it times each week, keeps per-week spending and income
 * totals, and resets the game after a bankruptcy. Update adds frame time to _currentSpendTime and,
 * once that passes _monthToMinute, calls SaveTaxData(false), which saves and hands off to
 * NextTaxData. NextTaxData either starts the next week through InitTax or, when gold is zero or
 * below, flags bankruptcy and opens the bankruptcy popup. From that state the player is either
 * revived with ad gold (BankurupcyAdsRivival) or the shop is rebuilt from scratch (Bankurupcy).
 * Other systems report each purchase or sale through ApplyTaxData, which also refreshes the ledger
 * labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaxMN : MonoBehaviour {

    public List<GameObject> _tenCount = new List<GameObject>();
    public List<GameObject> _oneCount = new List<GameObject>();

    public int year;
    public int month;
    public int _countWeek;
    /// <summary>
    /// Length of one week in seconds, compared against _currentSpendTime in Update. InitTax sets it
    /// to 180, so the Inspector value only counts until the first week rollover.
    /// </summary>
    public int _monthToMinute;      //3분
    public int _purchaseFishCount;
    public int _purchaseOven;
    public int _purchaseStore;
    public int _purchaseDecoCost;
    public int _upgradeOvenCost;
    public int _humanSalaryCost;
    public float _microDustDecreaseValue;
    public float _currentDiscountMicrodust;
    public int _totalUsingGold;
    /// <summary>
    /// Income for the current week; labels 29 and 31 are built from it together with
    /// _purchaseFishCount and _purchaseOven.
    /// </summary>
    public int _totalIncome;
    public int _fishSellCount;
    public int _ovenResellCost;
    public int _companyHelpCost;
    public int _visitCount;
    public int _currentSellCost;
    private int timerToDay;

    private int countDay;
    public float _currentSpendTime;
    /// <summary>
    /// While true, Update can end the week. It is cleared as soon as the week ends so the rollover
    /// runs once instead of every frame, and only InitTax sets it again.
    /// </summary>
    public bool _isCanCharggedTax;

    /// <summary>
    /// Lowered by case 4 of ApplyTaxData by half a percent of each sale amount.
    /// </summary>
    public int _sellLevel;
    /// <summary>
    /// Gold granted by BankurupcyAdsRivival after the player's gold is set to zero.
    /// </summary>
    public int _adsRivivalGold;
    public bool _isBankruptcy;

    public UILabel _currentMonth;
    public UILabel _currentWeek;
    public UISprite _timerGaze;

    public bool BankurupcyChk;

    void Awake()
    {
        // Registers this instance on the shared GameData singleton, which is how every other
        // manager reaches it.
        GameData.Instance._taxMN = this;

        // Derived from the week length; with the 180 seconds that InitTax uses this gives 6.
        timerToDay = _monthToMinute / 30;
    }

    void Update()
    {
        // Week time only accumulates once loading has reached state 4, so time spent loading does
        // not count toward the week.
        if (GameData.Instance._gameLoadingState != 4)
            return;

        // Time.deltaTime is in seconds, so _currentSpendTime is seconds elapsed in the current
        // week.
        _currentSpendTime += Time.deltaTime;

        if (_isCanCharggedTax)
        {
            if (_monthToMinute < _currentSpendTime)
            {
                // The flag is cleared before SaveTaxData(false). That call reaches NextTaxData,
                // which may start a new week through InitTax and set the flag again.
                _isCanCharggedTax = false;
                SaveTaxData(false);
            }
        }
    }

    public void BankurupcyAdsRivival()
    {
        // Sends every client with an open order away without a penalty before the list is cleared,
        // so no order object is left behind.
        for (int i = 0; i < GameData.Instance._orderMN._currentOrderList.Count; i++)
        {
            GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>().ExitClientNotPenalty();
        }
        GameData.Instance._orderMN._currentOrderList.Clear();
		GameData.Instance._playerData._clientDataList.Clear();

        // Gold is set to zero first so the revival amount replaces a negative balance instead of
        // being added to it.
        GameData.Instance._playerData.gold = 0;
        GameData.Instance._gm.GoldGet(_adsRivivalGold, true);

        GameData.Instance._gm._bankurupcySelectTimerChk = false;
        GameData.Instance._gm._bankurupcySelectTimer = 0f;

        // Only the bankruptcy state and popups are cleared here. Week timing and the ledger totals
        // are left unchanged.
        _isBankruptcy = false;
        GameData.Instance._uiMN.CloseAllPopup();
        GameData.Instance._uiMN.CloseAllNoticePopup();
        GameData.Instance._backKeyMN.Normal();
	}

    public void BankurupcyPopup()
    {
        // Passing false lets the save also close the week if its time has already run out, before
        // the tax paper is shown.
        SaveTaxData(false);
        GameData.Instance._uiMN.ShowTaxPaper();
    }

    public void NextTaxData()
    {
        // A balance of zero counts as bankruptcy, not only a negative one.
        if (GameData.Instance._playerData.gold > 0)
        {
            InitTax();
        }
        else
        {
            _isBankruptcy = true;
            // The balance is clamped so the bankruptcy popup never shows a negative amount.
            GameData.Instance._playerData.gold = 0;
            GameData.Instance._uiMN.OpenBankurupcyPopup();

        }
        // Both branches clear the temporary gold gained and lost counters, so each week starts
        // them from zero.
        GameData.Instance._tempGetGold = 0;
        GameData.Instance._tempLoseGold = 0;
    }

    public void InitTax()
    {
        // Weeks count 0 to 3, so a month is four weeks and months run 0 to 11. For example, week 3
        // of month 11 becomes week 0 of month 0 and the year goes up by one.
        if (_countWeek < 3)
        {
            _countWeek++;
        }
        else
        {
            _countWeek = 0;
            month++;
            if(month == 12)
            {
                month = 0;
                year++;
            }
        }

        // One week lasts 180 seconds of _currentSpendTime.
        _monthToMinute = 180;    //3분

        // Every weekly total goes back to zero, including _currentSpendTime, so Update starts
        // timing the new week from the moment this runs.
        _purchaseFishCount = 0;
        _purchaseOven = 0;
        _upgradeOvenCost = 0;
        _purchaseDecoCost = 0;
        _humanSalaryCost = 0;
        _purchaseStore = 0;
        _microDustDecreaseValue = 0;
        _currentDiscountMicrodust = 0;
        _totalUsingGold = 0;
        _fishSellCount = 0;
        _ovenResellCost = 0;
        _companyHelpCost = 0;
        _totalIncome = 0;
        _visitCount = 0;
        _currentSpendTime = 0;
        timerToDay = _monthToMinute / 30;

        _isCanCharggedTax = true;

        // The new calendar position is copied into the player data so the save made below stores
        // it.
        GameData.Instance._playerData.currentWeek = _countWeek;
        GameData.Instance._playerData.currentMonth = month;
        GameData.Instance._playerData.currentYear = year;

        // These label updates repeat InitTaxData. Because the totals were just zeroed, labels 29,
        // 30 and 31 all show 0.
        GameData.Instance._uiMN._labelList[25].text = string.Format("{0:n0}", _microDustDecreaseValue);
        GameData.Instance._uiMN._labelList[23].text = GameData.Instance._playerData._bankurupcyCount + 1 + "번째창업";
        GameData.Instance._uiMN._labelList[29].text = _totalIncome + "";
        GameData.Instance._uiMN._labelList[30].text = (_purchaseFishCount + _purchaseOven) + "";
        GameData.Instance._uiMN._labelList[31].text = (_totalIncome - (_purchaseFishCount + _purchaseOven)) + "";

        // Called with its default argument, SaveTaxData only saves here and cannot call
        // NextTaxData again.
        SaveTaxData();
    }

    public void Bankurupcy()
    {
        // Sums the purchase price of items still pending in occupied oven slots (_btnOrder above
        // zero); that gold is given back together with the reopening help later.
        int refundGold = 0;

        for (int i = 0; i < GameData.Instance._kitchenMN._ovenSpace.Count; i++)
        {
            EmptyOvenMN emptyOven = GameData.Instance._kitchenMN._ovenSpace[i].GetComponent<EmptyOvenMN>();
            if (emptyOven._typeOven > 0)
            {
                if (emptyOven._btnOrder > 0)
                {
                    emptyOven.DeleteItem();
                    refundGold += emptyOven.buyItemGold;
                }

                emptyOven._ovenItem.ResetOvenItem(true);
            }
        }

        for (int i = 0; i < GameData.Instance._playerData._ovenSpaceDataDic.Count; i++)
        {
            // Resets every oven slot to its starting layout: the slot with order 0 gets type 1,
            // order 1 stays purchased but empty, and all later slots are no longer owned. Each
            // slot returns to level 1. Every entry is written back after it is edited.
            GameData.OvenSpaceData data = GameData.Instance._playerData._ovenSpaceDataDic[i];

            if (data.order == 0)
            {
                data.type = 1;
            }
            else if (data.order == 1)
            {
                data.purchased = true;
                data.type = 0;
            }
            else
            {
                data.purchased = false;
                data.type = 0;
            }
            data.level = 1;
            GameData.Instance._playerData._ovenSpaceDataDic[i] = data;
        }

        for (int i = 0; i < GameData.Instance._orderMN._clientWaitingPool.Count; i++)
        {
            GameData.Instance._orderMN._clientWaitingPool[i].GetComponent<OrderObj>().ResetClient();
        }

        GameData.Instance._orderMN.TimerReset();

        GameData.Instance._orderMN._currentOrderList.Clear();

        GameData.Instance._playerData._clientDataList.Clear();

        // Only recipes that already have an entry are touched, so no new collection entries are
        // created; the ones that exist keep their entry but their count goes to 0.
        for (int i = 0; i < GameData.Instance._collectionMN._recipeObj.Count; i++)
        {
            if (GameData.Instance._playerData._collectionDataList.ContainsKey(i) == true)
            {
                GameData.CollectionData collectionData = GameData.Instance._playerData._collectionDataList[i];
                collectionData.count = 0;
                GameData.Instance._playerData._collectionDataList[i] = collectionData;
            }
        }

        StaffMN staffMN = GameData.Instance._staffMN;
        staffMN.FireManager();

        for (int i = 0; i < staffMN._staffList.Count; i++)
        {
            staffMN._staffList[i].GetComponent<StaffObjMN>().RemoveToOven(true);
        }

        for (int i = 0; i < staffMN._getStaffList.Count; i++)
        {
            Destroy(staffMN._getStaffList[i]);
        }

        staffMN._getStaffList.Clear();

        GameData.Instance._staffBuffMN.RemoveCount();

        // Staff entries are read by keys 1 through Count, so the keys are expected to start at 1
        // and have no gaps; a missing key would throw here.
        for (int i = 1; i < GameData.Instance._playerData._staffDataList.Count + 1; i++)
        {
            GameData.StaffSaveData staffData = GameData.Instance._playerData._staffDataList[i];
            staffData.purchased = false;
            staffData.workingType = 0;
            GameData.Instance._playerData._staffDataList[i] = staffData;
        }

        GameData.Instance._managerMN.RemoveManager();

        for (int i = 0; i < GameData.Instance._staffMN._staffDictonary.Count; i++)
        {
            GameData.Instance._staffMN._staffDictonary[i].GetComponent<StaffListObj>().InitStaffInfo();
        }
        GameData.Instance._staffMN._staffScrollView.ResetPosition();

        GameData.Instance._kitchenMN.InitKitchenData();

        _isBankruptcy = false;
        GameData.Instance._uiMN.CloseAllNoticePopup();

        GameData.Instance._bankMN.ResetLoan();

        // InitTax moves the calendar forward, zeroes the weekly totals and saves, all before gold,
        // fame and loans are reset below. The final SaveData at the end stores those later
        // changes.
        InitTax();

        GameData.Instance._nowGrilledCount = 0;
        GameData.Instance._currentSellCount = 0;
        GameData.Instance._playerData._bankurupcyCount++;

        // The help amounts are read by the fame level the player had at bankruptcy. This must
        // happen before playerFameLevel is set to 0 a few lines below.
        GameData.FameData fameData = GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel];

        int helpGold = fameData.reopenHelpGold;
        int helpDia = fameData.reopenHelpDia;

        GameData.Instance._playerData.gold = 0;

        GameData.Instance._playerData.playerFameLevel = 0;
        GameData.Instance._playerData.totalFameExp = 0;
        GameData.Instance._playerData.microDust = 0;

        GameData.Instance._playerData.totalFameExp *= 0.8f;
        GameData.Instance._gm.GoldGet(helpGold + refundGold, true);
        // Returns 20% of all diamonds spent, rounded down; for example, 57 spent gives 11 back.
        // totalUsingDia is only zeroed after this call, so it still holds the full amount here.
        GameData.Instance._gm.DiaGet(helpDia + Mathf.FloorToInt(GameData.Instance._playerData.totalUsingDia * 0.2f));

        GameData.Instance._gm._bankurupcySelectTimerChk = false;

        GameData.Instance._playerData.nowLoan = false;
        GameData.Instance._playerData.currentSelectLoan = 0;
        GameData.Instance._playerData.interestCount = 0;
        GameData.Instance._playerData.nowLoanTimer = 0;
        GameData.Instance._playerData.creaditPoint = 1;
        GameData.Instance._playerData.totalUsingDia = 0;

        // After every staff member was marked unpurchased above, the staff listed in
        // _reOpenClienIndex are marked purchased again. Indices that have no staff entry are
        // skipped.
        for (int i = 0; i < GameData.Instance._playerData._reOpenClienIndex.Count; i++)
        {
            int staffIndex = GameData.Instance._playerData._reOpenClienIndex[i];

            if (GameData.Instance._playerData._staffDataList.ContainsKey(staffIndex))
            {
                GameData.StaffSaveData staffData = GameData.Instance._playerData._staffDataList[staffIndex];
                staffData.purchased = true;

                GameData.Instance._playerData._staffDataList[staffIndex] = staffData;
            }
        }

        GameData.Instance._staffMN.StaffPopup();
        GameData.Instance._staffMN.InitStaffScroll();
        GameData.Instance._famousMN.FameReset();
       
        UIMN uimn = GameData.Instance._uiMN;
        GameData.Instance._totalNeedFishCount = 0;
        GameData.Instance._nowGrilledCount = 0;
        GameData.Instance._famousMN.CalculatePlayerFameous(0);
        GameData.Instance._microdustMN.InitMicrodust();
        // Label 6 shows micro dust with one decimal place, which is 0.0 after the reset.
        uimn._labelList[6].text = GameData.Instance._playerData.microDust.ToString("N1");
        
        GameData.Instance.SaveData();
    }

    public void RestoreScene()
    {
        // Mirrors Bankurupcy's reset of ovens, clients, staff and loans. It also clears store data
        // and, outside the tutorial, resets fish data. It grants no help gold or diamonds, does
        // not advance the week and does not save.
        int refundGold = 0;

        for (int i = 0; i < GameData.Instance._kitchenMN._ovenSpace.Count; i++)
        {
            EmptyOvenMN emptyOven = GameData.Instance._kitchenMN._ovenSpace[i].GetComponent<EmptyOvenMN>();
            if (emptyOven._typeOven > 0)
            {
                if (emptyOven._btnOrder > 0)
                {
                    emptyOven.DeleteItem();
                    refundGold += emptyOven.buyItemGold;
                }
                emptyOven._ovenItem.ResetOvenItem(true);
            }
        }

        for (int i = 0; i < GameData.Instance._playerData._ovenSpaceDataDic.Count; i++)
        {
            GameData.OvenSpaceData data = GameData.Instance._playerData._ovenSpaceDataDic[i];

            if (data.order == 0)
            {
                data.type = 1;
            }
            else if (data.order == 1)
            {
                data.purchased = true;
                data.type = 0;
            }
            else
            {
                data.purchased = false;
                data.type = 0;
            }
            data.level = 1;
            GameData.Instance._playerData._ovenSpaceDataDic[i] = data;
        }

        for (int i = 0; i < GameData.Instance._orderMN._clientWaitingPool.Count; i++)
        {
            GameData.Instance._orderMN._clientWaitingPool[i].GetComponent<OrderObj>().ResetClient();
        }

        GameData.Instance._orderMN.TimerReset();

        GameData.Instance._orderMN._currentOrderList.Clear();

        GameData.Instance._playerData._clientDataList.Clear();

        if (!GameData.Instance._isNowTutorial)
        {
            // Each fish entry, by keys 1 through Count, gets its micro dust, taste experience and
            // level back from the loaded base data; other saved fish fields are kept.
            for (int i = 1; i < GameData.Instance._playerData._fishDataList.Count + 1; i++)
            {
                GameData.FishSaveData fishSaveData = GameData.Instance._playerData._fishDataList[i];
                GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[i];

                fishSaveData.microdust = fishLoadData.microdust;
                fishSaveData.tasteExp = fishLoadData.tasteExp;
                fishSaveData.level = fishLoadData.level;

                GameData.Instance._playerData._fishDataList[i] = fishSaveData;
            }
        }

        StaffMN staffMN = GameData.Instance._staffMN;
        // Uses the tutorial variants of firing the manager and removing staff from ovens, unlike
        // Bankurupcy.
        staffMN.FireManagerForTotu();

        GameData.Instance._playerData._storeDataList.Clear();
        GameData.Instance._storeMN.InitStoreData();

        GameData.Instance._staffBuffMN.RemoveCount();

        for (int i = 0; i < staffMN._staffList.Count; i++)
        {
            staffMN._staffList[i].GetComponent<StaffObjMN>().RemoveToOvenTotu();
        }

        for (int i = 0; i < staffMN._getStaffList.Count; i++)
        {
            Destroy(staffMN._getStaffList[i]);
        }

        staffMN._getStaffList.Clear();

        GameData.Instance._managerMN.RemoveManager();

        for (int i = 0; i < GameData.Instance._staffMN._staffDictonary.Count; i++)
        {
            GameData.Instance._staffMN._staffDictonary[i].GetComponent<StaffListObj>().InitStaffInfo();
        }
        GameData.Instance._staffMN._staffScrollView.ResetPosition();

        GameData.Instance._kitchenMN.InitKitchenData();

        _isBankruptcy = false;
        GameData.Instance._uiMN.CloseAllNoticePopup();

        GameData.Instance._nowGrilledCount = 0;
        GameData.Instance._currentSellCount = 0;

        GameData.Instance._playerData.gold = 0;
        GameData.Instance._playerData.playerFameLevel = 0;
        GameData.Instance._playerData.totalFameExp = 0;
        GameData.Instance._playerData.microDust = 0;

        GameData.Instance._playerData.totalFameExp *= 0.8f;

        GameData.Instance._gm._bankurupcySelectTimerChk = false;

        GameData.Instance._playerData.nowLoan = false;
        GameData.Instance._playerData.currentSelectLoan = 0;
        GameData.Instance._playerData.interestCount = 0;
        GameData.Instance._playerData.nowLoanTimer = 0;
        GameData.Instance._playerData.creaditPoint = 1;
        GameData.Instance._playerData.totalUsingDia = 0;

        GameData.Instance._staffMN.StaffPopup();
        GameData.Instance._staffMN.InitStaffScroll();
        GameData.Instance._famousMN.FameReset();

        UIMN uimn = GameData.Instance._uiMN;
        GameData.Instance._totalNeedFishCount = 0;
        GameData.Instance._nowGrilledCount = 0;
        GameData.Instance._famousMN.CalculatePlayerFameous(0);
        GameData.Instance._microdustMN.InitMicrodust();
        uimn._labelList[6].text = GameData.Instance._playerData.microDust.ToString("N1");
        
    }

    public void InitTaxData()
    {
        // Redraws the ledger labels from the current totals. Label 23 shows the bankruptcy count
        // plus one (2 becomes 3) followed by a fixed text suffix. Label 31 is income minus fish
        // and oven purchases; for example, 500 - (120 + 80) = 300.
        GameData.Instance._uiMN._labelList[25].text = string.Format("{0:n0}", _microDustDecreaseValue);
        GameData.Instance._uiMN._labelList[23].text = GameData.Instance._playerData._bankurupcyCount + 1 + "번째창업";
        GameData.Instance._uiMN._labelList[29].text = _totalIncome + "";
        GameData.Instance._uiMN._labelList[30].text = (_purchaseFishCount + _purchaseOven) + "";
        GameData.Instance._uiMN._labelList[31].text = (_totalIncome - (_purchaseFishCount + _purchaseOven)) + "";
    }

    /// <summary>
    /// 장부 저장: saves the game (GM's save timer comes here). A week whose time has run out is then
    /// closed by NextTaxData.
    /// </summary>
    public void SaveTaxData(bool addORApply = true)
    {
        GameData.Instance.SaveData();

        // Both conditions must hold: the caller passed false and the week's time is up. The
        // periodic save uses the default true and never ends a week.
        if (!addORApply && _monthToMinute < _currentSpendTime)
        {
            NextTaxData();
        }
    }

    /// <summary>
    /// order picks which total changes: 0 fish purchases, 1 oven purchases, 2 micro dust (uses
    /// floatValue), 3 income, 4 sale amount, 5 to 10 costs and incomes also kept in the shared tax
    /// data, and 11 salary. Any other value changes nothing but still refreshes the labels.
    /// </summary>
    public void ApplyTaxData(int order, int intValue, float floatValue = 0)
    {
        switch (order)
        {
            case 0:
                _purchaseFishCount += intValue;
                break;
            case 1:
                 _purchaseOven += intValue;
                break;
            case 2:
                GameData.Instance._playerData.microDust += floatValue;

                // Clamp microDust so that negative decreases never show below 0.
                if (GameData.Instance._playerData.microDust < 0)
                {
                    GameData.Instance._playerData.microDust = 0;
                }

                // Label 25 shows _microDustDecreaseValue, which this case does not change, so the
                // label keeps the value it already had.
                GameData.Instance._uiMN._labelList[25].text = string.Format("{0:n0}", _microDustDecreaseValue);
                GameData.Instance._microdustMN.ApplyMicrodustState();
                break;
            case 3:
                _totalIncome += intValue;
                break;
            case 4:
                _currentSellCost += intValue;

                // The cast drops fractions, so only sales of 200 or more lower _sellLevel. For
                // example, 1000 lowers it by 5 and 199 lowers it by 0.
                _sellLevel -= (int)(intValue * 0.005f);
                break;
            case 5:
                GameData.Instance._taxData.ovenUpgrade += intValue;
                _upgradeOvenCost += intValue;
                break;
            case 6:
                GameData.Instance._taxData.purchaseDeco += intValue;
                _purchaseDecoCost += intValue;
                break;
            case 7:
                GameData.Instance._taxData.purchaseStore += intValue;
                _purchaseStore += intValue;
                break;
            case 8:
                // Fish sales are added to the shared tax data's income, but this object's
                // _totalIncome is not changed; only company help in case 10 changes both.
                GameData.Instance._taxData.sellFish += intValue;
                _fishSellCount += intValue;
                GameData.Instance._taxData.totalIncome += intValue;
                break;
            case 9:
                GameData.Instance._taxData.sellOven += intValue;
                _ovenResellCost += intValue;
                GameData.Instance._taxData.totalIncome += intValue;
                break;
            case 10:
                GameData.Instance._taxData.companyHelp += intValue;
                _companyHelpCost += intValue;
                GameData.Instance._taxData.totalIncome += intValue;
                _totalIncome += intValue;
                break;
            case 11:
                // Salary replaces the stored value rather than adding to it, so each call gives
                // the salary total as a whole.
                GameData.Instance._taxData.humanSalary = intValue;
                _humanSalaryCost = intValue;
                break;
        }

        // Runs after every case so the micro dust and ledger labels always match the updated
        // totals.
        GameData.Instance._uiMN._labelList[6].text = GameData.Instance._playerData.microDust.ToString("N1");
        GameData.Instance._uiMN._labelList[29].text = _totalIncome + "";
        GameData.Instance._uiMN._labelList[30].text = (_purchaseFishCount + _purchaseOven) + "";
        GameData.Instance._uiMN._labelList[31].text = (_totalIncome - (_purchaseFishCount + _purchaseOven)) + "";
    }
}
