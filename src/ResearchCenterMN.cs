/*
 * Manages the research upgrades, one line per order index. Every inspector list and the saved
 * _reserachLevel list share the same order indices. InitResearchCenterMN makes sure the saved
 * level list is long enough, and ResearchCenterUIApply redraws every row. Each level-up button
 * calls UpgradeChk (diamonds) or UpgradeChk_Gold (gold, orders 0, 1 and 5). These store the order
 * and price in fields, then open a confirmation popup. The popup's confirm callback, named by
 * string, raises the level, charges the price, redraws the row and saves. The getters at the end
 * turn saved levels into effect values, and most return a neutral value during the tutorial.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchCenterMN : MonoBehaviour
{
    public List<GameObject> _levelUpobj = new List<GameObject>();
    public List<GameObject> _levelMaxObj = new List<GameObject>();
    public List<UILabel> _effectExplain = new List<UILabel>();
    public List<UILabel> _levelChange = new List<UILabel>();
    public List<UILabel> _levelChange_Next = new List<UILabel>();
    public List<UILabel> _upgradeDiaCost = new List<UILabel>();
    /// <summary>
    /// This is the level cap for each order; at the cap the row shows MAX and the upgrade checks do
    /// nothing.
    /// </summary>
    public List<int> _maxLevel = new List<int>();
    /// <summary>
    /// This is the base price per order. It is used for both diamond and gold prices.
    /// </summary>
    public List<int> _levelUpPerDia = new List<int>();
    /// <summary>
    /// This is the effect step per level, used only to build the row's description text.
    /// </summary>
    public List<int> _multipleRate = new List<int>();

    /// <summary>
    /// The check methods set these and the confirm callbacks read them. A second check before
    /// confirming overwrites the first one's values.
    /// </summary>
    int upgradeOrder;
    int upgradeCost;

    public LocalizationBuilder _lb;

    // Use this for initialization
    void Awake()
    {
        GameData.Instance._researchCenterMN = this;

    }

    //초기화단계
    //플레이어 레벨이 있는지 확인, 최초실행시엔 _levelupObj의 카운트가 리스트카운트와 같게 만들어준다. 
    public void InitResearchCenterMN()
    {
        // An old save with no list gets an empty one, which the next step fills.
        if(GameData.Instance._playerData._reserachLevel == null)
        {
            GameData.Instance._playerData._reserachLevel = new List<int>();
        }

        if (GameData.Instance._playerData._reserachLevel.Count == 0)
        {
            // An empty list gets one level 0 for each entry in _maxLevel.
            for (int i = 0; i < _maxLevel.Count; i++)
            {
                GameData.Instance._playerData._reserachLevel.Add(0);
            }
        }
        else if(GameData.Instance._playerData._reserachLevel.Count != _levelUpobj.Count)
        {
            // A save from a version with fewer lines gets zeros appended. For example, 7 saved
            // levels and 9 objects add levels at indices 7 and 8. If the save is longer, the loop
            // does not run.
            for (int i = GameData.Instance._playerData._reserachLevel.Count; i < _levelUpobj.Count; i++)
            {
                GameData.Instance._playerData._reserachLevel.Add(0);
            }
        }
    }

    //UI적용
    public void ResearchCenterUIApply()
    {
        for (int i = 0; i < _maxLevel.Count; i++ )
        {
            LevelChangeUI(i);
        }
    }

    //각기 다른 효과 UI를 변경시켜줌
    public void LevelChangeUI(int order)
    {
        // Below the cap, the text shows the effect at the next level (level + 1).
        if (GameData.Instance._playerData._reserachLevel[order] < _maxLevel[order])
        {
            if(order == 0)
            {
                // For example, a base rate of 50, level 2 and rate 5 give 50 - 15 = 35, and "N0"
                // shows "35".
                float changeMicrodust = GameData.Instance._kitchenMN._microDustDecreaseRate[order] - ((GameData.Instance._playerData._reserachLevel[order] + 1) * _multipleRate[order]);
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), (changeMicrodust).ToString("N0"));
            }
            else if(order == 8)
            {
                // Order 8 starts from a base of 20: level 1 with rate 5 shows 20 + 10 = 30.
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), (20 + (GameData.Instance._playerData._reserachLevel[order]+1) * _multipleRate[order]).ToString());
            }
            else
            {
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), ((GameData.Instance._playerData._reserachLevel[order] + 1) * _multipleRate[order]).ToString());
            }
            _levelUpobj[order].SetActive(true);
            _levelMaxObj[order].SetActive(false);
            // These show the level change as current and next, for example "+2" and "+3".
            _levelChange[order].text = "+" + GameData.Instance._playerData._reserachLevel[order];
            _levelChange_Next[order].text = "+" + (GameData.Instance._playerData._reserachLevel[order] + 1);
        }
        else
        {
            if(order == 0)
            {
                // At max, line 0 shows the current level's cut.
                float changeMicrodust = GameData.Instance._kitchenMN._microDustDecreaseRate[order] - (GameData.Instance._playerData._reserachLevel[order] * _multipleRate[order]);
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), (changeMicrodust).ToString("N0"));
            }
            else if (order == 8)
            {
                // At the cap, the text shows the effect at the current level, not the next one.
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), (20 + (GameData.Instance._playerData._reserachLevel[order]) * _multipleRate[order]).ToString());
            }
            else
            {
                _effectExplain[order].text = _lb.SentenceBuild(Localization.Get("RESEARCH_EXP_" + order), (GameData.Instance._playerData._reserachLevel[order] * _multipleRate[order]).ToString());
            }

            _levelChange[order].text = "MAX";
            _levelChange_Next[order].text = "-";
            _levelUpobj[order].SetActive(false);
            _levelMaxObj[order].SetActive(true);
        }

        if(order == 0 || order == 1 || order == 5)
        {
            _upgradeDiaCost[order].text = ((((GameData.Instance._playerData._reserachLevel[order] + 1) * (GameData.Instance._playerData._reserachLevel[order] + 1)) * _levelUpPerDia[order]).ToString());
        }
        else
        {
            _upgradeDiaCost[order].text = (((GameData.Instance._playerData._reserachLevel[order] + 1) *  _levelUpPerDia[order]).ToString());
        }
    }


    //각기 레벨업 버튼에 실행시킬 스크립트
    public void AirCleanerUpLevelUp()
    {
        // Each handler's order number matches that line's index in every list.
        UpgradeChk_Gold(0);
    }
    public void CoinCostDecreaseLevelUp()
    {

        UpgradeChk_Gold(1);
    }
    public void AdsMicrodustDecreaseLevelUp()
    {

        UpgradeChk(2);
    }
    public void DiaMicrodustDecreaseLevelUp()
    {

        UpgradeChk(3);
    }
    public void AdsGodBlessUpLevelUp()
    {

        UpgradeChk(4);
    }
    public void GrilledMicrodustDecreaseLevelUp()
    {

        UpgradeChk_Gold(5);
    }
    public void StaffFatigueDecreaseLevelUp()
    {

        UpgradeChk(6);
    }
    public void StaffFatigueUpLevelUp()
    {

        UpgradeChk(7);
    }
    public void StaffListLimitLevelUp()
    {

        UpgradeChk(8);
    }


    //레벨업시 양식 확인
    public void UpgradeChk(int order)
    {
        // The order is stored before the cap test; at the cap no popup opens.
        upgradeOrder = order;

        if (GameData.Instance._playerData._reserachLevel[order] < _maxLevel[order])
        {
            // For example, level 2 with a base of 10 gives a price of 30 diamonds.
            int diaCost = (GameData.Instance._playerData._reserachLevel[order] + 1)  * _levelUpPerDia[order];
            upgradeCost = diaCost;
            if (GameData.Instance._playerData.diamond >= diaCost)
            {
                string txt = _lb.SentenceBuild(Localization.Get("RESEARCH_CONFIRM"), diaCost.ToString(), Localization.Get("RESEARCH_TITLE_"+order));
                // The popup calls back by method name on this object, so renaming UpgradeChkDone
                // stops the confirm from working.
                GameData.Instance._uiMN.NoticePopupOpen(1, txt, gameObject, "UpgradeChkDone", 0);
            }
            else
            {
                string txt = _lb.SentenceBuild(Localization.Get("DIA_LACK"));
                // The lack-of-diamonds notice has no callback, so nothing is charged.
                GameData.Instance._uiMN.NoticePopupOpen(0, txt, null, string.Empty, 1);
                //다이아가 없습니다.
            }
        }
    }


    public void UpgradeChk_Gold(int order)
    {
        upgradeOrder = order;

        if (GameData.Instance._playerData._reserachLevel[order] < _maxLevel[order])
        {
            // A gold price: (level + 1) squared times _levelUpPerDia.
            int levelSquared = (GameData.Instance._playerData._reserachLevel[order] + 1) * (GameData.Instance._playerData._reserachLevel[order] + 1);
            int goldCost = levelSquared * _levelUpPerDia[order];
            upgradeCost = goldCost;
            if (GameData.Instance._playerData.gold >= goldCost)
            {
                // "{0:n0}" adds thousands separators, so 12500 is shown as "12,500".
                string txt = _lb.SentenceBuild(Localization.Get("RESEARCH_CONFIRM_GOLD"), string.Format("{0:n0}", goldCost), Localization.Get("RESEARCH_TITLE_" + order));
                GameData.Instance._uiMN.NoticePopupOpen(1, txt, gameObject, "UpgradeChkDone_GOLD", 0);
            }
            else
            {
                string txt = _lb.SentenceBuild(Localization.Get("GOLD_LACK"));
                GameData.Instance._uiMN.NoticePopupOpen(0, txt, null, string.Empty, 1);
            }
        }
    }




    //팝업 yes클리시
    public void UpgradeChkDone()
    {
        // The order is appended to "research1", so order 3 logs "research13".
        GameData.Instance._firebaseMN.LogEvent("research1" + upgradeOrder, string.Empty);
        GameData.Instance._uiMN.CloseAllNoticePopup();

        // The level is raised before LevelChangeUI so the row redraws at the new level. The price
        // comes from the stored upgradeCost and is not worked out again.
        GameData.Instance._playerData._reserachLevel[upgradeOrder]++;
        GameData.Instance._gm.DiaGet(upgradeCost * -1);
        LevelChangeUI(upgradeOrder);
        GameData.Instance._playerData.researchCount++;

        // Saving comes last, so the new level, the charge and the count are stored together.
        GameData.Instance.SaveData();
    }

    //팝업 yes클리시
    public void UpgradeChkDone_GOLD()
    {
        GameData.Instance._firebaseMN.LogEvent("research1" + upgradeOrder, string.Empty);
        GameData.Instance._uiMN.CloseAllNoticePopup();

        GameData.Instance._playerData._reserachLevel[upgradeOrder]++;
        // The same as the diamond path, but the stored price is taken from gold.
        GameData.Instance._gm.GoldGet(upgradeCost * -1);
        LevelChangeUI(upgradeOrder);
        GameData.Instance._playerData.researchCount++;

        GameData.Instance.SaveData();
    }

    // 외부에 적용될 공기청정기 효과 값 제공
    public int AirCleanerUp()
    {
        int effectValue = 0;
        // This returns the raw order 0 level, or 0 during the tutorial.
        if (!GameData.Instance._isNowTutorial)
            effectValue = GameData.Instance._playerData._reserachLevel[0];

        return effectValue;
    }
    // 외부에 적용될 코인 재료비 삭감 값 제공
    public float CoinCostDecrease()
    {
        float effectValue = 0;
        if (!GameData.Instance._isNowTutorial)
            effectValue = 1f - (GameData.Instance._playerData._reserachLevel[1] * 0.01f);
        else
            effectValue = 1;

        return effectValue;
    }
    // 외부에 적용될 광고를 통한 미세먼지 감소값 제공
    public float AdsMicrodustDecrease()
    {
        float effectValue = 0;
        if (!GameData.Instance._isNowTutorial)
            effectValue = GameData.Instance._playerData._reserachLevel[2] * 0.03f;

        return effectValue;
    }
    public float DiaMicrodustDecrease()
    {
        float effectValue = 0;
        if (!GameData.Instance._isNowTutorial)
            effectValue = GameData.Instance._playerData._reserachLevel[3] * 0.05f;

        return effectValue;
    }
    public int AdsGodBlessUp()
    {
        int effectValue = 0;
        if (!GameData.Instance._isNowTutorial)
            effectValue = GameData.Instance._playerData._reserachLevel[4] * 2;

        return effectValue;
    }
    public float GrilledMicrodustDecrease()
    {
        float effectValue = 0;
        if (!GameData.Instance._isNowTutorial)
            effectValue = 1f - (GameData.Instance._playerData._reserachLevel[5] * 0.01f);
        else
            effectValue = 1;

        return effectValue;
    }
    public float StaffFatigueDecrease()
    {
        float effectValue = 1;
        // Returns the neutral 1 when the save has too few research levels or during the tutorial.
        if (GameData.Instance._playerData._reserachLevel.Count > 7)
        {
            if (!GameData.Instance._isNowTutorial)
                effectValue = 1f + (GameData.Instance._playerData._reserachLevel[6] * 0.02f);
        }

        return effectValue;
    }

    public float StaffFatigueUp()
    {
        float effectValue = 1;
        // This returns 1 unless the saved list has more than 8 levels. Each level takes off 0.03,
        // so level 2 gives 0.94.
        if (GameData.Instance._playerData._reserachLevel.Count > 8)
        {
            if (!GameData.Instance._isNowTutorial)
                effectValue = 1f - (GameData.Instance._playerData._reserachLevel[7] * 0.03f);
        }
        return effectValue;
    }
    public int StaffLimitCount()
    {
        int effectValue = 20;
        if (!GameData.Instance._isNowTutorial)
            effectValue = (GameData.Instance._playerData._reserachLevel[8] * 5) + 20;

        return effectValue;
    }
    
}
