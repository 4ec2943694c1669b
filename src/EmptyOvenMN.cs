/*
 * Manages one kitchen slot: it can be locked, bought, filled with an oven or an air purifier,
 * upgraded, and emptied again, and each change is written back to the player's save. `_typeOven`
 * is the item code (0 for empty, 1 to 3 for ovens, 100 or more for purifiers), and `InitSpace`
 * rebuilds the visible item from `_purchased`, `_typeOven` and `_ovenLevel`. Clicks go through
 * `SettingSpace`, `DeleteItem` and `UpgradeItem`, which open a confirmation popup naming a method
 * on this object (`OvenOpen_Gold`, `DeleteItemDone`, `UpgradeItemDone`) to run on confirm.
 * Installing goes through `OvenSetting` or `CleanerSetting`, and every path persists through
 * `SaveOvenSpace`, keyed by `_btnOrder`.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmptyOvenMN : MonoBehaviour {

    /// <summary>
    /// Reset to 1 by ResetOven and copied into the saved slot data by SaveOvenSpace and
    /// UpgradeItemDone.
    /// </summary>
    public int currentMecroFishType = 1;  // 현재 값으로 어느 구간에서 미세먼지를 활성화 시킬것인지 결정
    /// <summary>
    /// Also the key of this slot in _ovenSpaceDataDic; gold-bought slots 2 to 5 read
    /// _ovenPurchaseCost_Gold at _btnOrder - 2, so slot 2 uses index 0.
    /// </summary>
    public int _btnOrder;   // 몇번째 빈공간버튼인지
    /// <summary>
    /// 0 means empty, 1 to 3 an oven whose per-type lists are read at _typeOven - 1, and 100 or
    /// more a purifier read at _typeOven - 100.
    /// </summary>
    public int _typeOven; // 오븐종류
    /// <summary>
    /// Level 1 adds nothing to taste or purification; ResetOven sets it back to 1.
    /// </summary>
    public int _ovenLevel;  // 오븐 레벨
    public bool _purchased; // 미구매/구매
    public int _currentBranch;  // 어느 위치 정보에 따라 비활성화 하고 할지 유무를 결정 할 것
    public int _currentStoreBranch; // 현재 유저가 위치하고 있는 상점 위치 정보를 가짐.(유저가 위치하지 않고 있으면 0상황)
    /// <summary>
    /// Enabled only while the slot holds no item; each install path disables it and ResetOven
    /// enables it again.
    /// </summary>
    public BoxCollider _collider; // 설치 할 위치인지 아닌지를 파악
    public float tasteTotal; // 맛 총합
    public float cleanerTotal; // 정화량 총합
    public GameObject _notPurchased; // 미구매시
    public GameObject _onPurchased; // 구매시
    public UISprite _emptyOvenSpace;    // 가게 종류에 따라 빈공간의 색상
    public UISprite _emptyOvenIcon;
    public UISprite _emptyOvenLock;

    /// <summary>
    /// Compared with the staff object's workingType in DeleteItemDone to decide whether that staff
    /// member is fired with the item.
    /// </summary>
    const int workingOutDoor = 1;
    /// <summary>
    /// Written by DeleteItem as half the base price and read as the refund in DeleteItemDone, so
    /// DeleteItemDone depends on DeleteItem having run first.
    /// </summary>
    public int buyItemGold;


    public List<GameObject> _ovenItemList = new List<GameObject>();
    public List<GameObject> _fireList = new List<GameObject>(); // 불 파티클 리스트
    /// <summary>
    /// The installed item's component, set by each install path; DeleteItemDone reads its staff
    /// object and resets it, so it must be set before deletion.
    /// </summary>
    public OvenItmeMN _ovenItem;
    public List<float> _microDustOccurGrade = new List<float>(); // 미세먼지 발생 정도
    /// <summary>
    /// Indexed by oven order 0 to 2, the same order used for _gold and the kitchen timers.
    /// </summary>
    public List<int> _ovenBonus = new List<int>();   // 골드,오븐타입 = 오븐보너스 리스트
    public List<int> _gold = new List<int>();   // 골드
    /// <summary>
    /// Indexed by purifier type, that is _typeOven - 100.
    /// </summary>
    public List<int> _gold_AirCleaner = new List<int>();   // 공기 청정기 골드
    public List<float> _sellPrice = new List<float>();   // 판매 가격
    public List<float> _sellPrice_AirCleaner = new List<float>();   // 판매 가격

    public Transform _parent;
    public Transform _recepiParent;

    public GameData.OvenSpaceData _ovenSpaceData = new GameData.OvenSpaceData();

    /// <summary>
    /// Called to redraw the slot from its fields, so it never charges gold or saves.
    /// </summary>
    public void InitSpace()
    {
        if (_purchased)
        {
            // Clears any shown recipe children before either branch switches the slot's visuals.
            RecepiParentReset();
            
            _notPurchased.SetActive(false);
            _onPurchased.SetActive(true);
            GameData.Instance._uiMN.ListOrder(_ovenItemList, 100, true);
            // Excludes 0 (empty) and purifier codes, so tasteTotal is only recomputed for an oven.
            if (_typeOven > 0 && _typeOven < 100)
            {
                // Oven taste is the base bonus for the oven type plus 0.01 per level above 1,
                // scaled by the type number. For example, a type 2 oven at level 3 with a base
                // bonus of 5 gives 5 + 2 * 0.01 * 2 = 5.04. Types 1 to 99 are ovens, and 100 and
                // above are purifiers.
                tasteTotal = _ovenBonus[_typeOven - 1] + ((_ovenLevel - 1) * 0.01f * _typeOven);
            }
            switch (_typeOven)
            {
                // 설치 중 아무 오븐도 없을 경우
                case 0:
                    _ovenItemList[0].SetActive(false);
                    _ovenItemList[1].SetActive(false);
                    _collider.enabled = true;
                    break;
                // 일반 오븐
                case 1:
                    _ovenItemList[1].SetActive(true);
                    // Each oven case passes _typeOven - 1 as the index into the kitchen's rare,
                    // medium and well-done timers and into _microDustOccurGrade, so type 1 uses
                    // index 0.
                    _ovenItemList[1].GetComponent<OvenItmeMN>().SettingOven(0, GameData.Instance._kitchenMN._rareTimer[0], GameData.Instance._kitchenMN._mediumTimer[0], GameData.Instance._kitchenMN._welldoneTimer[0], tasteTotal, _microDustOccurGrade[0]);
                    _ovenItem = _ovenItemList[1].GetComponent<OvenItmeMN>();
                    _collider.enabled = false;
                    break;
                case 2:
                    _ovenItemList[1].SetActive(true);
                    _ovenItemList[1].GetComponent<OvenItmeMN>().SettingOven(1, GameData.Instance._kitchenMN._rareTimer[1], GameData.Instance._kitchenMN._mediumTimer[1], GameData.Instance._kitchenMN._welldoneTimer[1], tasteTotal, _microDustOccurGrade[1]);
                    _ovenItem = _ovenItemList[1].GetComponent<OvenItmeMN>();
                    _collider.enabled = false;
                    break;
                case 3:
                    _ovenItemList[1].SetActive(true);
                    _ovenItemList[1].GetComponent<OvenItmeMN>().SettingOven(2, GameData.Instance._kitchenMN._rareTimer[2], GameData.Instance._kitchenMN._mediumTimer[2], GameData.Instance._kitchenMN._welldoneTimer[2], tasteTotal, _microDustOccurGrade[2]);
                    _ovenItem = _ovenItemList[1].GetComponent<OvenItmeMN>();
                    _collider.enabled = false;
                    break;
                case 100:
                    cleanerTotal = 0;
                    // With base rate r at level 3 this gives r * 1.02^2 = r * 1.0404; the rate is
                    // read at _typeOven - 100, which is 0 here.
                    cleanerTotal = GameData.Instance._kitchenMN._microDustDecreaseRate[_typeOven - 100] * Mathf.Pow(1.02f, _ovenLevel - 1);


                    // Slot 0 of _ovenItemList holds the purifier and slot 1 holds the oven. When a
                    // slot is loaded, the purifier rate compounds by its level, as in
                    // UpgradeItemDone.
                    _ovenItemList[0].GetComponent<OvenItmeMN>().SettingOven(100, 0, 0, 0, 0, cleanerTotal);
                    _ovenItemList[0].SetActive(true);
                    _collider.enabled = false;
                    break;
            }
        }
        else
        {
            // A slot not yet bought shows only its lock state, with both items hidden and the
            // collider on.
            RecepiParentReset();
            
            _ovenItemList[0].SetActive(false);
            _ovenItemList[1].SetActive(false);
            _collider.enabled = true;
            _notPurchased.SetActive(true);
            _onPurchased.SetActive(false);
        }
    }

    /// <summary>
    /// Deactivates every child that is active in the hierarchy; if _recepiParent itself is
    /// inactive, no child counts as active and none is changed.
    /// </summary>
    public void RecepiParentReset()
    {
        for (int i = 0; i < _recepiParent.childCount; i++)
        {
            if(_recepiParent.GetChild(i).gameObject.activeInHierarchy)
            {
                _recepiParent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void SettingSpace()
    {
        if (_purchased)
        {
            // Records this slot in GameData before the empty-space popup opens.
            GameData.Instance._emptyOvenMN = this;
            GameData.Instance._uiMN.OpenEmptySpacePopup();
        }
        else
        {
            KitchenMN kitchen = GameData.Instance._kitchenMN;
            int _cost = 0;
            string _message = string.Empty;
            // Only slots 2 to 5 open a purchase prompt; any other unpurchased _btnOrder leaves the
            // click with no effect.
            switch (_btnOrder)
            {
                case 2:
                    _cost = kitchen._ovenPurchaseCost_Gold[0];
                    // The slot number shown to the player is _btnOrder + 1, so slot 2 is shown as
                    // 3.
                    _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_OPEN_GOLD"), _cost.ToString(), (_btnOrder+1).ToString());
                    // The popup is given this object and the method name OvenOpen_Gold as its
                    // confirm action.
                    GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "OvenOpen_Gold");
                    break;
                case 3:
                    _cost = kitchen._ovenPurchaseCost_Gold[1];
                    _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_OPEN_GOLD"), _cost.ToString(), (_btnOrder + 1).ToString());
                    GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "OvenOpen_Gold");
                    break;
                case 4:
                    _cost = kitchen._ovenPurchaseCost_Gold[2];
                    _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_OPEN_GOLD"), _cost.ToString(), (_btnOrder + 1).ToString());
                    GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "OvenOpen_Gold");
                    break;
                case 5:
                    _cost = kitchen._ovenPurchaseCost_Gold[3];
                    _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_OPEN_GOLD"), _cost.ToString(), (_btnOrder + 1).ToString());
                    GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "OvenOpen_Gold");
                    break;
            }
        }
    }

    // 설치 골드로 냈을 경우
    public void OvenOpen_Gold()
    {
        // Gold is checked again at confirm time, with the same _btnOrder - 2 index as the prompt.
        if(GameData.Instance._kitchenMN._ovenPurchaseCost_Gold[_btnOrder - 2] <= GameData.Instance._playerData.gold)
        {
            // _purchased is set before SaveOvenSpace, which stores it and switches the locked and
            // bought visuals; type 0 saves the slot as bought but empty.
            _purchased = true;
            SaveOvenSpace(0);
            GameData.Instance._gm.GoldGet((GameData.Instance._kitchenMN._ovenPurchaseCost_Gold[_btnOrder - 2] * -1), true); //골드뺏음 TaxList,TaxMenu 횟수 1번만 올림
            GameData.Instance._uiMN.CloseAllNoticePopup();
        }
        else
        {
            string _message = Localization.Get("GOLD_LACK");
            GameData.Instance._uiMN.NoticePopupOpen(0, _message);
        }
    }

    // 설치 다이아로 냈을 경우
    public void OvenOpen_Dia()
    {
        // Diamond prices are indexed by _btnOrder - 4, so slot 4 reads diamond price index 0.
        if(GameData.Instance._kitchenMN._ovenPurchaseCost_Dia[_btnOrder - 4] <= GameData.Instance._playerData.diamond)
        {
            _purchased = true;
            SaveOvenSpace(0);
            GameData.Instance._gm.DiaGet((GameData.Instance._kitchenMN._ovenPurchaseCost_Dia[_btnOrder - 4] * -1));
            GameData.Instance._uiMN.CloseAllNoticePopup();
        }
        else
        {
            string _message = Localization.Get("DIA_LACK");
            GameData.Instance._uiMN.NoticePopupOpen(0, _message);
        }
    }

    /// <summary>
    /// NewOven, NewOven_1 and NewOven_2 install oven orders 0, 1 and 2, stored as _typeOven 1 to 3.
    /// </summary>
    public void NewOven()
    {
        OvenSetting(0);
        GameData.Instance._soundMN.ClickSound(0);
    }

    public void NewOven_1()
    {
        OvenSetting(1);
        GameData.Instance._soundMN.ClickSound(0);
    }

    public void NewOven_2()
    {
        OvenSetting(2);
        GameData.Instance._soundMN.ClickSound(0);
    }

    // 빈공간 정보를 저장 하는 함수
    public void SaveOvenSpace(int type)
    {
        // The same _ovenSpaceData instance is refilled on every save; callers pass 0 for an empty
        // slot, the oven order plus 1, or a purifier code.
        _ovenSpaceData.order = _btnOrder;
        _ovenSpaceData.type = type;
        _ovenSpaceData.purchased = _purchased;
        _ovenSpaceData.level = _ovenLevel;
        _ovenSpaceData.currentMecroFishType = currentMecroFishType;
        // Visuals follow _purchased here, so any save also refreshes the locked and bought views.
        _notPurchased.SetActive(!_purchased);
        _onPurchased.SetActive(_purchased);

        // Overwrites this slot's entry in the player's dictionary and then writes the whole save.
        GameData.Instance._playerData._ovenSpaceDataDic[_btnOrder] = _ovenSpaceData;
        GameData.Instance.SaveData();
    }

    public void NewAirClear()
    {
        CleanerSetting(0);
        GameData.Instance._soundMN.ClickSound(0);
    }

    // 설치 유무 함수
    public void OvenSetting(int ovenItemOrder)
    {
        // An oven is affordable when gold equals the price, as is a purifier in CleanerSetting.
        if (GameData.Instance._playerData.gold >= _gold[ovenItemOrder])
        {
            {
                _ovenItemList[1].SetActive(true);
                // The base bonus equals the InitSpace formula at level 1, the level ResetOven
                // leaves behind.
                tasteTotal = 0;
                tasteTotal = _ovenBonus[ovenItemOrder];
                // 해당 오븐 마다의 고유 소유값 계산
                _ovenItemList[1].GetComponent<OvenItmeMN>().SettingOven(ovenItemOrder, GameData.Instance._kitchenMN._rareTimer[ovenItemOrder], GameData.Instance._kitchenMN._mediumTimer[ovenItemOrder], GameData.Instance._kitchenMN._welldoneTimer[ovenItemOrder], tasteTotal, _microDustOccurGrade[ovenItemOrder]);
                _ovenItem = _ovenItemList[1].GetComponent<OvenItmeMN>();

                // During bankruptcy the oven is installed without taking gold or recording tax,
                // and the popups are left open.
                if (!GameData.Instance._taxMN._isBankruptcy)
                {
                    GameData.Instance._gm.GoldGet(_gold[ovenItemOrder] * -1, true); //골드뺏음  TaxList,TaxMenu 횟수 1번만 올림
                    GameData.Instance._taxMN.ApplyTaxData(1, _gold[ovenItemOrder]);
                }

                // The stored type is the order plus 1, so order 0 becomes type 1, matching
                // InitSpace.
                _typeOven = ovenItemOrder + 1;

                if (!GameData.Instance._taxMN._isBankruptcy)
                {
                    GameData.Instance._uiMN.CloseAllNoticePopup();
                    GameData.Instance._uiMN.CloseAllPopup();
                }

                _collider.enabled = false;
                SaveOvenSpace(ovenItemOrder + 1);
            }
        }
        else
        {
            string _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, _message);
        }
    }

    public void CleanerSetting(int airCleanerType)
    {
        // Gold equal to the purifier price is enough, as for an oven.
        if (GameData.Instance._playerData.gold >= _gold_AirCleaner[airCleanerType])
        {
            {
                _ovenItemList[0].SetActive(true);
                cleanerTotal = 0;
                // A new purifier gets the unscaled base rate, which is the level 1 value of the
                // formula used on load and upgrade.
                cleanerTotal = GameData.Instance._kitchenMN._microDustDecreaseRate[airCleanerType];
                // The item code passed on is 100 plus the purifier type, the same code that is
                // saved in _typeOven.
                _ovenItemList[0].GetComponent<OvenItmeMN>().SettingOven(100 + airCleanerType, 0, 0, 0, 0, cleanerTotal);
                _ovenItem = _ovenItemList[0].GetComponent<OvenItmeMN>();

                GameData.Instance._gm.GoldGet((_gold_AirCleaner[airCleanerType] * -1), true); //골드뺏음  TaxList,TaxMenu 횟수 1번만 올림
                GameData.Instance._taxMN.ApplyTaxData(1, _gold_AirCleaner[airCleanerType]);
                _typeOven = 100 + airCleanerType;
                // Each installed purifier adds 0.2 to the player's dust discount.
                GameData.Instance._playerData.currentDiscountMicrodust += 0.2f;

                GameData.Instance._uiMN.CloseAllNoticePopup();
                GameData.Instance._uiMN.CloseAllPopup();
                _collider.enabled = false;
                SaveOvenSpace(_typeOven);
            }
        }
        else
        {
            string _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, _message);
        }
    }

    /// <summary>
    /// Title indices 0 to 2 serve the three ovens and 3 serves purifier 100; any other type returns
    /// an empty string.
    /// </summary>
    public string ItemName()
    {
        string _name = string.Empty;
        switch(_typeOven)
        {
            case 1:
                _name = Localization.Get(GameData.Instance._kitchenMN._title[0]);
                break;
            case 2:
                _name = Localization.Get(GameData.Instance._kitchenMN._title[1]);
                break;
            case 3:
                _name = Localization.Get(GameData.Instance._kitchenMN._title[2]);
                break;
            case 100:
                _name = Localization.Get(GameData.Instance._kitchenMN._title[3]);
                break;
            default:
                break;
        }
        return _name;
    }

    /// <summary>
    /// Uses the refund that DeleteItem computed in buyItemGold.
    /// </summary>
    public void DeleteItemDone()
    {
        if(!GameData.Instance._taxMN._isBankruptcy)
        {
            GameData.Instance._uiMN.CloseAllNoticePopup();
            GameData.Instance._uiMN.CloseAllPopup();
        }

        //조리직원 제거 코드가 삽입되는 곳 first
        if(_ovenItem._staffObjMN.workingType == workingOutDoor)
        {
            int _type = _ovenItem._staffObjMN.type;
            GameData.Instance._staffMN.SelectStaffListObjFromIndex(_type);
            GameData.Instance._staffMN.FireDone();
        }

        GameData.Instance._uiMN.ListOrder(_ovenItemList, 100, true);
        // The refund is copied before the item and slot are reset, and gold is added only after
        // ResetOven has saved the empty slot.
        int refund = buyItemGold;
        _ovenItem.ResetOvenItem(true);
        // The sale is recorded with tax code 9 and the refunded amount.
        GameData.Instance._taxMN.ApplyTaxData(9, refund);

        ResetOven();
        GameData.Instance._gm.GoldGet(refund, true);
    }

    public void DeleteItem()
    {
        // The name is read before anything is reset, while _typeOven still holds the item.
        string _itemName = ItemName();

        float _firstCost = 0;
        if (_typeOven < 100)
        {
            _firstCost = _gold[_typeOven - 1];
        }
        else
        {
            _firstCost = _gold_AirCleaner[_typeOven - 100];
        }
        // The resale value is half the base price, truncated by the int cast: 1000 gives 500, 999
        // gives 499.
        buyItemGold = (int)(_firstCost * 0.5f);


        if(!GameData.Instance._taxMN._isBankruptcy)
        {
            string _message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_RESELL"), _itemName, buyItemGold.ToString());

            GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "DeleteItemDone");
        }
        else
        {
            // During bankruptcy the item is sold at once, with no confirmation.
            DeleteItemDone();
            //해당 오븐 밑에 학생이 있으면 해고 처리
        }
    }

    // 리셋함수
    public void ResetOven()
    {
        currentMecroFishType = 1;
        // A purifier's dust discount, added when it was bought, is taken back before the type is
        // cleared.
        if (_typeOven >= 100)
            GameData.Instance._playerData.currentDiscountMicrodust -= 0.2f;
        _typeOven = 0;
        _ovenLevel = 1;
        tasteTotal = 0;
        cleanerTotal = 0;

        _collider.enabled = true;
        SaveOvenSpace(0);
    }

    public void UpgradeItem()
    {
        // Only builds the prompt; the gold check and charge happen in UpgradeItemDone.
        int _cost = 0;
        if (_typeOven < 100)
        {
            // The upgrade cost is 1% of the base price multiplied by the next level. For example,
            // 1000 gold at level 2 costs 1000 * 0.01 * 3 = 30. It is rounded, as UpgradeItemDone
            // charges it.
            _cost = Mathf.RoundToInt(_gold[_typeOven - 1] * 0.01f * (_ovenLevel + 1));
        }
        else
        {
            _cost = Mathf.RoundToInt(_gold_AirCleaner[_typeOven - 100] * 0.01f * (_ovenLevel + 1));
        }

        string _itemName = ItemName();


        // The price shown is the same rounded value that UpgradeItemDone will charge, as long as
        // the level has not changed in between.
        string _message = _itemName + "를 " + _cost + " 골드로 업그레이드 하겠습니까?";

        GameData.Instance._uiMN.NoticePopupOpen(1, _message, gameObject, "UpgradeItemDone");
    }
    
    public void UpgradeItemDone()
    {
        int _cost = 0;
        if (_typeOven < 100)
        {
            // This is the same formula as the prompt, recomputed at confirm time from the current
            // level.
            _cost = Mathf.RoundToInt(_gold[_typeOven - 1] * 0.01f * (_ovenLevel + 1));
        }
        else
        {
            _cost = Mathf.RoundToInt(_gold_AirCleaner[_typeOven - 100] * 0.01f * (_ovenLevel + 1));
        }

        if (GameData.Instance._playerData.gold >= _cost)
        {
            GameData.Instance._gm.GoldGet(_cost * -1, true); //골드뺏음 TaxList,TaxMenu 횟수 1번만 올림
            // The saved level is set to the new level before the field is raised, so both end at
            // _ovenLevel + 1.
            _ovenSpaceData.level = _ovenLevel + 1;
            _ovenSpaceData.currentMecroFishType = currentMecroFishType;
            _ovenLevel += 1;

            if (_typeOven < 100)
            {
                // A type 1 oven reaching level 4 with base bonus b gets b + 3 * 0.01 * 1 = b +
                // 0.03.
                tasteTotal = _ovenBonus[_typeOven - 1] + ((_ovenLevel - 1) * 0.01f * _typeOven);
            }
            else
            {
                cleanerTotal = GameData.Instance._kitchenMN._microDustDecreaseRate[_typeOven - 100] * Mathf.Pow(1.02f, _ovenLevel - 1);
            }

            // The updated slot data is stored, the upgrade is recorded with tax code 5, and then
            // the whole save is written.
            GameData.Instance._playerData._ovenSpaceDataDic[_btnOrder] = _ovenSpaceData;
            
            GameData.Instance._taxMN.ApplyTaxData(5, _cost);
            GameData.Instance.SaveData();

            GameData.Instance._uiMN.OvenParameterApply();

            GameData.Instance._uiMN.CloseAllNoticePopup();
        }
        else
        {
            // Any open confirmation is closed before the shortage notice is shown.
            GameData.Instance._uiMN.CloseAllNoticePopup();

            string _message = " 업그레이드 비용이 부족합니다.";

            GameData.Instance._uiMN.NoticePopupOpen(0, _message);
        }
    }

    /// <summary>
    /// Gives the empty-space background, icon and lock the same tint.
    /// </summary>
    public void OvenColorChange(Color ovenColor)
    {
        _emptyOvenSpace.color = ovenColor;
        _emptyOvenIcon.color = ovenColor;
        _emptyOvenLock.color = ovenColor;
    }
}
