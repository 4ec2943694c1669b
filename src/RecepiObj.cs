/*
 * One recipe row in the fish store, keyed by _recepiType. SettingRecipe reads that type's load
 * data and save data to fill the labels, effect text, price and lock state. FishReady is the main
 * action. For an unlocked fish in purchase mode with an empty oven and enough gold, it pays, puts
 * the fish in an oven and saves. In the other store mode it stores the fish type for the oven in
 * save data. For a locked fish it hands off to the collection manager's direct purchase.
 * AutoFishReady and PurchaseAndGrilled are gated entry points into FishReady.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecepiObj : MonoBehaviour
{
    /// <summary>
    /// Index 0 of _btnGroup is the style for an affordable price, index 1 for an unaffordable one.
    /// </summary>
    public List<GameObject> _btnGroup = new List<GameObject>();
    /// <summary>
    /// Index 0 of _btnBgType is for an unlocked fish, index 1 for a locked one.
    /// </summary>
    public List<GameObject> _btnBgType = new List<GameObject>();
    public GameObject _fishObj;

    public UILabel _nameLabel;
    public UILabel _costValueLabel;
    public UILabel _tasteRateLabel;
    public UILabel _microDustOccurRatelabel;
    public UILabel _explainLabel;
    public UILabel _levelLabel;
    public UILabel _directPurchaseDia;

    public SpriteAnim _fishAnim;

    public int _level;
    public int _recepiType;
    public int _cost;
    public int _remainRecipeCount;
    public string _taste;
    public string _microdustOccur;

    public void BtnInit()
    {
        if (GameData.Instance._playerData.gold >= _cost)
            GameData.Instance._uiMN.ListOrder(_btnGroup, 0, true);
        else
            GameData.Instance._uiMN.ListOrder(_btnGroup, 1, true);
    }

    public void SettingRecipe()
    {
        // Both data lists are indexed by _recepiType directly, but the texture list below uses
        // _recepiType - 1, so type 1 uses texture 0.
        GameData.FishLoadData fld = GameData.Instance._fishLoadDataList[_recepiType];
        GameData.FishSaveData fsd = GameData.Instance._playerData._fishDataList[_recepiType];

        _nameLabel.text = Localization.Get(fld.nameCode);

        // _cost is set only here, and PurhcaseFish charges it, so SettingRecipe must run before
        // any purchase.
        _cost = fld.goldCost;
        _costValueLabel.text = _cost.ToString();
        BtnInit();

        // Only the first matching effect is shown: dust reduction comes first, then gold bonus,
        // then fame exp. If none matches, the label keeps its earlier text. A microdustDC of 0.1
        // fills in "10".
        if(fld.microdustDC > 0)
            _explainLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_EFFECT0"), (fld.microdustDC * 100).ToString());

        else if(fld.goldAdd != 0)
            if(_recepiType != 10)
                _explainLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_EFFECT1"), (fld.goldAdd *100).ToString());
            else
                _explainLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_EFFECT2"), "0", (fld.goldAdd * 100).ToString());

        else if(fld.fameExpUp > 0)
            _explainLabel.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("FISH_EFFECT3"), (fld.fameExpUp*100).ToString());

        _fishAnim._texture = GameData.Instance._collectionMN._recipeTexture[_recepiType-1];
        _fishAnim.InitTexture();
        _fishAnim.InitAnimation(0);

        // A level above 0 means the fish is unlocked; a locked fish shows the UI_TITLE_103 text
        // instead of a level.
        if (fsd.level > 0)
        {
            GameData.Instance._uiMN.ListOrder(_btnBgType, 0, true);
            _levelLabel.text = "LEVEL " + fsd.level;
        }
        else
        {
            GameData.Instance._uiMN.ListOrder(_btnBgType, 1, true);
            _levelLabel.text = Localization.Get("UI_TITLE_103");
        }

        _directPurchaseDia.text = fld.diaCost.ToString();

        // "N2" gives two decimals, so 1.5 is shown as "1.50".
        _tasteRateLabel.text = fsd.tasteExp.ToString("N2");
        // The cast drops the fraction, so 3.9 is shown as "3".
        _microDustOccurRatelabel.text = ((int)fsd.microdust).ToString();
    }
    /// <summary>
    /// This does nothing unless orders are pending and fewer fish have been grilled than are
    /// needed. It sets _emptyOvenMN to the oven at order, so FishReady checks the state of the same
    /// oven it fills.
    /// </summary>
    public void AutoFishReady(bool auto = false , int order = 0)
    {
        if(GameData.Instance._orderMN._currentOrderList.Count >0)
        {
            if(GameData.Instance._totalNeedFishCount > GameData.Instance._nowGrilledCount)
            {
                GameData.Instance._emptyOvenMN = GameData.Instance._kitchenMN._ovenSpace[order].GetComponent<EmptyOvenMN>();
                FishReady(auto, order);
            }
        }

    }
    public void SelfGrill()
    {
    }
    /// <summary>
    /// auto chooses the oven: the oven at order when true, the player's selected oven otherwise.
    /// </summary>
    public void FishReady(bool auto = false , int order = 0)
    {
        GameData.FishSaveData fsd = GameData.Instance._playerData._fishDataList[_recepiType];
        GameData.FishLoadData fld = GameData.Instance._fishLoadDataList[_recepiType];

        // A locked fish (level 0) goes to the direct purchase at the end instead of being grilled.
        if (fsd.level > 0)
        {
            if (GameData.Instance._collectionMN._fishStoreMode == CollectionMN.FishStoreMode.purchase)
            {
                // This reads GameData.Instance._emptyOvenMN, so callers must set it first. An oven
                // that is not in the normal state gets nothing and no message.
                if(GameData.Instance._emptyOvenMN._ovenItem._ovenState == OvenItmeMN.OvenState.normal)
                {

                    // Short of gold, only a toast shows; nothing is bought or grilled.
                    if(GameData.Instance._playerData.gold < fld.goldCost)
                    {
                        string txt = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_141"));
                        GameData.Instance._uiMN.ToastPopup(txt);
                        return;
                    }
                    // The price check above uses fld.goldCost, but this charges _cost; the two
                    // match once SettingRecipe has run.
                    PurhcaseFish();

                    GameData.Instance._nowGrilledCount++ ;

                    int idx = 0;
                    if (auto)
                        idx = order;
                    else
                        idx = GameData.Instance._currentSelectOven;

                    EmptyOvenMN emptyOvenMN = GameData.Instance._kitchenMN._ovenSpace[idx].GetComponent<EmptyOvenMN>();
                    // The fish index here has the same 1-based offset as the texture list.
                    emptyOvenMN._ovenItem.SettingFish(_recepiType-1);
                    // The fire style is chosen by the oven item's itemType.
                    GameData.Instance._uiMN.ListOrder(emptyOvenMN._fireList, emptyOvenMN._ovenItem.itemType, true);
                    // Once the oven is marked fishOn, later calls fail the normal-state check
                    // above and skip this oven.
                    emptyOvenMN._ovenItem._ovenState = OvenItmeMN.OvenState.fishOn;

                    emptyOvenMN._ovenItem._staffObjMN.CalculateResult();
                    GameData.Instance._uiMN.CloseAllPopup();
                    GameData.Instance._backKeyMN.Normal();
                    // Saving comes after the oven state change and the gold deduction, so both are
                    // stored together.
                    GameData.Instance.SaveData();

                    GameData.Instance._firebaseMN.LogEvent("cookingStart", string.Empty);

                    BtnInit();
                }
            }
            else
            {
                // This branch is for any store mode other than purchase. It charges nothing and
                // records only which fish type this oven should use.
                int idx = 0;
                if(auto)
                    idx = order;
                else
                    idx = GameData.Instance._currentSelectOven;

                EmptyOvenMN emptyOvenMN = GameData.Instance._kitchenMN._ovenSpace[idx].GetComponent<EmptyOvenMN>();
                emptyOvenMN.currentMecroFishType = _recepiType;

                // The oven entry is read, changed and written back under the same key, so the
                // saved data holds the new type before SaveData runs.
                GameData.OvenSpaceData oSpaceData = GameData.Instance._playerData._ovenSpaceDataDic[idx];
                oSpaceData.currentMecroFishType = _recepiType;
                GameData.Instance._playerData._ovenSpaceDataDic[idx] = oSpaceData;
                GameData.Instance.SaveData();
                GameData.Instance._collectionMN.MecroFishDone(_recepiType);
            }
        }
        else
        {
            // The collection manager handles unlocking a locked fish.
            GameData.Instance._collectionMN.DirectPurchaseNewFish(_recepiType);
        }
    }
    /// <summary>
    /// FishReady is called with its defaults, so the oven used is _currentSelectOven. If
    /// _emptyOvenMN is null, nothing happens.
    /// </summary>
    public void PurchaseAndGrilled()
    {
        //레시피 구매 후  바로 구울 수 있음

        if(GameData.Instance._emptyOvenMN != null)
        {
            // Only an empty oven gets a fish; a busy one gets the 'already grilled' notice.
            if (GameData.Instance._emptyOvenMN._ovenItem._ovenState == OvenItmeMN.OvenState.normal) //구울 생선이 있을 경우
            {
                FishReady();
            }
            else
            {
                string txt = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("OVEN_ALEADY_GRILLED"));
                GameData.Instance._uiMN.NoticePopupOpen(0, txt, null, string.Empty, 1);
            }
        }
    }
    public void ShowFishInfo()
    {
        Debug.Log("" + _recepiType + " 의 정보보기");
    }
    /// <summary>
    /// This does not check gold; each caller checks it first. It plays a click sound, records tax
    /// and takes _cost.
    /// </summary>
    public void PurhcaseFish(bool managerPurchase = false)
    {
        GameData.Instance._soundMN.ClickSound(4);

        GameData.Instance._taxMN.ApplyTaxData(0, _cost, 0);
        GameData.Instance._gm.GoldGet(_cost * -1);
    }
}
