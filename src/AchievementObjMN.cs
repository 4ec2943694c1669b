/*
 * Drives one row of the achievement list for a single numeric type. On first use it collects that
 * type's definitions in definition order and shows the first stage not yet claimed. The row
 * displays that stage's reward, title, description, progress bar and button state, and it hides
 * itself when every stage is claimed. GetReward re-checks the live counter against the current
 * stage's trigger; on success it marks the stage claimed, grants the reward, logs an analytics
 * event and records the achievement with the social service. It then opens a notice popup that is
 * given ConfirmBtnInit by name, which re-runs InitAchievement to move on to the next stage. The
 * row relies on AchievementMN having loaded the definitions and save data and computed the staff
 * totals.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class AchievementObjMN : MonoBehaviour {
    /// <summary>
    /// The values 0 to 11 line up with the numeric cases in BtnInit and
    /// AchievementMN.AchieveStateChk. Only GetReward switches on this enum; the other methods use
    /// the int field type.
    /// </summary>
    public enum AchieveType
    {
        gotcha = 0,                     //갯차 횟수
        grilled,                        //구이 성공 횟수
        searchFish,                     //수색 횟수
        research,                       //연구 레벨
        gold,                           //소지금
        recommand,                      //추천인 수
        facebookLogin,                  //페이스북 로그인
        facebookLink,                   //페이스북 링크 공유
        invite,                         //페이스북 초대
        grilledFail,                    //굽기 실패
        staffA,                         //A등급 사원
        staffS,                         //S등급 사원
    }

    /// <summary>
    /// Selects which definitions belong to this row. It also builds the ACHIEVE_TITLE_ and
    /// ACHIEVE_EXP_ localization keys and is passed to ListOrder with the icon list.
    /// </summary>
    public int type;

    /// <summary>
    /// Key into _achieveDataDic, meaning the definition's position in the file, not its order
    /// field.
    /// </summary>
    public int currentOrder;
    /// <summary>
    /// The definition's index string, used as the key into the save dictionary.
    /// </summary>
    public string currentIndex;

    public UILabel _rewardLabel;
    public UILabel _achieveTitle;
    public UILabel _triggerExplain;
    public UILabel _currentAchieveValue;
    public UILabel _rewardLabel_Temp;

    public UISprite _questProgress;

    /// <summary>
    /// Must name the same category as type, because GetReward decides on this enum while BtnInit
    /// shows progress based on type.
    /// </summary>
    public AchieveType _achieveType;

    /// <summary>
    /// These two lists run in parallel: element i holds the index string and the dictionary key of
    /// the same definition. They are filled only once, so definitions loaded later are not picked
    /// up.
    /// </summary>
    public List<string> _typeCodeList = new List<string>();
    public List<int> _typeOrderList = new List<int>();
    /// <summary>
    /// Passed to ListOrder together with the button state from BtnInit.
    /// </summary>
    public List<GameObject> _btnType = new List<GameObject>();
    public List<GameObject> _icon = new List<GameObject>();

    public void InitAchievement()
    {
        GameData.AchievementData achieveData;

        // The lists are built only on the first call. Later calls reuse them, so repeated
        // refreshes do not add duplicates.
        if (_typeOrderList.Count == 0)
        {
            for (int i = 0; i < GameData.Instance._achieveDataDic.Count; i++)
            {
                achieveData = GameData.Instance._achieveDataDic[i];

                if (achieveData.type == type)
                {
                    _typeCodeList.Add(achieveData.index);
                    // Stores the dictionary key i rather than the definition's order field, so
                    // currentOrder can be used directly with _achieveDataDic.
                    _typeOrderList.Add(i);
                }
            }
        }



        GameData.AchievementSaveData achievementData;
        // Takes the first stage in definition order that is not yet claimed. If none is found, the
        // last pass deactivates the row: with three stages all claimed, that happens when i is 2.
        // In that case, and when the lists are empty, currentOrder and currentIndex keep their
        // earlier values.
        for (int i = 0; i < _typeCodeList.Count; i++)
        {
            // The save dictionary indexer throws if a definition of this type has no save entry.
            achievementData = GameData.Instance._playerData._achievementSaveData[_typeCodeList[i]];

            if (achievementData.getReward == false)
            {
                currentOrder = _typeOrderList[i];
                currentIndex = _typeCodeList[i];
                break;
            }

            if (i == _typeCodeList.Count - 1)
            {
                gameObject.SetActive(false);
            }
        }


        // Runs even after the row was just deactivated, and fills its labels from whatever stage
        // currentOrder still names.
        BtnInit();

        achieveData = GameData.Instance._achieveDataDic[currentOrder];
        _rewardLabel.text = achieveData.reward.ToString();
        _rewardLabel_Temp.text = achieveData.reward.ToString();

        // The title shows order + 1 as the stage number, and the explanation text is built from
        // the trigger.
        _achieveTitle.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_" + type), (achieveData.order + 1).ToString());
        _triggerExplain.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_EXP_" + type), achieveData.trigger.ToString());

        GameData.Instance._uiMN.ListOrder(_icon, type, true);


        // The shared list grid is re-laid out after every row update. This also covers a single
        // row refreshed through ConfirmBtnInit, where AchievementMN.InitAchievement does not run.
        GameData.Instance._achievementMN._achieveListGrid.enabled = false;
        GameData.Instance._achievementMN._achieveListGrid.enabled = true;
        GameData.Instance._achievementMN._achieveListGrid.Reposition();

    }

    /// <summary>
    /// Sets the button state (0 claimable, 1 not yet) and the progress text. btnType stays 0 when the
    /// goal is met and the stage is already claimed.
    /// </summary>
    public void BtnInit()
    {
        string currentValue = string.Empty;

        GameData.AchievementData achieveData = GameData.Instance._achieveDataDic[currentOrder];
        if (GameData.Instance._playerData._achievementSaveData.ContainsKey(currentIndex))
        {
            GameData.AchievementSaveData saveData = GameData.Instance._playerData._achievementSaveData[currentIndex];
            // The defaults matter for a type with no case here: the button state stays 0, the
            // value text stays empty, and the fill becomes 1 divided by the trigger (0.25 for a
            // trigger of 4).
            int btnType = 0;
            float progress = 1.0f;


            switch (type)
            {
                case 0:
                    // A met trigger leaves btnType at 0 whether or not the stage is claimed, and
                    // an unmet trigger sets it to 1. The same pattern repeats in every case below.
                    if (achieveData.trigger <= GameData.Instance._playerData.gotchaCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    // The raw counter is stored as a float, so the fill calculation below divides
                    // in floating point.
                    progress = GameData.Instance._playerData.gotchaCount;
                    currentValue = GameData.Instance._playerData.gotchaCount.ToString();

                    break;
                
                case 1:
                    if (achieveData.trigger <= GameData.Instance._playerData.grilledSuccessCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData.grilledSuccessCount;
                    currentValue = GameData.Instance._playerData.grilledSuccessCount.ToString();
                    break;
                
                case 2:
                    if (achieveData.trigger <= GameData.Instance._playerData.searchFishCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData.searchFishCount;
                    currentValue = GameData.Instance._playerData.searchFishCount.ToString();

                    break;
                
                case 3:
                    if (achieveData.trigger <= GameData.Instance._playerData.researchCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData.researchCount;
                    currentValue = GameData.Instance._playerData.researchCount.ToString();

                    break;
                
                case 4:
                    if (achieveData.trigger <= GameData.Instance._playerData.maxGold)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData.maxGold;
                    currentValue = GameData.Instance._playerData.maxGold.ToString();

                    break;
                
                case 5:
                    if (achieveData.trigger <= GameData.Instance._presenterCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._presenterCount;
                    currentValue = GameData.Instance._presenterCount.ToString();

                    break;
                
                case 6:
                    // The login flag is turned into 0 or 1 so it can be shown as progress like the
                    // counters. With a trigger of 1, the bar is full and the text reads "1/1" once
                    // the player has logged in.
                    int facebookLoginValue = 0;
                    if (GameData.Instance._playerData.facebookLogin == true)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;

                        facebookLoginValue = 1;
                    }
                    else
                    {
                        btnType = 1;
                        facebookLoginValue = 0;
                    }
                    
                    progress = facebookLoginValue;
                    currentValue = facebookLoginValue.ToString();

                    break;
                
                case 7:
                    int facebookLinkValue = 0;
                    if (GameData.Instance._playerData.shareFacebookLink == true)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;

                        facebookLinkValue = 1;
                    }
                    else
                    {
                        btnType = 1;
                        facebookLinkValue = 0;
                    }                    
                    
                    progress = facebookLinkValue;
                    currentValue = facebookLinkValue.ToString();

                    break;
                
                case 8:
                    if (achieveData.trigger <= GameData.Instance._playerData._faceBookFriendList.Count)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData._faceBookFriendList.Count;
                    currentValue = GameData.Instance._playerData._faceBookFriendList.Count.ToString();

                    break;
                case 9:
                    if (achieveData.trigger <= GameData.Instance._playerData.grilledFailCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._playerData.grilledFailCount;
                    // Cases 9 to 11 format the float progress value instead of the counter itself.
                    // A whole number such as 12 still prints as "12".
                    currentValue = progress.ToString();

                    break;

                case 10:
                    if (achieveData.trigger <= GameData.Instance._achievementMN.totalAStaffCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._achievementMN.totalAStaffCount;
                    currentValue = progress.ToString();

                    break;

                case 11:
                    if (achieveData.trigger <= GameData.Instance._achievementMN.totalSStaffCount)
                    {
                        if (saveData.getReward == false)
                            btnType = 0;
                    }
                    else
                    {
                        btnType = 1;
                    }

                    progress = GameData.Instance._achievementMN.totalSStaffCount;
                    currentValue = progress.ToString();

                    break;
            }

            GameData.Instance._uiMN.ListOrder(_btnType, btnType, true);            

            // Dividing float progress by the trigger gives 0.3 for 3 of 10, where integer division
            // would give 0.
            _questProgress.fillAmount = progress / achieveData.trigger * 1.0f;
            // Shows the current value over the trigger, for example "3/10".
            _currentAchieveValue.text = currentValue + "/" + achieveData.trigger;
        }
        else
        {
            // A stage with no save entry hides the row instead of showing stale data.
            gameObject.SetActive(false);
        }
    }

    public void GetReward()
    {
        // Both lookups use the stage chosen by the last InitAchievement call, and either indexer
        // throws if that stage is missing.
        GameData.AchievementData achieveData = GameData.Instance._achieveDataDic[currentOrder];
        GameData.AchievementSaveData achievementData = GameData.Instance._playerData._achievementSaveData[currentIndex];
        int questType = 0;
        string popupContent = string.Empty;

        // Decides on the enum _achieveType, not on type. Each case uses the same threshold as the
        // matching case in BtnInit.
        switch (_achieveType)
        {
            case AchieveType.gotcha:
                if (achieveData.trigger <= GameData.Instance._playerData.gotchaCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.grilled:
                if (achieveData.trigger <= GameData.Instance._playerData.grilledSuccessCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.searchFish:
                if (achieveData.trigger <= GameData.Instance._playerData.searchFishCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.research:
                if (achieveData.trigger <= GameData.Instance._playerData.researchCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.gold:
                if (achieveData.trigger <= GameData.Instance._playerData.maxGold)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.recommand:
                if (achieveData.trigger <= GameData.Instance._presenterCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.facebookLogin:
                if (GameData.Instance._playerData.facebookLogin == true)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.facebookLink:
                if (GameData.Instance._playerData.shareFacebookLink == true)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.invite:
                if (achieveData.trigger <= GameData.Instance._playerData._faceBookFriendList.Count)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.grilledFail:
                if (achieveData.trigger <= GameData.Instance._playerData.grilledFailCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.staffA:
                if (achieveData.trigger <= GameData.Instance._achievementMN.totalAStaffCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
            case AchieveType.staffS:
                if (achieveData.trigger <= GameData.Instance._achievementMN.totalSStaffCount)
                {
                    popupContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_REWARD"), achieveData.reward.ToString());
                    questType = 0;
                }
                else
                {
                    questType = 1;
                    popupContent = Localization.Get("ACHIEVE_LACK_TRIGGER");
                }
                break;
        }

        // questType 0 means the trigger is met. In that case the claim is saved, the reward amount
        // is granted through DiaGet, an event is logged, and the andCode is recorded with the
        // social service.
        if (questType == 0)
        {
            achievementData.getReward = true;
            // Writing the changed copy back under currentIndex is what stores the claim in player
            // data.
            GameData.Instance._playerData._achievementSaveData[currentIndex] = achievementData;

            GameData.Instance._gm.DiaGet(achieveData.reward);

            string andCode = achieveData.andCode;
            // The event name is "quest" followed directly by the index string, with no separator.
            GameData.Instance._firebaseMN.LogEvent("quest" + achieveData.index, string.Empty);
            GameData.Instance._socialMN.AchievementsRecord(andCode);
        }

        // The popup opens in both outcomes and receives questType. Because the callback is passed
        // as this GameObject plus the name string "ConfirmBtnInit", renaming that method also
        // means changing this string.
        GameData.Instance._uiMN.NoticePopupOpen(0, popupContent, this.gameObject, "ConfirmBtnInit", questType);
    }

    /// <summary>
    /// Once a claim is saved, InitAchievement skips that stage and moves the row on to the next
    /// unclaimed one, or hides the row if none is left; all notice popups are then closed.
    /// </summary>
    public void ConfirmBtnInit()
    {
        InitAchievement();
        GameData.Instance._uiMN.CloseAllNoticePopup();
    }
}
