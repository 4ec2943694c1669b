/*
 * Loads achievement definitions from a JSON text resource and matches the player's saved
 * achievement progress to them. It also counts owned grade 5 and grade 6 staff, and checks which
 * stages are met, to show a toast and a "new" marker. LoadAchievementData must run first as a
 * coroutine, in this order: parse the definitions into GameData.Instance._achieveDataDic, seed or
 * top up the saved entries, then count staff. After that, AchieveStateChk compares the live player
 * counters with each definition's trigger, and InitAchievement refreshes every list row. All
 * shared state lives on GameData.Instance, and Awake stores this instance there so the rows can
 * reach the grid and the staff totals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System;

public class AchievementMN : MonoBehaviour {

    /// <summary>
    /// Loaded with Resources.Load, so this is a path under a Resources folder, given without its
    /// file extension.
    /// </summary>
    public string fileName;

    /// <summary>
    /// Parsed root of the definition file, read by position, so it must be a JSON array. Each
    /// element needs the keys index, type, order, trigger, reward, code and andCode, or the lookup
    /// in GetAchievementData fails.
    /// </summary>
    LitJson.JsonData _jsonList;

    public UIGrid _achieveListGrid;
    /// <summary>
    /// Row objects for the achievement list. InitAchievement calls
    /// GetComponent&lt;AchievementObjMN&gt; on each one, so every entry needs that component.
    /// </summary>
    public List<GameObject> _achievList = new List<GameObject>();
    /// <summary>
    /// Only the active state of its GameObject is used, and AchieveStateChk sets it on every call
    /// that passes its guard.
    /// </summary>
    public UITween _newSign;

    /// <summary>
    /// Indexed by the order field of type 5 definitions: a definition with order 2 writes element
    /// 2. Both label lists must therefore be longer than the largest such order.
    /// </summary>
    public List<UILabel> _recommandCountLabel = new List<UILabel>();
    public List<UILabel> _recommandRewardLabel = new List<UILabel>();

    /// <summary>
    /// Set by SetStaffCount. AchieveStateChk (cases 10 and 11) and each row's BtnInit and GetReward
    /// read these totals, so they stay stale until SetStaffCount runs again.
    /// </summary>
    public int totalAStaffCount;
    public int totalSStaffCount;

    /// <summary>
    /// Registers this instance on GameData before any Start runs, so the rows can reach
    /// _achieveListGrid and the staff totals through GameData.Instance._achievementMN.
    /// </summary>
    void Awake()
    {
        GameData.Instance._achievementMN = this;
    }



    /// <summary>
    /// Both totals are reset to zero before the scan, so calling this again recounts instead of
    /// adding to the old values.
    /// </summary>
    public void SetStaffCount()
    {
        totalAStaffCount = 0;
        totalSStaffCount = 0;

        // Staff ids start at 101, and the bound Count + 1 makes the last id equal to Count. With a
        // Count of 150, ids 101 through 150 are visited. With a Count of 100 or less, the loop
        // never runs and both totals stay 0.
        for(int i = 101; i < GameData.Instance._playerData._staffDataList.Count + 1; i++)
        {
            // The grade comes from the static load table and the ownership flag from player data,
            // both looked up by the same id. Grade 5 adds to the A total, grade 6 to the S total,
            // and other grades are ignored.
            switch(GameData.Instance._staffLoadDataDic[i].grade)
            {
                case 5:
                    if(GameData.Instance._playerData._staffDataList[i].oneMorGotchaed == true)
                    {
                        ++totalAStaffCount;
                    }
                    break;
                case 6:
                    if (GameData.Instance._playerData._staffDataList[i].oneMorGotchaed == true)
                    {
                        ++totalSStaffCount;
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// Entry point, started as a coroutine. Each nested StartCoroutine is yielded on, so parsing
    /// finishes before ApplyAchievementData reads keys 0 to Count-1, and staff is counted only
    /// after both.
    /// </summary>
    public IEnumerator LoadAchievementData()
    {
        // Resources.Load is synchronous, so the asset is already loaded here. Yielding it only
        // defers the rest of the method to a later frame.
        TextAsset achievementList = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        yield return achievementList;


        yield return StartCoroutine(GetAchievementData(achievementList.text));
        yield return StartCoroutine(ApplyAchievementData());

        SetStaffCount();
        yield break;
    }

    /// <summary>
    /// Keys in _achieveDataDic are the element positions 0..n-1, not the "index" field. Every value
    /// is read through ToString, so a field parses the same way whether the JSON stores it as a
    /// number or as a string; text that is not numeric makes Convert or Parse throw.
    /// </summary>
    IEnumerator GetAchievementData(string jsonString)
    {
        _jsonList = JsonMapper.ToObject(jsonString);

        for (int i = 0; i < _jsonList.Count; i++)
        {
            // One shared _achieveData value is filled for every entry; AchievementData is a
            // struct, so each Add stores its own copy.
            GameData.Instance._achieveData.index = _jsonList[i]["index"].ToString();
            GameData.Instance._achieveData.type = Convert.ToInt32(_jsonList[i]["type"].ToString());
            GameData.Instance._achieveData.order = Convert.ToInt32(_jsonList[i]["order"].ToString());
            // trigger is parsed as a long, unlike the other numeric fields, which are read as int.
            GameData.Instance._achieveData.trigger = long.Parse(_jsonList[i]["trigger"].ToString());
            GameData.Instance._achieveData.reward = Convert.ToInt32(_jsonList[i]["reward"].ToString());
            GameData.Instance._achieveData.code = _jsonList[i]["code"].ToString();
            GameData.Instance._achieveData.andCode = _jsonList[i]["andCode"].ToString();

            // A position already present is skipped, so loading a second time keeps the first set
            // of definitions instead of replacing them.
            if (!GameData.Instance._achieveDataDic.ContainsKey(i))
            {
                GameData.Instance._achieveDataDic.Add(i, GameData.Instance._achieveData);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Uses two branches. With empty save data, it creates one unclaimed entry per definition,
    /// keyed by the definition's index string. Otherwise it adds only the missing entries, fills
    /// the type 5 labels, and re-reports stages already claimed. Dictionary.Add throws if two
    /// definitions share an index string.
    /// </summary>
    IEnumerator ApplyAchievementData()
    {
        GameData.AchievementData achieveData;
        GameData.AchievementSaveData achievementSaveData;

        // The save dictionary can be null when player data has none yet. It is created here so the
        // Count check below cannot fail.
        if (null == GameData.Instance._playerData._achievementSaveData)
            GameData.Instance._playerData._achievementSaveData = new Dictionary<string, GameData.AchievementSaveData>();

        if (GameData.Instance._playerData._achievementSaveData.Count == 0)
        {
            // Reads keys 0 to Count-1, which relies on GetAchievementData having filled keys
            // without gaps.
            for (int i = 0; i < GameData.Instance._achieveDataDic.Count; i++)
            {
                achieveData = GameData.Instance._achieveDataDic[i];
                achievementSaveData = new GameData.AchievementSaveData();

                achievementSaveData.index = achieveData.index;
                achievementSaveData.type = achieveData.type;
                achievementSaveData.order = achieveData.order;
                // New entries start unclaimed and with their toast not yet shown, so
                // AchieveStateChk can still announce them.
                achievementSaveData.getReward = false;
                achievementSaveData.toastChk = false;

                GameData.Instance._playerData._achievementSaveData.Add(achievementSaveData.index, achievementSaveData);
            }
        }
        else
        {
            for (int i = 0; i < GameData.Instance._achieveDataDic.Count; i++)
            {
                achieveData = GameData.Instance._achieveDataDic[i];
                achievementSaveData = new GameData.AchievementSaveData();
                // Existing entries are left as stored, which keeps claims and toast flags across a
                // reload.
                if (false == GameData.Instance._playerData._achievementSaveData.ContainsKey(achieveData.index))
                {
                    achievementSaveData.index = achieveData.index;
                    achievementSaveData.type = achieveData.type;
                    achievementSaveData.order = achieveData.order;
                    achievementSaveData.getReward = false;
                    achievementSaveData.toastChk = false;

                    GameData.Instance._playerData._achievementSaveData.Add(achievementSaveData.index, achievementSaveData);
                }

                // Type 5 definitions fill the count and reward labels. The count text is built
                // from the trigger and the reward text from the reward amount.
                if(achieveData.type == 5)
                {
                    _recommandCountLabel[achieveData.order].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_EXP_5"), achieveData.trigger.ToString());
                    _recommandRewardLabel[achieveData.order].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("MICRODUST_DC_EX2"), achieveData.reward.ToString());
                }

                // Reads the stored entry, so rewards already claimed are recorded on the platform.
                if (GameData.Instance._playerData._achievementSaveData[achieveData.index].getReward == true)
                {
                    // andCode is the identifier passed to the social service's achievement record
                    // call.
                    string andCode = achieveData.andCode;
                    GameData.Instance._socialMN.AchievementsRecord(andCode);
                }
            }
        }

        yield return null;
    }


    /// <summary>
    /// Fills the type 5 count and reward labels from the definitions alone, without reading or
    /// changing save data. This is the same label step ApplyAchievementData runs, but only in its
    /// non-empty branch.
    /// </summary>
    public void InitRecommandRewardList()
    {
        GameData.AchievementData achieveData;

        for (int i = 0; i < GameData.Instance._achieveDataDic.Count; i++)
        {
            achieveData = GameData.Instance._achieveDataDic[i];

            if (achieveData.type == 5)
            {
                _recommandCountLabel[achieveData.order].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_EXP_5"), achieveData.trigger.ToString());
                _recommandRewardLabel[achieveData.order].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("MICRODUST_DC_EX2"), achieveData.reward.ToString());
            }
        }

    }

    /// <summary>
    /// Each row picks its first unclaimed stage in turn. Rows can deactivate themselves during this
    /// loop, so the grid is re-laid out once after all of them.
    /// </summary>
    public void InitAchievement()
    {
        AchievementObjMN achievementObjMN;

        for(int i = 0; i < _achievList.Count; i++)
        {
            achievementObjMN = _achievList[i].GetComponent<AchievementObjMN>();
            achievementObjMN.InitAchievement();
        }

        _achieveListGrid.enabled = false;
        _achieveListGrid.enabled = true;
        _achieveListGrid.Reposition();
    }

    /// <summary>
    /// Scans every definition against the live counters. _newSign ends up shown if any met stage is
    /// still unclaimed. Each met stage whose toast has not been shown is flagged as shown, and it
    /// produces the toast text. Each match overwrites that text, so when two stages newly qualify
    /// in one call, only the later one in definition order is named, although both are flagged.
    /// </summary>
    public void AchieveStateChk()
    {
        bool achievementToastChk = false;
        bool achievementToastMsgChk = false;
        string achievementToastContent = string.Empty;

        // Definition 0 serves only as a guard. If its index has no save entry, the whole check is
        // skipped and _newSign is left unchanged. If no definitions are loaded, the lookup of key
        // 0 throws.
        GameData.AchievementData achieveData = GameData.Instance._achieveDataDic[0];

        

        if (GameData.Instance._playerData._achievementSaveData.ContainsKey(achieveData.index))
        {
            

            GameData.AchievementSaveData saveData = GameData.Instance._playerData._achievementSaveData[achieveData.index];
            // Walks the definitions, each of which has a save entry; save entries no longer in the
            // file are left alone.
            for (int i = 0; i < GameData.Instance._achieveDataDic.Count; i++)
            {
                achieveData = GameData.Instance._achieveDataDic[i];
                saveData = GameData.Instance._playerData._achievementSaveData[achieveData.index];

                // Switches on the type stored in the save entry, which was copied from the
                // definition when the entry was created.
                switch (saveData.type)
                {
                    /* 갯차 횟수 */
                    case 0:
                        // A stage counts as met once the counter reaches the trigger: with a
                        // trigger of 10, a gotchaCount of 10 qualifies.
                        if (achieveData.trigger <= GameData.Instance._playerData.gotchaCount)
                        {
                            if(saveData.getReward == false)
                                achievementToastChk = true;
                            if(saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                // The stage number shown is order + 1, so order 0 appears as stage
                                // 1.
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_0"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                // AchievementSaveData is a struct, so the changed copy is
                                // stored back by key.
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 구이 성공 횟수 */
                    case 1:
                        if (achieveData.trigger <= GameData.Instance._playerData.grilledSuccessCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_1"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 수색 횟수 */
                    case 2:
                        if (achieveData.trigger <= GameData.Instance._playerData.searchFishCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_2"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 연구 레벨 */
                    case 3:
                        if (achieveData.trigger <= GameData.Instance._playerData.researchCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_3"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 소지금 */
                    case 4:
                        if (achieveData.trigger <= GameData.Instance._playerData.maxGold)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_4"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 추천인 수 */
                    case 5:
                        if (achieveData.trigger <= GameData.Instance._presenterCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_5"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 페이스북 로그인 */
                    case 6:
                        // Types 6 and 7 test a boolean flag and ignore the trigger value.
                        if (GameData.Instance._playerData.facebookLogin == true)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_6"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 페이스북 링크 공유 */
                    case 7:
                        if (GameData.Instance._playerData.shareFacebookLink == true)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_7"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    /* 페이스북 초대 */
                    case 8:
                        // Type 8 measures progress by the number of entries in the player's
                        // Facebook friend list.
                        if (achieveData.trigger <= GameData.Instance._playerData._faceBookFriendList.Count)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_8"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    case 9:
                        if (achieveData.trigger <= GameData.Instance._playerData.grilledFailCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_9"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    case 10:
                        // Types 10 and 11 use the totals from SetStaffCount, so they reflect the
                        // last count, not the live staff list.
                        if (achieveData.trigger <= totalAStaffCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_10"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                    case 11:
                        if (achieveData.trigger <= totalSStaffCount)
                        {
                            if (saveData.getReward == false)
                                achievementToastChk = true;
                            if (saveData.toastChk == false)
                            {
                                achievementToastMsgChk = true;
                                achievementToastContent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ACHIEVE_TITLE_11"), (achieveData.order + 1).ToString());
                                saveData.toastChk = true;
                                GameData.Instance._playerData._achievementSaveData[achieveData.index] = saveData;
                            }

                        }
                        break;
                }

                
                    
            }

            // At most one popup is shown per call, with the UI_TITLE_137 text appended to the last
            // stage title built above.
            if(achievementToastMsgChk == true)
            {
                achievementToastContent += Localization.Get("UI_TITLE_137");
                GameData.Instance._uiMN.ToastPopup(achievementToastContent);
            }
            
            // Setting false as well as true means a call with nothing unclaimed hides a marker
            // left from before.
            _newSign.gameObject.SetActive(achievementToastChk);
        }
    }
}
