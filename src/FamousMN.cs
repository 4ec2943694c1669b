/*
 * Tracks the player's fame experience, derives the fame level from a table loaded from JSON, and
 * drives the fame gauges, labels, the level-change popup and that popup's auto-close timer.
 * GetFameData fills GameData.Instance._fameDataDic, which the other methods index by level, so the
 * table has to be loaded before InitFamouse or CalculatePlayerFameous run. CalculatePlayerFameous
 * applies an experience change, picks the highest level whose promotionPower is reached, and on a
 * level change calls ChangeFamousLevel to fill and open the popup. ShowFamouseChange then plays
 * the direction animation and starts the timer that Update counts down. Update also eases
 * _currentExp toward totalFameExp each frame to animate the change gauges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class FamousMN : MonoBehaviour {

    public string fileName;
    /// <summary>
    /// Parsed fame table, set by GetFameData.
    /// </summary>
    private JsonData _jsonList;
    public float _famousLevelMultyplyValue;
    public UISprite _expGaze;
    public UISprite _changeExpGaze;
    public UISprite _changeDecreaseExpGaze;

    /// <summary>
    /// Displayed experience that trails totalFameExp; Update moves it by ChangeValue each frame so
    /// the change gauges animate instead of jumping.
    /// </summary>
    public float _currentExp;
    public bool isSameChk;

#region 명성 등급 변경

    public SpriteAnim _godEmotion;
    public GameObject _exitBtn;
    public GameObject _directionIcon;


#endregion

    public GameObject _timerObj;
    public UISprite _timerGaze;

    public List<int> _limitInstall = new List<int>();
    public List<int> _limitClientOrderCount = new List<int>();
    public List<int> _creaditCap = new List<int>();
    /// <summary>
    /// Popup labels: 0-2 hold the old level's title, client time and price; 3-5 and 8-10 the new
    /// level's; 6 and 7 the up or down heading and message. It needs at least 11 entries.
    /// </summary>
    public List<UILabel> _famousPopupInfoLabel = new List<UILabel>();
    /// <summary>
    /// Starting achieve and getReward flags for each entry when there is no saved fame data; its
    /// Count sets how many entries InitFamouse creates.
    /// </summary>
    public List<bool> _reputationRewardChk = new List<bool>();

    
    /// <summary>
    /// Entry i carries the FamousObjMN for fame level i, matching key i in _famousDataList and
    /// _fameDataDic.
    /// </summary>
    public List<GameObject> _famousObjList = new List<GameObject>();


    public UITween _newFamousReward;

    /// <summary>
    /// Box 0 slides toward the up or down slot chosen in ChangeFamousLevel; 1 and 2 are the
    /// promotion and demotion boxes; 3 and 4 play on every change.
    /// </summary>
    public List<UITween> _gradeChangeBox = new List<UITween>();
    public List<UISprite> _gradeChangeObj = new List<UISprite>();

    public AdsDaySeven _adsDaySeven;

    // 신의 축복 (1 = 100%, 0.5 = 50%)
    public float _godBlessBuff = 1;
    public float _godBlessBuff_Gold = 1;

    /// <summary>
    /// Base client arrival time, copied from the current level's clientCome.
    /// </summary>
    public float clientComTimer;

    /// <summary>
    /// Set from outside; Update consumes each flag once and applies a +400 or -400 experience
    /// change.
    /// </summary>
    public bool _up = false;
    public bool _down = false;

    /// <summary>
    /// Unscaled seconds since ShowFamouseChange opened the change result; once above timerLimit,
    /// Update closes the popups.
    /// </summary>
    public float timer = 0;
    public float timerLimit = 10f;
    public bool timerStart = false;
    /// <summary>
    /// While true, the popup countdown is paused; EndUpload clears it.
    /// </summary>
    public bool facebookUpload = false;

    /// <summary>
    /// Remembered so CallChangeFamousLevel can reopen the popup for the last change.
    /// </summary>
    private int newFameLevel;
    private int lastFameLevel;
    /// <summary>
    /// True for a promotion and false for a demotion; ShowFamouseChange reads it to pick the box,
    /// icon and animation.
    /// </summary>
    public bool _showDirection;

    /// <summary>
    /// Registers itself on GameData so other code, and this class's own CalculatePlayerFameous,
    /// reach it through GameData.Instance._famousMN.
    /// </summary>
    void Awake()
    {
        GameData.Instance._famousMN = this;
    }

    /// <summary>
    /// The gauge easing and popup countdown run only when _gameLoadingState is 4, while the _up and
    /// _down flags are handled in any state.
    /// </summary>
    void Update()
    {
        if(GameData.Instance._gameLoadingState == 4)
        {
            // Fill is absolute experience over the next level's promotionPower, or over level 30's
            // own at the cap: 150 over 300 gives 0.5.
            if (Mathf.Abs(_currentExp - GameData.Instance._playerData.totalFameExp) > 0)
            {
                if (_currentExp > GameData.Instance._playerData.totalFameExp)
                {
                    // On a loss the decrease gauge shows the shrinking displayed value; once the
                    // gap is gone it is hidden again.
                    _changeDecreaseExpGaze.gameObject.SetActive(true);
                    if(GameData.Instance._playerData.playerFameLevel < 30)
                        _changeDecreaseExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel+1].promotionPower;
                    else
                        _changeDecreaseExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel].promotionPower;
                    _currentExp -= ChangeValue();
                }
                else
                {
                    if (GameData.Instance._playerData.playerFameLevel < 30)
                        _changeExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel + 1].promotionPower;
                    else
                        _changeExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel].promotionPower;
                    _currentExp += ChangeValue();
                }
            }
            else
            {
                _changeDecreaseExpGaze.gameObject.SetActive(false);
            }

            // On expiry all popups close, the reward badge is rechecked and the timer is cleared;
            // above level 1 a special popup may also be triggered.
            if(timerStart && facebookUpload == false)
            {
                timer += Time.unscaledDeltaTime;
                _timerGaze.fillAmount = timer / timerLimit;
                if (timer > timerLimit)
                {
                    GameData.Instance._uiMN.CloseAllPopup();
                    FamouseGradeChk();
                    ResetTimer();
                    if(GameData.Instance._playerData.playerFameLevel > 1)
                        GameData.Instance._gm.SpecialPopupTrigger();
                }
            }
        }

        if (_up)
        {
            IncreaseLevel();
            _up = false;
        }

        if (_down)
        {
            DecreaseLevel();
            _down = false;
        }
    }

    #region 언어 변경
    /// <summary>
    /// Re-initialises each entry to refresh localized titles; unlike InitFamouse it indexes keys 0
    /// to Count-1 without checking that they exist.
    /// </summary>
    public void LanguageChangeFamouseList()
    {
        for (int i = 0; i < GameData.Instance._playerData._famousDataList.Count; i++)
        {
            GameData.FamousData tempData = GameData.Instance._playerData._famousDataList[i];
            FamousObjMN objData = _famousObjList[i].GetComponent<FamousObjMN>();
            objData.InitFamouseObj(tempData.achieve, tempData.getReward);
        }
    }
    #endregion


    /// <summary>
    /// With saved fame data, each stored entry restores its own row; without it, a new dictionary
    /// is seeded from _reputationRewardChk.
    /// </summary>
    public void InitFamouse()
    {
        if(GameData.Instance._playerData._famousDataList.Count != 0)
        {
            for (int i = 0; i < GameData.Instance._playerData._famousDataList.Count; i++)
            {
                if(GameData.Instance._playerData._famousDataList.ContainsKey(i))
                {
                    GameData.FamousData tempData = GameData.Instance._playerData._famousDataList[i];
                    FamousObjMN objData = _famousObjList[i].GetComponent<FamousObjMN>();
                    objData.InitFamouseObj(tempData.achieve, tempData.getReward);
                }
            }
        }
        else
        {
            GameData.Instance._playerData._famousDataList = new Dictionary<int, GameData.FamousData>();
            for(int i = 0; i < _reputationRewardChk.Count; i++)
            {
                FamousObjMN objData = _famousObjList[i].GetComponent<FamousObjMN>();
                objData.InitFamouseObj(_reputationRewardChk[i], _reputationRewardChk[i]);
                // The shared GameData.Instance._famousData is filled field by field and added
                // under key i.
                GameData.Instance._famousData.type = i;
                GameData.Instance._famousData.achieve = _reputationRewardChk[i];
                GameData.Instance._famousData.getReward = _reputationRewardChk[i];
                GameData.Instance._playerData._famousDataList.Add(i, GameData.Instance._famousData);
            }
        }

        // A change of 0 sets the level and labels without opening the level-change popup, since
        // ChangeFamousLevel only runs for a nonzero change.
        CalculatePlayerFameous(0);
        
        // Snapping the displayed value to the stored one stops Update from animating a change at
        // startup.
        _currentExp = GameData.Instance._playerData.totalFameExp;
        _changeDecreaseExpGaze.gameObject.SetActive(false);
        _changeDecreaseExpGaze.fillAmount = 0;

        if(GameData.Instance._playerData.playerFameLevel < 30)
            _changeExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel + 1].promotionPower;
        else
            _changeExpGaze.fillAmount = _currentExp / GameData.Instance._fameDataDic[GameData.Instance._playerData.playerFameLevel].promotionPower;

        FamouseGradeChk();
    }

    /// <summary>
    /// Setting timer to timerLimit makes the next frame that adds time pass the limit, so Update
    /// closes the popup at once.
    /// </summary>
    public void EndUpload()
    {
        timer = timerLimit;
        facebookUpload = false;
    }

    // 명성에 따른 경험치 계산방식 변화
    public void CalculatePlayerFameous(int taste)
    {
        // While _godBlessBuff is exactly 0.5 losses are dropped, but gains still apply.
        if(_godBlessBuff == 0.5f && taste < 0)
        {
            taste = 0;
        }

        _changeDecreaseExpGaze.fillAmount = 0;
        GameData.Instance._playerData.totalFameExp += taste;

        if (GameData.Instance._playerData.totalFameExp < 0)
            GameData.Instance._playerData.totalFameExp = 0;

        // Walks levels from the highest key down and keeps the first threshold reached: with
        // thresholds 0, 100, 300 and 150 experience, level 2 fails and level 1 is chosen.
        for (int i = GameData.Instance._fameDataDic.Count - 1; i >= 0; i--)
        {
            if (GameData.Instance._playerData.totalFameExp >= GameData.Instance._fameDataDic[i].promotionPower)
            {
                // The popup opens only for a nonzero change that lands on a different level;
                // ChangeFamousLevel runs before playerFameLevel is updated, so it still sees the
                // old level.
                if (taste != 0 && GameData.Instance._playerData.playerFameLevel != i)
                {
                    GameData.Instance._famousMN.facebookUpload = false;
                    lastFameLevel = GameData.Instance._playerData.playerFameLevel;
                    newFameLevel = i;
                    ChangeFamousLevel(GameData.Instance._playerData.playerFameLevel, newFameLevel);
                }

                GameData.Instance._playerData.playerFameLevel = i;
                break;
            }
        }

        int nowFameLevel = GameData.Instance._playerData.playerFameLevel;

        // Level 30 is the cap; at that level the next-level lookups switch to the level's own
        // entry.
        if (nowFameLevel > 30)
        {
            GameData.Instance._playerData.playerFameLevel = 30;
            nowFameLevel = GameData.Instance._playerData.playerFameLevel;
        }


        GameData.FameData nowData = GameData.Instance._fameDataDic[nowFameLevel];
        GameData.Instance._currentSellCount = (int)nowData.sellPrice;
        clientComTimer = nowData.clientCome;

        GameData.Instance._uiMN.ValueChangeTween(2);

        if (nowFameLevel < 30)
        {
            // The delay is a random value between 75% and 100% of clientCome, scaled by
            // _godBlessBuff; at level 30 this delay is not reset here.
            GameData.Instance._currentClientComeDelay = UnityEngine.Random.Range((clientComTimer * 0.75f), clientComTimer) * _godBlessBuff;

            // Label 7 shows experience over the next threshold, label 22 the current title, label
            // 21 the sell price.
            GameData.Instance._uiMN._labelList[7].text = ((int)GameData.Instance._playerData.totalFameExp + "/" + GameData.Instance._fameDataDic[(nowFameLevel + 1)].promotionPower);
            GameData.Instance._uiMN._labelList[22].text = Localization.Get(nowData.fameTitleCode);
            GameData.Instance._uiMN._labelList[21].text = string.Format("{0:n0}", GameData.Instance._currentSellCount);
            ClientComeTimerSet();
            _changeExpGaze.fillAmount = GameData.Instance._playerData.totalFameExp / GameData.Instance._fameDataDic[(nowFameLevel + 1)].promotionPower;
            _expGaze.fillAmount = GameData.Instance._playerData.totalFameExp / GameData.Instance._fameDataDic[(nowFameLevel + 1)].promotionPower;

            GameData.FameData nextData = GameData.Instance._fameDataDic[(nowFameLevel + 1)];
            GameData.Instance._uiMN._labelList[56].text = Localization.Get(nextData.fameTitleCode);
        }
        else
        {
            // At the cap there is no next level, so the own threshold is shown and the next-title
            // label becomes "-".
            GameData.Instance._uiMN._labelList[7].text = ((int)GameData.Instance._playerData.totalFameExp + "/" + GameData.Instance._fameDataDic[nowFameLevel].promotionPower);
            GameData.Instance._uiMN._labelList[22].text = Localization.Get(nowData.fameTitleCode);
            GameData.Instance._uiMN._labelList[21].text = string.Format("{0:n0}", GameData.Instance._currentSellCount);
            ClientComeTimerSet();
            _changeExpGaze.fillAmount = GameData.Instance._playerData.totalFameExp / GameData.Instance._fameDataDic[(nowFameLevel)].promotionPower;
            _expGaze.fillAmount = GameData.Instance._playerData.totalFameExp / GameData.Instance._fameDataDic[(nowFameLevel)].promotionPower;
            GameData.Instance._uiMN._labelList[56].text = "-";
        }

        
    }

    /// <summary>
    /// Removes the banner, waits 0.3 seconds of real time so timeScale has no effect, then calls
    /// Mid on _adsDaySeven.
    /// </summary>
    private IEnumerator DaySevenAdsDelay()
    {
        GameData.Instance._adsManager.RemoveBannerAds();
        yield return new WaitForSecondsRealtime(0.3f);
        _adsDaySeven.Mid();
    }

    public void CallChangeFamousLevel()
    {
        ChangeFamousLevel(lastFameLevel, newFameLevel);
    }

    /// <summary>
    /// Only builds the range label and leaves the actual delay unchanged; with clientComTimer 10
    /// and every multiplier 1 it shows "7.5~10.0". _godBlessBuff is not part of this product.
    /// </summary>
    public void ClientComeTimerSet()
    {
        // The label uses the full product as the upper bound and 75% of it as the lower bound.
        float maxTime = clientComTimer * GameData.Instance._orderMN._timerForDayAndNight * GameData.Instance._storeMN.StoreSkin_Skill2() * GameData.Instance._orderMN._mValue * GameData.Instance._feverTimer;
        float minTime = maxTime * 0.75f;
        GameData.Instance._uiMN._labelList[20].text = minTime.ToString("N1") + "~" + maxTime.ToString("N1");
    }

    // 증감 속도 제어
    public float ChangeValue()
    {
        // Returns a tenth of the remaining gap, so it shrinks geometrically: 50 gives a step of 5,
        // then 4.5, and so on. Below 0.1 it snaps _currentExp to the target and returns 0.
        float plusValue = 0;

        float abs = Mathf.Abs(_currentExp - GameData.Instance._playerData.totalFameExp);
        if (abs < 0.1f)
        {
            _currentExp = GameData.Instance._playerData.totalFameExp;
        }
        else
        {
            plusValue = abs * 0.1f;
        }

        return plusValue;
    }

    // 레벨 변경 시 명성 게이지 초기화
    public void FameReset()
    {
        _expGaze.fillAmount = 0;
        _changeExpGaze.fillAmount = 0;
        _changeDecreaseExpGaze.fillAmount = 0;
    }

    /// <summary>
    /// Shows the new-reward badge when any entry is achieved but unclaimed; the loop starts at 1,
    /// so level 0 never triggers it.
    /// </summary>
    public void FamouseGradeChk()
    {
        bool check = false;
        for (int i = 1; i < _famousObjList.Count; i++)
        {
            FamousObjMN reputationObjData = _famousObjList[i].GetComponent<FamousObjMN>();
            if (reputationObjData._achieveChk && !reputationObjData._getRewardChk)
            {
                check = true;
                break;
            }
        }

        _newFamousReward.gameObject.SetActive(check);
    }

    #region 명성 증가에 따른 레벨 제한 체크

    /// <summary>
    /// _limitClientOrderCount needs an entry for each level the player can reach, up to 30.
    /// </summary>
    public int CurrentMaxClientOrderCount()
    {
        int value = _limitClientOrderCount[GameData.Instance._playerData.playerFameLevel];

        return value;
    }


    #endregion

    /// <summary>
    /// Fills the popup with old and new level data, resets the grade animations, chooses the
    /// direction and opens the popup; the result stage runs later in ShowFamouseChange.
    /// </summary>
    public void ChangeFamousLevel(int lastLevel, int currentLevel)
    {
        Debug.Log("지난 레벨 "+lastLevel+" 현재 레밸 "+currentLevel);

        _timerObj.SetActive(false);

        GameData.FameData lastData = GameData.Instance._fameDataDic[lastLevel];
        GameData.FameData currentData = GameData.Instance._fameDataDic[currentLevel];

        // Marks entries 0 through the new level as achieved, on demotion too; entries above the
        // new level keep their flags.
        for(int i = 0; i < currentLevel + 1; i++)
        {
            _famousObjList[i].GetComponent<FamousObjMN>().SaveFamousObj(true);
        }

        _famousObjList[currentLevel].GetComponent<FamousObjMN>().SaveFamousObj(true);

        // The level-5 notice is shown once: the flag is set and saved right away.
        if(currentLevel == 5 && GameData.Instance._playerData.staffSalaryChk == false)
        {
            string value = Localization.Get("UI_TITLE_242");

            GameData.Instance._uiMN.NoticePopupOpen(0, value, null, "CloseAllNoticePopup", 0);
            GameData.Instance._playerData.staffSalaryChk = true;
            GameData.Instance.SaveData();
        }

        _famousPopupInfoLabel[0].text = Localization.Get(lastData.fameTitleCode);
        _famousPopupInfoLabel[1].text = lastData.clientCome + Localization.Get("UI_TITLE_23");
        _famousPopupInfoLabel[2].text = string.Format("{0:n0}", lastData.sellPrice);

        _famousPopupInfoLabel[3].text = Localization.Get(currentData.fameTitleCode);
        _famousPopupInfoLabel[4].text = currentData.clientCome + Localization.Get("UI_TITLE_23");
        _famousPopupInfoLabel[5].text = string.Format("{0:n0}", currentData.sellPrice);

        _famousPopupInfoLabel[8].text = Localization.Get(currentData.fameTitleCode);
        _famousPopupInfoLabel[9].text = currentData.clientCome + Localization.Get("UI_TITLE_23");
        _famousPopupInfoLabel[10].text = string.Format("{0:n0}", currentData.sellPrice);

        // Each grade sprite's TweenAlpha is rewound, its alpha set to 0 and the tween disabled, so
        // the sprites start hidden.
        for (int i = 0; i < _gradeChangeObj.Count; i++) {
            TweenAlpha tweenAlpha = _gradeChangeObj[i].GetComponent<TweenAlpha>();
            tweenAlpha.enabled = true;
            tweenAlpha.ResetToBeginning();
            _gradeChangeObj[i].alpha = 0;
            tweenAlpha.enabled = false;
        }

        // Kept hidden until ShowFamouseChange enables it.
        _exitBtn.SetActive(false);

        // Only a lower new level counts as a demotion; equal levels take the promotion branch. The
        // end positions 120 and -130 match the slots set for boxes 1 and 2 below.
        if(lastLevel > currentLevel)
        {
            _famousPopupInfoLabel[6].text = Localization.Get("FAMOUS_DOWN");
            _famousPopupInfoLabel[7].text = Localization.Get("FAMOUSE_DOWN_MENT");
            _gradeChangeBox[0]._endPos = new Vector3(0, 120, 0);
            _showDirection = false;
            GameData.Instance._soundMN.ClickSound(8);
        }
        else
        {
            _famousPopupInfoLabel[6].text = Localization.Get("FAMOUS_UP");
            _famousPopupInfoLabel[7].text = Localization.Get("FAMOUSE_UP_MENT");
            _gradeChangeBox[0]._endPos = new Vector3(0, -130, 0);
            _showDirection = true;
            GameData.Instance._soundMN.ClickSound(9);
        }

        _gradeChangeBox[1].transform.localPosition = new Vector3(0, 120, 0);
        _gradeChangeBox[2].transform.localPosition = new Vector3(0, -130, 0);
        _gradeChangeBox[0].TweenStart(_gradeChangeBox[0].gameObject, true);
        GameData.Instance._uiMN.OpenFamouseLevelChangePopup();
    }

    /// <summary>
    /// Plays the result stage from _showDirection (box 2 and animation 3 on a demotion, box 1 and
    /// animation 2 on a promotion), shows the exit button and starts the auto-close countdown.
    /// </summary>
    public void ShowFamouseChange()
    {
        _godEmotion.InitTexture();
        if (!_showDirection)
        {
            _directionIcon.transform.localRotation = new Quaternion(0, 0, 0, 0);
            _gradeChangeBox[2].TweenStart(_gradeChangeBox[2].gameObject, true);
            _godEmotion.InitAnimation(3);
        }
        else if (_showDirection)
        {
            _directionIcon.transform.localRotation = new Quaternion(0, 0, 180, 0);
            _godEmotion.InitAnimation(2);
            _gradeChangeBox[1].TweenStart(_gradeChangeBox[1].gameObject, true);
        }

        _exitBtn.SetActive(true);

        _gradeChangeBox[3].TweenStart(_gradeChangeBox[3].gameObject, true);
        _gradeChangeBox[4].TweenStart(_gradeChangeBox[4].gameObject, true);

        

        _timerObj.SetActive(true);
        timerStart = true;
        timer = 0;
    }

    public void ResetTimer()
    {
        _timerObj.SetActive(false);
        timer = 0;
        timerStart = false;
    }

    public void FamousTitleGroupUIApply()
    {
        for(int i = 0; i < _famousObjList.Count; i++)
        {
            _famousObjList[i].GetComponent<FamousObjMN>().ApplyUI();
        }
    }

    /// <summary>
    /// Adds 400 experience; the level changes only if that crosses a threshold.
    /// </summary>
    public void IncreaseLevel()
    {
        CalculatePlayerFameous(400);
    }

    public void DecreaseLevel()
    {
        CalculatePlayerFameous(-400);
    }

    #region 명성 메타 데이터

    /// <summary>
    /// Loads the TextAsset named by fileName from Resources and waits for GetFameData to finish
    /// parsing it.
    /// </summary>
    public IEnumerator LoadFameData()
    {
        TextAsset t = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        yield return t;
        yield return StartCoroutine(GetFameData(t.text));
    }

    /// <summary>
    /// Every field is read through ToString and then converted, so a value stored either as a JSON
    /// number or as a string parses.
    /// </summary>
    private IEnumerator GetFameData(string jsonString){
        _jsonList = JsonMapper.ToObject(jsonString);
        
        for(int i = 0; i < _jsonList.Count; i++){
            GameData.Instance._fameData.fameLevel = System.Convert.ToInt32(_jsonList[i]["fameLevel"].ToString());
            GameData.Instance._fameData.fameTitle = (string)_jsonList[i]["fameTitle"];
            GameData.Instance._fameData.fameTitleCode = (string)_jsonList[i]["fameTitleCode"];
            GameData.Instance._fameData.promotionPower = System.Convert.ToInt64(_jsonList[i]["promotionPower"].ToString());
            GameData.Instance._fameData.clientCome = System.Convert.ToInt32(_jsonList[i]["clientCome"].ToString());
            GameData.Instance._fameData.sellPrice = float.Parse(_jsonList[i]["sellPrice"].ToString());
            GameData.Instance._fameData.maxOrder = System.Convert.ToInt32(_jsonList[i]["maxOrder"].ToString());
            GameData.Instance._fameData.maxCreadit = System.Convert.ToInt32(_jsonList[i]["maxCreadit"].ToString());
            GameData.Instance._fameData.reopenHelpGold = System.Convert.ToInt32(_jsonList[i]["reopenHelpGold"].ToString());
            GameData.Instance._fameData.reopenHelpDia = System.Convert.ToInt32(_jsonList[i]["reopenHelpDia"].ToString());
            GameData.Instance._fameData.maxTypeCount = System.Convert.ToInt32(_jsonList[i]["maxTypeCount"].ToString());
            GameData.Instance._fameData.typeOrderRate = float.Parse(_jsonList[i]["typeOrderRate"].ToString());
            GameData.Instance._fameData.fishTypeRange = System.Convert.ToInt32(_jsonList[i]["fishTypeRange"].ToString());
            
            // The shared GameData.Instance._fameData is filled for each row and added under its
            // fameLevel; for a duplicate level the first row is kept.
            if(!GameData.Instance._fameDataDic.ContainsKey(GameData.Instance._fameData.fameLevel)){
                GameData.Instance._fameDataDic.Add(GameData.Instance._fameData.fameLevel, GameData.Instance._fameData);
            }
        }
        yield return null;
    }

    #endregion
}
