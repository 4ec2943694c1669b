/*
 * Runs one staff member working an oven slot. Each frame while the linked oven item reports a
 * joined staff, it advances the side timer and calls GrilledFish on the oven item once the rolled
 * front or back time, scaled by the fever factor, has passed. It also cycles a speech bubble that
 * costs crush when left to hide on its own. CalculateResult rolls success or failure and sets both
 * side times from the kitchen's per-grade tables, while EndGrilled and ShowResult record the fish,
 * raise experience and start a cool-down that clears the timers. Crush, experience and counters
 * live in public fields and are copied into the player's save list by SaveStepData, which skips
 * the copy once type is 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaffObjMN : MonoBehaviour
{
    public int type;

    /// <summary>
    /// Speech bubble cycle driven by Update: showingWait counts to a random limit, mentSelect picks
    /// a line, and showingHideDely hides the bubble after a delay and goes back to showingWait.
    /// </summary>
    public enum MentState
    {
        showingWait,
        mentSelect,
        waitFeedBack,
        showingHideDely
    }

    //capacity

    //for save data
    public float workingExp;
    public int grilledFishCount;
    public int grilledScoreTotal;
    public int currentOrder;
    public float crush;
    public float sense;
    public float fatigue;
    public int currentBranch;
    public int currentStoreTheme;
    public int workingType;
    public bool purchased;

    public int design;

    public int skillType;
    public float skillValue;


    private float _destroyTimer;
    public float _increaseExpValue;
    /// <summary>
    /// Seconds an unjoined slot waits before Update destroys the character object.
    /// </summary>
    private float _destroyTimerLimit = 1f;

   
    public GameObject _staffObjPrefab;
    public GameObject _staffObj;
    public Transform _parent;
    public OvenItmeMN _ovenItemMN;
    public EmptyOvenMN _emptyOvenMN;

    //property
    public int _salary;
    public float _grilledAccuracy;
    public float _ovenGradeAccuracy;
    public float _frontGrilledTimer;
    public float _backGrilledTimer;
    public float _spendGrilledTimer;
    public float staffCrushTimer;
    public float _staffCrushTimerLimit;
    public float dialogShowTimer;
    public float dialogShowTimerLimit;
    public float dialogShowDelayTimer;
    public float dialogShowDelayTimerLimit;
    public float _totalTimer;
    public bool _grilledResult;
    public bool _nowGrilled;
    public bool _endResultShow;
    //Component
    public BoxCollider _collider;
    //UI
    public GameObject _conditionShowGroup;
    public List<GameObject> _conditionShow = new List<GameObject>();
    public List<UITween> _crushIncreaseShow = new List<UITween>();
    public float timer;
    public GameObject _mentDialogObj;
    public int _mentIndex;
    //EFFECTType
    public List<GameObject> _rewardType = new List<GameObject>();
    public List<GameObject> _effectType = new List<GameObject>();

    public MentState _mentState;

    public float expressionTimer;
    public float expressionTimerLimit;

    public bool _animChkForResult;
    public float _timerForAnimRe;
    public float _timerForAnimReLim;
    public float _coolTime;
    public float _coolTimeLimit = 1f; // 조리소스 결과 후 유지시간

    /// <summary>
    /// Index of the next pooled label in _crushIncreaseShow; CrushChange advances it and wraps it
    /// to 0.
    /// </summary>
    private int crushObjectOrder;

    public bool showExpression;
    private void Update()
    {

        // Grilling, the bubble cycle and the result cool-down only run while a staff is joined;
        // otherwise the else branch tears the character down.
        if (_ovenItemMN._isStepJoin)
        {
            _collider.enabled = true;
            switch (_ovenItemMN._ovenState)
            {
                
                case OvenItmeMN.OvenState.fishGrilledFront:
                    timer += Time.deltaTime;
                    _spendGrilledTimer += Time.deltaTime;
                    // The side time is multiplied by the fever factor, so with a 6 s side and a
                    // factor of 0.5 GrilledFish fires after 3 s; timer restarts so the next side
                    // counts from zero.
                    if (timer >= _frontGrilledTimer * GameData.Instance._feverTimer)
                    {
                        
                        _ovenItemMN.GrilledFish();
                        timer = 0f;
                    }
                    break;

                case OvenItmeMN.OvenState.fishGrilledBack:
                    timer += Time.deltaTime;
                    _spendGrilledTimer += Time.deltaTime;
                    if (timer >= _backGrilledTimer * GameData.Instance._feverTimer)
                    {
                        _ovenItemMN.GrilledFish();
                        timer = 0f;
                    }
                    break;

                case OvenItmeMN.OvenState.fishFin:
                    break;
            }

            // Set by ShowResult; after _coolTimeLimit seconds TimerReset clears the grill timers
            // and result flags.
            if (_endResultShow)
            {
                _coolTime += Time.deltaTime;
                if (_coolTime > _coolTimeLimit)
                {
                    TimerReset();
                }

            }

            switch (_mentState)
            {
                case MentState.showingWait:
                    dialogShowTimer += Time.deltaTime;
                    if (dialogShowTimer > dialogShowTimerLimit)
                    {
                        ShowMentDialog();
                        dialogShowTimer = 0f;
                        _mentState = MentState.mentSelect;
                    }
                    break;

                case MentState.mentSelect:
                    // Int Random.Range excludes its max, so this yields 1..Count, e.g. 1..4 for
                    // four lines, matching the keys ChkAnswer reads. The index is picked on the
                    // frame after the bubble opens.
                    _mentIndex = UnityEngine.Random.Range(1, GameData.Instance._staffMentDataDic.Count + 1);
                    _mentState = MentState.showingHideDely;
                    break;

                case MentState.waitFeedBack:
                    break;

                // An unanswered bubble closes after the delay and costs 1 crush, which also shows
                // a toast because limitChk is false.
                case MentState.showingHideDely:
                    dialogShowDelayTimer += Time.deltaTime;
                    if (dialogShowDelayTimer > dialogShowDelayTimerLimit)
                    {
                        SwitchMentDialog(false);
                        CrushChange(-1, false);
                        _mentState = MentState.showingWait;
                        dialogShowDelayTimer = 0f;
                    }
                    break;
            }
        }
        else
        {
            // The timer only runs while no staff is joined. The character object is destroyed
            // after _destroyTimerLimit seconds, and the timer restarts each time.
            _destroyTimer += Time.deltaTime;
            if (_destroyTimer > _destroyTimerLimit)
            {
                _destroyTimer = 0f;
                Destroy(_staffObj);
                _collider.enabled = false;
            }
        }

        // After a result, waits _timerForAnimReLim seconds and then returns the character to
        // animation state 1.
        if (_animChkForResult)
        {
            if (_timerForAnimRe > _timerForAnimReLim)
            {
                _timerForAnimRe = 0f;
                _animChkForResult = false;
                SetAnimation(1);
            }
            else
            {
                _timerForAnimRe += Time.deltaTime;
            }
        }
    }

    public void EndGrilled()
    {
            // Points from both sides are summed into the running score; ShowResult updates the
            // save entry in memory and SaveStepData then writes it out.
            grilledFishCount++;
            grilledScoreTotal += _ovenItemMN._frontGrilledPoint + _ovenItemMN._backGrilledPoint;
            ShowResult();
            SaveStepData();
    }

    /// <summary>
    /// A correct answer gives +5 crush. A wrong answer changes nothing here; either way the answer
    /// then hides the bubble and gives +1 (StaffMN.ResetStaffObjMNMentTimer).
    /// </summary>
    public void ChkAnswer(int answer)
    {
        // _mentIndex must be a key of _staffMentDataDic; it is set in the mentSelect state.
        if (GameData.Instance._staffMentDataDic[_mentIndex].answer == answer)
        {
            CrushChange(5, false);
        }
    }

    void ShowMentDialog()
    {
        // Only opens the bubble; the line shown is chosen later by the mentSelect state.
        int randomValue = UnityEngine.Random.Range(1, GameData.Instance._staffMentDataDic.Count + 1);
        SwitchMentDialog(true);

    }

    public void ClickStaffMentDialog()
    {
        // Stores this object and its line index on GameData so the ment UI and whatever reads
        // these fields work on this staff.
        GameData.Instance._staffObjMN = this;
        GameData.Instance._currentMentIndex = _mentIndex;
        GameData.Instance._uiMN.ShowStaffMent(_mentIndex, true);
    }

    /// <summary>
    /// direction true plays the bubble in (scale and alpha 0 to 1) and false plays it out. Every
    /// call also rolls a new wait of 60 to 120 seconds before the next bubble.
    /// </summary>
    public void SwitchMentDialog(bool direction)
    {
        // The object is activated even when hiding, so the out tween can play; hiding does not
        // deactivate it here.
        TweenScale dialogTween = _mentDialogObj.GetComponent<TweenScale>();
        _mentDialogObj.SetActive(true);
        if (direction)
        {

            dialogTween.from = new Vector3(0f, 0f, 0f);
            dialogTween.to = new Vector3(1f, 1f, 1f);

        }
        else
        {
            dialogTween.from = new Vector3(1f, 1f, 1f);
            dialogTween.to = new Vector3(0f, 0f, 0f);
        }

        // ResetToBeginning before PlayForward restarts the tween from its new from value
        // regardless of where a previous tween stopped.
        dialogTween.ResetToBeginning();
        dialogTween.PlayForward();
        dialogTween.enabled = true;
        TweenAlpha alphaTween = _mentDialogObj.GetComponent<TweenAlpha>();
        if (direction)
        {
            alphaTween.from = 0f;
            alphaTween.to = 1f;
        }

        else
        {
            alphaTween.from = 1f;
            alphaTween.to = 0f;
        }
        alphaTween.ResetToBeginning();
        alphaTween.PlayForward();
        alphaTween.enabled = true;

        dialogShowTimerLimit = UnityEngine.Random.Range(60f, 120f);
    }

    public void CrushChange(int changeValue, bool limitChk = true)
    {
        // The current pooled label is tweened on every call, even when crush is not changed below.
        _crushIncreaseShow[crushObjectOrder].TweenStart(_crushIncreaseShow[crushObjectOrder].gameObject, true);
        // With limitChk, crush only grows while below 90, e.g. 88 + 5 = 93; a call at 90 or above
        // changes nothing and shows no toast.
        if (limitChk)
        {
            if (crush < 90f)
            {
                crush += changeValue;
                _crushIncreaseShow[crushObjectOrder].transform.localScale = new Vector3(1f, 1f, 1f);
                _crushIncreaseShow[crushObjectOrder].GetComponent<UILabel>().text = changeValue.ToString();
                _crushIncreaseShow[crushObjectOrder].transform.parent = _parent;
            }

        }
        else
        {
            // Without limitChk the change applies whenever crush is at most 100, and a toast names
            // the staff; a change of 0 or less uses the down message.
            if (crush <= 100f)
            {
                crush += changeValue;
                _crushIncreaseShow[crushObjectOrder].transform.localScale = new Vector3(1f, 1f, 1f);
                _crushIncreaseShow[crushObjectOrder].GetComponent<UILabel>().text = changeValue.ToString();
                _crushIncreaseShow[crushObjectOrder].transform.parent = _parent;

                GameData.StaffLoadData loadData = GameData.Instance._staffLoadDataDic[type];
                string message = string.Empty;
                if (changeValue > 0)
                {
                    message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_CRUSH_UP"), Localization.Get(loadData.nameCode), changeValue.ToString());
                }
                else
                {
                    message = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_CRUSH_DOWN"), Localization.Get(loadData.nameCode), changeValue.ToString());
                }
                GameData.Instance._uiMN.ToastPopup(message);
            }
        }
        
        // Clamps to 0..100, so crush 0 with -1 ends at 0 and 98 with +5 ends at 100.
        if (crush < 0f)
        {
            crush = 0f;
        }
        if (crush > 100f)
        {
            crush = 100f;
        }
        // Rotates through the label pool, e.g. with three labels the order is 0, 1, 2, 0.
        crushObjectOrder++;
        if (crushObjectOrder == _crushIncreaseShow.Count)
        {
            crushObjectOrder = 0;
        }
        // Updates the save entry in memory only; nothing is written to storage here.
        SaveStepData(false);
    }


    public void TimerReset() {
        _spendGrilledTimer = 0f;
        timer = 0f;
        _coolTime = 0f;
        _nowGrilled = false;
        _endResultShow = false;
        showExpression = false;
    }
    public void ShowResult()
    {
        _endResultShow = true;
        _animChkForResult = true;
        // Experience grows only while at most 100 and the saved fatigue, not the local fatigue
        // field, is at most 50; e.g. 98 + 5 = 103 is capped to 100.
        if (workingExp <= 100f)
        {
            if (GameData.Instance._playerData._staffDataList[type].fatigue <=
                50f)
            {
                workingExp += _increaseExpValue;
            }
        }
        if (workingExp > 100f)
        {
            workingExp = 100f;
        }
        SaveStepData(false);
        _coolTime = 0f;
        expressionTimer = 0f;
        showExpression = true;
        
    }

    public void CalculateResult()
    {
        if (_ovenItemMN._isStepJoin)
        {
            _nowGrilled = true;
            _spendGrilledTimer = 0f;
            float rValue = UnityEngine.Random.Range(0f, 100f);
            // Weighted stats reduced by fatigue; e.g. exp 50, crush 40, sense 60, fatigue 20 gives
            // (15 + 8 + 30) × 0.9 = 47.7. GrilledFailResult reads this value, so it must be set
            // before the roll.
            _grilledAccuracy = (workingExp * 0.3f + crush * 0.2f + sense * 0.5f) * (1f - fatigue * 0.005f);
            float rateValue = UnityEngine.Random.Range(0f, 1f);


            // Success when a roll in 0..1 is at least CurrentRate(type), so a higher rate means
            // more failures.
            if (rateValue >= GameData.Instance._staffMN.CurrentRate(type))
            {
                GrilledSuccesResult();
                _grilledResult = true;
            }
            else
            {
                GrilledFailResult();
                _grilledResult = false;
            }


            _endResultShow = false;
            _coolTime = 0f;

            // Sum of both rolled side times, set after the success or fail branch has chosen them.
            _totalTimer = _frontGrilledTimer + _backGrilledTimer;
            EffectInit();
        }
    }

    public void GrilledSuccesResult()
    {
        // Reads the saved stats rather than this object's fields, so SaveStepData must have run
        // for them to be current.
        GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[type];
        float staffTotalStatus = GameData.Instance._staffMN.CalculateTotalStatus(saveData.sense, saveData.exp, saveData.crush, saveData.fatigue);
        if (saveData.fatigue <= 50f)
        {
            // At fatigue 50 or less the multiplier shrinks with total status, e.g. total 100 and
            // fatigue 25 give 1 − 0.4 × 0.9 = 0.64.
            staffTotalStatus = 1f - 0.004f * staffTotalStatus * (1f - 0.004f * saveData.fatigue);
        }
        else
        {
            // Above fatigue 50 the multiplier grows instead, e.g. fatigue 75 gives 1 + 25 × 0.02 =
            // 1.5.
            staffTotalStatus = 1f + (saveData.fatigue - 50f) * 0.02f;
        }
        if (GameData.Instance._isNowTutorial)
            staffTotalStatus = 1f;
        // Oven types start at 1, so type 1 reads index 0 of the kitchen timer arrays.
        int ovenGradeType = _emptyOvenMN._typeOven - 1;
        float rareTimer = GameData.Instance._kitchenMN._rareTimer[ovenGradeType] * staffTotalStatus;
        float mediumTimer = GameData.Instance._kitchenMN._mediumTimer[ovenGradeType];
        if (!GameData.Instance._isNowTutorial)
        {
            // Only the rare time is scaled by the multiplier; both sides land between rare + 0.8
            // and rare + medium − 1.
            _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.8f, rareTimer + mediumTimer - 1f);
            _backGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.8f, rareTimer + mediumTimer - 1f);
        }
        else
        {
            // During the tutorial both sides use the oven item's rare limit with no randomness.
            _frontGrilledTimer = _ovenItemMN._rareTimerLimit;
            _backGrilledTimer = _ovenItemMN._rareTimerLimit;
        }
    }

    public void GrilledFailResult()
    {
        int ovenGradeType = _emptyOvenMN._typeOven - 1;
        //skill
        int skillValue = 0;
        // skillValue is 0 here, so the chance is (100 − accuracy) × 0.2, e.g. accuracy 47.7 gives
        // 10.46.
        float correctRateValue = (100f - _grilledAccuracy) * (0.2f * (1f - 0.01f * skillValue));

        float rareTimer = GameData.Instance._kitchenMN._rareTimer[ovenGradeType];
        float mediumTimer = GameData.Instance._kitchenMN._mediumTimer[ovenGradeType];
        float welldoneTimer = GameData.Instance._kitchenMN._welldoneTimer[ovenGradeType];
        float overcookRoll = UnityEngine.Random.Range(0f, 100f);
        // Within that chance both sides fall in the band from rare + medium to rare + medium +
        // welldone; the rare time here is not scaled by staff status.
        if (overcookRoll <= correctRateValue)
        {
            _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);
            _backGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);

        }
        else
        {
            // Int range 0..6 picks one of seven mixes of the under band (half rare to rare), the
            // medium band and the welldone band; none gives medium on both sides.
            int mixRoll = UnityEngine.Random.Range(0, 7);
            switch (mixRoll)
            {
                case 0:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    break;
                case 1:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.01f, rareTimer + mediumTimer);
                    break;

                case 2:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);
                    break;

                case 3:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.01f, rareTimer + mediumTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    break;

                case 4:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.01f, rareTimer + mediumTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);
                    break;
                case 5:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer * 0.5f, rareTimer);
                    break;
                case 6:
                    _frontGrilledTimer = UnityEngine.Random.Range(rareTimer + mediumTimer, rareTimer + mediumTimer + welldoneTimer);
                    _backGrilledTimer = UnityEngine.Random.Range(rareTimer + 0.01f, rareTimer + mediumTimer);
                    break;
            }
        }
    }

    /// <summary>
    /// resetChk false keeps _spendGrilledTimer, which is the non-autoFire removal path. crush,
    /// sense and fatigue are not cleared here.
    /// </summary>
    public void ResetStepObj(bool resetChk = true)
    {
        // Clearing type first means any later SaveStepData call on this object does nothing until
        // a staff is assigned again.
        type = 0;
        workingExp = 0f;
        _salary = 0;
        grilledFishCount = 0;
        grilledScoreTotal = 0;
        if (resetChk)
            _spendGrilledTimer = 0f;
        _collider.enabled = false;
        _nowGrilled = false;
        workingType = 0;
        purchased = false;
        skillType = 0;
        skillValue = 0f;

        //직원 UI
        GameData.Instance._uiMN.ListOrder(_conditionShow, 100, true);
        _conditionShowGroup.SetActive(false);
    }

    public void SaveStepData(bool save = true)
    {
        // Type 0 means no staff, so nothing is copied and the save list is left untouched.
        if (type != 0)
        {
            GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[type];
            GameData.StaffLoadData loadData = GameData.Instance._staffLoadDataDic[type];

            // Fatigue is not copied; it is only read from the save list elsewhere in this class.
            saveData.currentOrder = currentOrder;
            saveData.index = type;
            saveData.griiledScoreTotal = grilledScoreTotal;
            saveData.exp = workingExp;
            saveData.grilledFishCount = grilledFishCount;
            saveData.crush = crush;
            saveData.sense = sense;
            
            saveData.workingType = workingType;
            saveData.purchased = purchased;
            saveData.currentCrushChkTimer = staffCrushTimer;
            design = loadData.design;
            // Writes the edited entry back so the list holds the new values.
            GameData.Instance._playerData._staffDataList[type] = saveData;
            // save false only updates the in-memory list; true also calls GameData.SaveData.
            if(save)
                GameData.Instance.SaveData();
        }
    }

    public void RemoveToOven(bool autoFire = true)
    {
        workingType = 0;
        currentOrder = -1;
        if (autoFire)
        {
            // The global count of fish being grilled drops only if this staff was mid-grill.
            if(_nowGrilled)
                GameData.Instance._nowGrilledCount--;
            _ovenItemMN.ResetOvenItem(true);
        }
        else
        {
            // Without autoFire the oven keeps its item, and only its timers and staff state are
            // reset.
            _ovenItemMN.OvenTimerInit();
            _ovenItemMN.InitTimerAndStaffState();
        }

        // Must run before ResetStepObj, which sets type to 0 and would make this save do nothing;
        // this records workingType 0 and currentOrder -1.
        SaveStepData(false);
        ResetStepObj(autoFire);
        SwitchMentDialog(false);
        _mentDialogObj.SetActive(false);
        _mentState = MentState.showingWait;
        dialogShowDelayTimer = 0f;
        GameData.Instance._uiMN.ListOrder(_effectType, 100, true);
        // Unity's == null reports the destroyed object as null once destruction completes, so
        // SetAnimation can spawn a new one later.
        Destroy(_staffObj);
    }

    /// <summary>
    /// Unlike RemoveToOven, this always fully resets the oven item, does not save the staff entry
    /// and does not touch the global grilled count.
    /// </summary>
    public void RemoveToOvenTotu()
    {
        workingType = 0;
        currentOrder = -1;
        _ovenItemMN.ResetOvenItem(true);
        SwitchMentDialog(false);
        _mentDialogObj.SetActive(false);
        ResetStepObj();
        _mentState = MentState.showingWait;
        dialogShowDelayTimer = 0f;
        GameData.Instance._uiMN.ListOrder(_effectType, 100, true);
        Destroy(_staffObj);
        // Nulling the field right away lets SetAnimation spawn a fresh character even within the
        // same frame.
        _staffObj = null;
    }

    public void InitStepObj()
    {
        // A positive type joins the staff; the first bubble waits 60 to 120 seconds.
        if (type > 0)
        {
            dialogShowTimerLimit = UnityEngine.Random.Range(60f, 120f);
            _ovenItemMN._isStepJoin = true;
            _nowGrilled = false;
            // Runs before SetAnimation because it copies design from the load data, which picks
            // the character texture.
            SaveStepData();
            SetAnimation(1);
            _conditionShowGroup.SetActive(true);
            GameData.Instance._staffMN.TiredState(type, _conditionShow, false);

            EffectInit();
        }
        else
        {
            // Unjoining restarts the destroy timer, so Update removes the character after
            // _destroyTimerLimit seconds.
            _ovenItemMN._isStepJoin = false;
            _destroyTimer = 0f;
            _conditionShowGroup.SetActive(false);
        }
    }

    public void EffectInit() {
        // Every call first applies the same 100 order to the effect list and then picks at most
        // one effect below.
        GameData.Instance._uiMN.ListOrder(_effectType, 100, true);
        if (!GameData.Instance._gm._feverStartChk)
        {
            if (_ovenItemMN._isStepJoin) {
                // Grade 5 selects effect 0 and grade 6 effect 1; other grades get none. The grade
                // is only looked up for a joined staff.
                switch (GameData.Instance._staffLoadDataDic[type].grade)
                {

                    case 5:
                        GameData.Instance._uiMN.ListOrder(_effectType, 0, true);
                        break;

                    case 6:
                        GameData.Instance._uiMN.ListOrder(_effectType, 1, true);
                        break;
                }
            }

        }
        else
        {
            // During fever, effect 2 is selected whether or not a staff is joined.
            GameData.Instance._uiMN.ListOrder(_effectType, 2, true);
        }
    }


    public void SetAnimation(int state)
    {
        // The character object is created lazily, and only for a joined staff, as a child of this
        // transform.
        if (_staffObj == null)
        {
            if (_ovenItemMN._isStepJoin)
            {
                _staffObj = Instantiate(_staffObjPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity, transform);
                _staffObj.GetComponent<SpriteAnim>()._texture = GameData.Instance._staffMN._characterTexture[design];
                _staffObj.GetComponent<SpriteAnim>().InitTexture();
            }
        }

        if (_staffObj != null)
        {
            _staffObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            _staffObj.transform.localScale = new Vector3(1f, 1f, 1f);
            // Position and scale are reset on every call before the animation state is applied.
            _staffObj.GetComponent<SpriteAnim>().InitAnimation(state);
        }
    }

    /// <summary>
    /// Opens the staff popup with this staff's entry selected and updates the back-key handling.
    /// </summary>
    public void OpenStaffPopup(){
        
        GameData.Instance._uiMN.OpenStaffPopup_Route0();
        GameData.Instance._staffMN.SelectStaffListObjFromIndex(type);
        GameData.Instance._backKeyMN.StaffManager();
    }
}
