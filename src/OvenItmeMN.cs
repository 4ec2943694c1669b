/*
 * Runs one grill or air-cleaner slot as a timed state machine. Update advances the state only once
 * per totalOvenItemTimerLimit, and OvenClick routes taps: in normal it opens the recipe popup,
 * while a side grills it scores that side through GrilledFish, and for an air cleaner it removes
 * some micro dust. From fishOn a fish goes through the front side, the flip and the back side to
 * fishFin. GrilledFin then charges micro dust from the summed side scores, and ClearRecipeObj
 * builds the finished fish and hands it to a waiting customer or parks it at the kitchen's ready
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class OvenItmeMN : MonoBehaviour
{
    public EmptyOvenMN _emptyOvenMN;

    /// <summary>
    /// Grill states run from fishOn through fishGrilledFront, fishRotate and fishGrilledBack to
    /// fishFin, after which GrilledFin returns the oven to normal. SettingOven sets airClear for
    /// item types of 100 and up, and it is the steady state of an air cleaner.
    /// </summary>
    public enum OvenState
    {
        normal,
        fishSelect,
        fishOn,
        fishReady,
        fishGrilledFront,
        fishRotate,
        fishGrilledBack,
        fishGrilledFinReady,
        fishFin,
        airClear,
    }

    public List<GameObject> _ovenIcon = new List<GameObject>();
    public GameObject _showGrilledMiddleResult;

    /// <summary>
    /// Undercooked window per side before fever scaling. The best window follows it for
    /// _mediumTimerLimit, and _wellDoneTimerLimit only lengthens the time until a side is scored -2
    /// automatically.
    /// </summary>
    public float _rareTimerLimit;
    public float _mediumTimerLimit;
    public float _wellDoneTimerLimit;
    /// <summary>
    /// For an air cleaner this is the base amount removed per cleaning cycle; for a grill,
    /// MicroDustOccur overwrites it with the table entry for the latest result.
    /// </summary>
    public float _microDustOccur;
    public float _tasteGrade;
    /// <summary>
    /// This table and _grilledStateTaste are indexed by grill result: 0 both sides best, 1 one side
    /// under, 2 one side -2 with the other best, 3 both under, 4 one -2 and one -1, 5 both -2. Each
    /// needs six entries.
    /// </summary>
    public List<float> _grilledStateMicroDust = new List<float>();
    public List<float> _grilledStatePurchaseCost = new List<float>();
    public List<float> _grilledStateTaste = new List<float>();
    public GameObject _nowGrilledFish;

    public GameObject _ovenInfoPopupBtn;

    GameObject _rotateAnim;
    public float _timerLimit;
    /// <summary>
    /// Values from 0 to 99 are grills that index the kitchen timer tables; 100 and above make the
    /// slot an air cleaner.
    /// </summary>
    public int itemType = 0;

    /// <summary>
    /// True while a staff member is assigned. The staff's stats then scale the rare window, and
    /// taps also reset the staff timer.
    /// </summary>
    public bool _isStepJoin;

    public SphereCollider _ovenCollider;
    public StaffObjMN _staffObjMN;

    /// <summary>
    /// Accumulates tick time in airClear; once it passes _cleanerTimerLimit, one automatic cleaning
    /// cycle runs and the count restarts at 0.
    /// </summary>
    public float _cleanerTimer;
    public float _cleanerTimerLimit;
    public UILabel _cleanerShowObj;

    public GameObject _dragPanObj;
    public SpriteAnim _panAnim;
    public Transform _fishParent;

    public OvenState _ovenState;

    /// <summary>
    /// Time spent on the current side or in the flip. It grows by totalOvenItemTimerLimit per tick
    /// rather than by exact frame time, and GrilledFish and each state change reset it.
    /// </summary>
    public float _tempTimer;
    /// <summary>
    /// Side scores: 0 best, -1 undercooked, -2 overcooked or left until timeout. Their sum, from 0
    /// to -4, picks the micro dust and taste entries.
    /// </summary>
    public int _frontGrilledPoint;
    public int _backGrilledPoint;

    /// <summary>
    /// Update only acts once this passes totalOvenItemTimerLimit, so every state step runs on that
    /// fixed tick.
    /// </summary>
    public float totalOvenItemTimer;
    public float totalOvenItemTimerLimit;

    /// <summary>
    /// Publishes this oven's button index and manager into GameData so the popups act on it. Grill
    /// types below 100 show the staff-placement icon only when no staff is assigned, then open the
    /// recipe popup. In both cases the UI is told whether the oven is out of its normal state.
    /// </summary>
    public void OpenOvenPopup()
    {
        GameData.Instance._currentSelectOven = _emptyOvenMN._btnOrder;
        GameData.Instance._emptyOvenMN = _emptyOvenMN;
        if (itemType < 100)
        {
            GameData.Instance._uiMN._staffPosIcon.SetActive(!_isStepJoin);
            GameData.Instance._backKeyMN.OvenStaffManager();
            GameData.Instance._uiMN.OvenParameterApply();
            GameData.Instance._uiMN.OpenRecipePopup();
        }

        if (_ovenState == OvenState.normal)
        {
            GameData.Instance._uiMN.ChkNowGrilledState(false);
        }
        else
        {
            GameData.Instance._uiMN.ChkNowGrilledState(true);
        }
    }

    public bool _selfGrilled = false;


    /// <summary>
    /// Taps do nothing unless the oven's _typeOven is above 0. For a grill, a tap scores the
    /// current side; with staff assigned it also restarts the staff timer and calls CrushChange(-1,
    /// true). Taps in fishOn or fishRotate are ignored.
    /// </summary>
    public void OvenClick()
    {
        GameData.Instance._soundMN.ClickSound();

        if (_emptyOvenMN._typeOven > 0)
        {
            switch (_ovenState)
            {
                case OvenState.normal:
                    OpenOvenPopup();
                    break;

                case OvenState.fishGrilledFront:
                    GrilledFish();

                    if (_isStepJoin)
                    {
                        _staffObjMN.timer = 0;
                        _staffObjMN.CrushChange(-1, true);
                    }

                    break;

                case OvenState.fishGrilledBack:
                    GrilledFish();

                    if (_isStepJoin)
                    {
                        _staffObjMN.timer = 0;
                        _staffObjMN.CrushChange(-1, true);
                    }
                    break;

                case OvenState.airClear:
                    // A manual tap removes a fifth of one automatic cycle. With _microDustOccur 10
                    // and AirCleanerUp 2, a tap removes 1.6 while a cycle in Update removes 8.
                    DecreaseMicrodust((_microDustOccur - GameData.Instance._researchCenterMN.AirCleanerUp()) * 0.2f);
                    GameData.Instance._firebaseMN.LogEvent("dustTouch", "");
                    break;
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Loads the three side windows for grill types 0..99 and leaves them unchanged for any other
    /// type. The tutorial uses the tutorial rare table. A staffed oven scales only the rare window
    /// by a fatigue-based factor, while medium and well-done always come from the base tables.
    /// </summary>
    public void OvenTimerInit()
    {
        if (itemType < 100 && itemType >= 0)
        {
            if (GameData.Instance._isNowTutorial == false)
            {
                if (_isStepJoin == false)
                {
                    _rareTimerLimit = GameData.Instance._kitchenMN._rareTimer[itemType];
                    _mediumTimerLimit = GameData.Instance._kitchenMN._mediumTimer[itemType];
                    _wellDoneTimerLimit = GameData.Instance._kitchenMN._welldoneTimer[itemType];
                }
                else
                {
                    GameData.StaffSaveData _staffData = GameData.Instance._playerData._staffDataList[_staffObjMN.type];

                    float _staffRecipeResult = GameData.Instance._staffMN.CalculateTotalStatus(_staffData.sense, _staffData.exp, _staffData.crush, _staffData.fatigue);

                    // Rested staff shorten the rare window in proportion to their total status,
                    // less so as fatigue rises. A total of 50 and fatigue 25 give 1 - 0.004*50*0.9
                    // = 0.82, so a rare time of 10 becomes 8.2.
                    if (_staffData.fatigue <= 50)
                    {
                        _staffRecipeResult = 1 - 0.004f * _staffRecipeResult * (1 - 0.004f * _staffData.fatigue);
                    }
                    else
                    {
                        // Above 50 fatigue the stats are ignored and the window grows by 2% per
                        // point: fatigue 75 gives 1.5, so 10 becomes 15.
                        _staffRecipeResult = 1 + (_staffData.fatigue - 50) * 0.02f;
                    }

                    _rareTimerLimit = (GameData.Instance._kitchenMN._rareTimer[itemType]) * _staffRecipeResult;
                    _mediumTimerLimit = GameData.Instance._kitchenMN._mediumTimer[itemType];
                    _wellDoneTimerLimit = GameData.Instance._kitchenMN._welldoneTimer[itemType];
                }
            }
            else
            {
                _rareTimerLimit = GameData.Instance._kitchenMN._tempRareTimer[itemType];
                _mediumTimerLimit = GameData.Instance._kitchenMN._mediumTimer[itemType];
                _wellDoneTimerLimit = GameData.Instance._kitchenMN._welldoneTimer[itemType];
            }
        }
    }

    GameObject _collectEffect;
    GameObject _resultEffect;

    void Start()
    {
    }

    Fish _cachingFish;

    /// <summary>
    /// Runs the state step only when totalOvenItemTimer exceeds totalOvenItemTimerLimit, then
    /// restarts the accumulator. The per-state timers below therefore grow by the tick length, not
    /// by deltaTime.
    /// </summary>
    void Update()
    {
        totalOvenItemTimer += Time.deltaTime;
        if (totalOvenItemTimer > totalOvenItemTimerLimit)
        {
            switch (_ovenState)
            {
                case OvenState.normal:
                    _dragPanObj.SetActive(false);
                    break;

                case OvenState.fishOn:
                    _dragPanObj.SetActive(true);
                    // Timers are loaded at the start of each fish, before SwitchAlpha receives the
                    // three window lengths. RePosFish hides the fish, and the fishGrilledFront
                    // step shows it again on the next tick.
                    OvenTimerInit();
                    _cachingFish = _nowGrilledFish.GetComponent<Fish>();
                    RePosFish(_nowGrilledFish, _cachingFish._type, false);
                    _cachingFish.SwitchAlpha((_rareTimerLimit * GameData.Instance._feverTimer),
                                                            _mediumTimerLimit,
                                                            _wellDoneTimerLimit);

                    _tempTimer = 0;
                    _ovenState = OvenState.fishGrilledFront;
                    GameData.Instance._firebaseMN.LogEvent("cookingStart", "");
                    break;

                case OvenState.fishGrilledFront:
                    if (_nowGrilledFish.activeInHierarchy == false)
                    {
                        _nowGrilledFish.SetActive(true);
                    }

                    _tempTimer += totalOvenItemTimerLimit;

                    // Timeout: the side was never tapped within all three windows, so it is scored
                    // -2 and flipped. With rare 3, fever 1, medium 2 and well-done 2, this happens
                    // once _tempTimer passes 7.
                    if (_tempTimer > (_rareTimerLimit * GameData.Instance._feverTimer) + _mediumTimerLimit + _wellDoneTimerLimit)
                    {
                        _tempTimer = 0;
                        _frontGrilledPoint = -2;
                        _cachingFish.SwitchAlpha((_rareTimerLimit * GameData.Instance._feverTimer),
                                                            _mediumTimerLimit,
                                                            _wellDoneTimerLimit);

                        ShowRotateGrilledFish();
                    }
                    break;

                case OvenState.fishRotate:
                    _tempTimer += totalOvenItemTimerLimit;
                    // The flip holds for 0.37 of tick time. Both paths into fishRotate leave
                    // _tempTimer at 0, so this count starts fresh.
                    if (_tempTimer > 0.37f)
                    {
                        _nowGrilledFish.SetActive(true);
                        _tempTimer = 0;
                        _ovenState = OvenState.fishGrilledBack;
                        _panAnim.InitAnimation(1);

                        _cachingFish.SwitchAlpha((_rareTimerLimit * GameData.Instance._feverTimer),
                                                            _mediumTimerLimit,
                                                            _wellDoneTimerLimit);

                        // Every progress icon goes back to full size with animation 2, undoing the
                        // single-icon highlight from the front-side result.
                        for (int i = 0; i < _cachingFish._grilledProgressIcon.Count; i++)
                        {
                            _cachingFish._grilledProgressIcon[i].transform.localScale = new Vector3(1, 1, 1);
                            _cachingFish._spriteAnim[i].InitAnimation(2);
                        }
                    }
                    break;

                case OvenState.fishGrilledBack:
                    _tempTimer += totalOvenItemTimerLimit;
                    // Same timeout as the front side. The result goes straight to fishFin, so
                    // GrilledFin runs on the next tick.
                    if (_tempTimer > (_wellDoneTimerLimit + ((_rareTimerLimit * GameData.Instance._feverTimer) + _mediumTimerLimit)))
                    {
                        _tempTimer = 0;
                        _backGrilledPoint = -2;
                        ShowGrilledResult(_backGrilledPoint);
                        _ovenState = OvenState.fishFin;
                    }
                    break;

                case OvenState.fishGrilledFinReady:
                    _tempTimer += totalOvenItemTimerLimit;
                    if (_tempTimer > 0.4f)
                    {
                        _tempTimer = 0;
                        _ovenState = OvenState.fishFin;
                    }
                    break;

                // GrilledFin moves the state to normal, so this runs once per fish.
                case OvenState.fishFin:
                    _dragPanObj.SetActive(false);
                    GrilledFin();
                    break;

                case OvenState.airClear:
                    // Cleaning pauses while the player's micro dust is 0 or less, and
                    // _cleanerTimer keeps its value until dust returns.
                    if (GameData.Instance._playerData.microDust > 0)
                    {
                        _cleanerTimer += totalOvenItemTimerLimit;

                        if (_cleanerTimer > _cleanerTimerLimit)
                        {
                            DecreaseMicrodust((_microDustOccur - GameData.Instance._researchCenterMN.AirCleanerUp()));
                            _cleanerTimer = 0;
                        }
                    }

                    break;
            }
            totalOvenItemTimer = 0;
        }
    }

    /// <summary>
    /// Takes a fish object from the kitchen pool, seats it at the origin of _fishParent and resets
    /// it to the given type. It does not change _ovenState.
    /// </summary>
    public void SettingFish(int type)
    {
        _nowGrilledFish = GameData.Instance._kitchenMN.FishPool();
        _nowGrilledFish.transform.parent = _fishParent;
        _nowGrilledFish.transform.localPosition = new Vector3(0, 0, 0);

        Fish _fish = _nowGrilledFish.GetComponent<Fish>();
        _fish.ResetFish(type);

        _nowGrilledFish.SetActive(true);
        _dragPanObj.SetActive(true);
    }

    /// <summary>
    /// Shows the amount, with one decimal, on one of four popup labels picked at random;
    /// Random.Range with int bounds excludes 4. It then passes the value to the tax manager with
    /// codes 2 and 0, the same codes MicroDustOccur uses for its grill amount.
    /// </summary>
    public void DecreaseMicrodust(float discountValue)
    {
        int rand = Random.Range(0, 4);
        GameData.Instance._uiMN.ShowValueChangeTweenPosAndAlpha(GameData.Instance._gm._microDustDecreaseShowObj[rand].gameObject, false, GameData.Instance._uiMN._labelList[6].transform);
        GameData.Instance._gm._microDustDecreaseShowObj[rand].text = discountValue.ToString("N1");
        GameData.Instance._taxMN.ApplyTaxData(2, 0, discountValue);
    }

    /// <summary>
    /// With finish true the fish is parked under the kitchen's ready position, otherwise under this
    /// oven. Either way it is hidden, and once a fish is cached, _nowGrilledFish is hidden as well.
    /// </summary>
    public void RePosFish(GameObject fish, int order, bool finish = true)
    {
        fish.transform.parent = finish ? GameData.Instance._kitchenMN._fishReadyPos : _fishParent;

        fish.transform.localPosition = new Vector3(0, 0, 0);
        fish.SetActive(false);
        if (_cachingFish != null)
        {
            _nowGrilledFish.SetActive(false);
        }
    }

    /// <summary>
    /// MicroDustOccur must run first because it reads the side scores that ClearRecipeObj or the
    /// else branch reset to 0. A fish is finished for a customer only while fish are still needed
    /// or challenge mode is on; otherwise it is parked with a failure toast. Either way the active
    /// grill count drops by one, clamped at 0, and the oven returns to normal with the pan hidden.
    /// </summary>
    public void GrilledFin()
    {
        MicroDustOccur();
        if (GameData.Instance._totalNeedFishCount > 0 || GameData.Instance._orderMN._nowChallengeMode)
        {
            // Total result from 0 to -4, read by ClearRecipeObj to choose the taste entry.
            _cachingFish._grilledState = _frontGrilledPoint + _backGrilledPoint;
            _staffObjMN._animChkForResult = true;
            ClearRecipeObj();
        }
        else
        {
            string _toastText = Localization.Get("GRILLED_FAIL_0");
            GameData.Instance._uiMN.ToastPopup(_toastText);
            GameData.Instance._uiMN.ListOrder(_emptyOvenMN._fireList, 100, true);
            RePosFish(_nowGrilledFish, _cachingFish._type, true);
            _frontGrilledPoint = 0;
            _backGrilledPoint = 0;
        }

        GameData.Instance._firebaseMN.LogEvent("cookingEnd", "");

		GameData.Instance._nowGrilledCount--;
		if (GameData.Instance._nowGrilledCount < 0)
		{
			GameData.Instance._nowGrilledCount = 0;
		}

        _ovenCollider.enabled = true;

        if (_isStepJoin)
        {
            _staffObjMN.EndGrilled();
        }

        _ovenState = OvenState.normal;
        _panAnim.gameObject.SetActive(false);

        _dragPanObj.SetActive(false);
    }

    /// <summary>
    /// Maps the summed side scores to a table index (see _grilledStateMicroDust). It counts a
    /// success at 0 and a failure at -4, and plays staff animation 2 only for a perfect fish.
    /// </summary>
    public void MicroDustOccur()
    {
        int type = _cachingFish._type;
        switch (_frontGrilledPoint + _backGrilledPoint)
        {
            case 0:
                _staffObjMN.SetAnimation(2);
                GameData.Instance._playerData.grilledSuccessCount++;
                _microDustOccur = _grilledStateMicroDust[0];
                break;

            case -1:
                _staffObjMN.SetAnimation(3);
                _microDustOccur = _grilledStateMicroDust[1];

                break;

            case -2:
                _staffObjMN.SetAnimation(3);
                if (_frontGrilledPoint == -2 || _backGrilledPoint == -2)
                {
                    _microDustOccur = _grilledStateMicroDust[2];
                }
                else
                {
                    _microDustOccur = _grilledStateMicroDust[3];
                }
                break;

            case -3:
                _microDustOccur = _grilledStateMicroDust[4];
                _staffObjMN.SetAnimation(3);
                break;

            case -4:
                _microDustOccur = _grilledStateMicroDust[5];
                GameData.Instance._playerData.grilledFailCount++;
                _staffObjMN.SetAnimation(3);
                break;
        }

        GameData.FishSaveData _fishData = GameData.Instance._playerData._fishDataList[type];

        // The base amount is multiplied by the fish's own micro dust rate and by research, store
        // skin, manager and oven factors. A manager result of 20 gives a staff factor of 0.8 and
        // an oven grade of 0.1 gives 0.9; a base of 5 and fish rate 2, with the other factors at
        // 1, give 7.2, truncated to 7.
        float _staffResult = 1 - GameData.Instance._staffBuffMN.ManagerResult(0) * 0.01f;
        float _ovenFactor = 1.0f - _emptyOvenMN._microDustOccurGrade[itemType];
        float _result = _microDustOccur * _fishData.microdust * GameData.Instance._researchCenterMN.GrilledMicrodustDecrease() * GameData.Instance._storeMN.StoreSkin_Skill0() * _staffResult * _ovenFactor;

        int _microDustAmount = (int)_result;
        // While _feverTimer is below 0.2, grilling adds no micro dust; ClearRecipeObj treats the
        // same condition as a perfect result.
        if (GameData.Instance._feverTimer < 0.2f)
        {
            _microDustAmount = 0;
        }

        GameData.Instance._taxMN.ApplyTaxData(2, 0, _microDustAmount);
    }

    /// <summary>
    /// Builds the finished fish and tries to hand it to one waiting customer. The score follows the
    /// same index scheme as the micro dust table and selects the taste multiplier. The cost is
    /// always 0, and the oven bonus uses _typeOven minus 1, so _typeOven is 1-based. If no customer
    /// takes the fish, it is parked at the ready position and the first entry of the kitchen's
    /// grilled-fish stack is removed.
    /// </summary>
    public void ClearRecipeObj()
    {
        int _score = 0;

        switch (_cachingFish._grilledState)
        {
            case 0:
                _score = 0;
                break;

            case -1:
                _score = 1;
                break;

            case -2:
                if (_frontGrilledPoint == -2 || _backGrilledPoint == -2)
                {
                    _score = 2;
                }
                else
                {
                    _score = 3;
                }
                break;

            case -3:
                _score = 4;

                break;

            case -4:
                _score = 5;

                break;
        }

        // Fever below 0.2 overrides any result as perfect and plays the bling effect.
        if (GameData.Instance._feverTimer < 0.2f)
        {
            _cachingFish.ShowBling();
            _score = 0;
            _cachingFish._grilledState = 0;
        }

        GameData.Instance._uiMN.ListOrder(_emptyOvenMN._fireList, 100, true);

        GameData.FishSaveData _fishData = GameData.Instance._playerData._fishDataList[_cachingFish._type];
        int _cost = 0;

        _cachingFish.SettingGrilledFish(_cachingFish._type,
            _cachingFish._grilledState,
            _cost,
            _fishData.tasteExp,
            _fishData.microdust,
            _grilledStateTaste[_score],
            _emptyOvenMN._ovenBonus[_emptyOvenMN._typeOven - 1]);

        GameData.Instance._kitchenMN.GrilledFishAdd(_cachingFish, false);

        if(GameData.Instance._orderMN._currentOrderList.Count > 0)
        {
            // The selected order index can be left past the end of the list, so it falls back to
            // the first order.
            if(GameData.Instance._currentSelectClientOrder > (GameData.Instance._orderMN._currentOrderList.Count - 1))
            {
                GameData.Instance._currentSelectClientOrder = 0;
            }

            OrderObj _orderObj = GameData.Instance._orderMN._currentOrderList[GameData.Instance._currentSelectClientOrder].GetComponent<OrderObj>();
            if(_orderObj._specialGuest == false)
            {
                // The selected customer gets the fish directly only if its first order slot still
                // wants fish, it has more than 0.1 of time left and _dontBuy is set.
                if (_orderObj.orderCount[0] > 0 && _orderObj.remainTime > 0.1f && _orderObj._dontBuy == true)
                {
                    _orderObj.GetFishWait(_nowGrilledFish, _emptyOvenMN._btnOrder);
                }
                else
                {
                    // 차례 맨 앞 손님이
                    // _nowGrilledFish 안 사면
                    // 시식중같은 이유로 구매대기를 못하는 다른 손님이 기다리고 있을 수 있으니
                    // 뒤에 손님 한 차례씩 당겨가며 나머지 주문들 확인해야됨
                    bool _nextOrderFishCheck = false;
                    // Picks the first order with fish still wanted in slot 0, _dontBuy set, more
                    // than 0.2 time left, arrived and not a special guest. The break stops after
                    // one hand-off, so a fish goes to at most one customer.
                    for (int i = 0; i < GameData.Instance._orderMN._currentOrderList.Count; i++)
                    {
                        if (_nextOrderFishCheck == false)
                        {
                            OrderObj _tempOrderObj = GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>();
                            if (_tempOrderObj.orderCount[0] > 0)
                            {
                                if (_tempOrderObj._dontBuy == true)
                                {
                                    if(_tempOrderObj.remainTime > 0.2f && _tempOrderObj._arrivedChk == true && _tempOrderObj._specialGuest == false)
                                    {
                                        _tempOrderObj.GetFishWait(_nowGrilledFish, _emptyOvenMN._btnOrder);
                                        _nextOrderFishCheck = true;

                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (_nextOrderFishCheck == false)
                    {
                        string _toastText = Localization.Get("GRILLED_FAIL_2");
                        GameData.Instance._uiMN.ToastPopup(_toastText);
                        RePosFish(_nowGrilledFish, _cachingFish._type, true);
                        GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
                    }
                }
            }
            else
            {
                // A special guest only takes a fish of a type it still orders, and only in
                // challenge mode. The side scores are copied onto the fish before the hand-off.
                if(RemainOrderFish(_orderObj) && GameData.Instance._orderMN._nowChallengeMode == true)
                {
                    if (_orderObj._dontBuy == true && _orderObj.remainTime > 0.1f)
                    {
                        _cachingFish._frontGrilledState = _frontGrilledPoint;
                        _cachingFish._backGrilledState = _backGrilledPoint;
                        _orderObj.GetFishWait(_nowGrilledFish, _emptyOvenMN._btnOrder);
                    }
                    else
                    {
                        string _toastText = Localization.Get("GRILLED_FAIL_2");
                        GameData.Instance._uiMN.ToastPopup(_toastText);
                        RePosFish(_nowGrilledFish, _cachingFish._type, true);
                        GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
                    }
                }
                else
                {
                    // 차례 맨 앞 손님이 특별손님인데
                    // _nowGrilledFish가 그손님이 원하는 생선이 아님
                    // 그런데 다른 손님이 기다리고 있을 수 있으니
                    // 뒤에 손님 한 차례씩 당겨가며 나머지 주문들 확인해야됨
                    bool _nextOrderFishCheck = false;
                    // Same search as for ordinary customers; it skips special guests, so the fish
                    // cannot go back to the guest that refused it.
                    for (int i = 0; i < GameData.Instance._orderMN._currentOrderList.Count; i++)
                    {
                        if(_nextOrderFishCheck == false)
                        {
                            OrderObj _tempOrderObj = GameData.Instance._orderMN._currentOrderList[i].GetComponent<OrderObj>();
                            if (_tempOrderObj.orderCount[0] > 0)
                            {
                                if (_tempOrderObj._dontBuy == true)
                                {
                                    if(_tempOrderObj.remainTime > 0.2f && _tempOrderObj._arrivedChk == true && _tempOrderObj._specialGuest == false)
                                    {
                                        _tempOrderObj.GetFishWait(_nowGrilledFish, _emptyOvenMN._btnOrder);
                                        _nextOrderFishCheck = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if(_nextOrderFishCheck == false)
                    {
                        string _toastText = Localization.Get("GRILLED_FAIL_2");
                        GameData.Instance._uiMN.ToastPopup(_toastText);
                        RePosFish(_nowGrilledFish, _cachingFish._type, true);
                        GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
                    }
                }
            }
        }
        else 
        {
            string _toastText = Localization.Get("GRILLED_FAIL_2");
            GameData.Instance._uiMN.ToastPopup(_toastText);
            RePosFish(_nowGrilledFish, _cachingFish._type, true);
            GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
        }

        // Reset here so the next fish starts from perfect scores; GrilledFin reads them before
        // this call.
        _frontGrilledPoint = 0;
        _backGrilledPoint = 0;

        GameData.Instance._uiMN.CloseAllNoticePopup();
    }

    /// <summary>
    /// True when any order slot still has a positive count and its fish type matches the cached
    /// fish. orderTypeCount must have at least as many entries as orderCount.
    /// </summary>
    public bool RemainOrderFish(OrderObj _orderObj)
    {
        bool remain = false;
        for (int i = 0; i < _orderObj.orderCount.Count; i++)
        {
            if ((_orderObj.orderCount[i] > 0) && (_orderObj.orderTypeCount[i] == _cachingFish._type))
            {
                remain = true;
                break;
            }
        }

        return remain;
    }

    /// <summary>
    /// Empties the slot whatever its state. Air cleaners keep their airClear state and timers. For
    /// grills, staffFire true also restores the base timers and detaches the staff, while false
    /// keeps the staff-adjusted timers and _isStepJoin.
    /// </summary>
    public void ResetOvenItem(bool staffFire = true)
    {
        // Only an oven holding a fish gives back a grilling slot; after GrilledFin the reference
        // stays on a fish that was already counted off and may be with a customer.
        if (_nowGrilledFish != null && _ovenState != OvenState.normal && _ovenState != OvenState.airClear)
        {
            GameData.Instance._nowGrilledCount--;
            if (GameData.Instance._nowGrilledCount < 0)
            {
                GameData.Instance._nowGrilledCount = 0;
            }

            _nowGrilledFish.SetActive(false);
            _frontGrilledPoint = 0;
            _backGrilledPoint = 0;
        }

        if (_ovenCollider != null)
        {
            _ovenCollider.enabled = true;
        }

        GameData.Instance._uiMN.ListOrder(_emptyOvenMN._fireList, 100, true);
        if (_isStepJoin)
        {
            _staffObjMN.TimerReset();
        }

        if (_ovenState != OvenState.airClear)
        {
            _tempTimer = 0;
            _ovenState = OvenState.normal;
            _dragPanObj.SetActive(false);

            if (staffFire)
            {
                _rareTimerLimit = GameData.Instance._kitchenMN._rareTimer[itemType];
                _mediumTimerLimit = GameData.Instance._kitchenMN._mediumTimer[itemType];
                _wellDoneTimerLimit = GameData.Instance._kitchenMN._welldoneTimer[itemType];
                _isStepJoin = false;
            }
        }
    }

    /// <summary>
    /// Same base-timer restore and staff detach as ResetOvenItem with staffFire true, without
    /// touching the oven state or the fish.
    /// </summary>
    public void InitTimerAndStaffState()
    {
        _rareTimerLimit = GameData.Instance._kitchenMN._rareTimer[itemType];
        _mediumTimerLimit = GameData.Instance._kitchenMN._mediumTimer[itemType];
        _wellDoneTimerLimit = GameData.Instance._kitchenMN._welldoneTimer[itemType];
        _isStepJoin = false;
    }

    /// <summary>
    /// Announces the front-side result, then highlights the matching progress icon before the flip.
    /// Scores map to icon positions out of order: 0 uses icon 1, -1 icon 0 and -2 icon 2, so the
    /// icon lists must hold at least three entries.
    /// </summary>
    public void ShowRotateGrilledFish()
    {
        ShowGrilledResult(_frontGrilledPoint);

        int _order = 0;
        switch (_frontGrilledPoint)
        {
            case 0:
                _order = 1;
                break;

            case -1:
                _order = 0;
                break;

            case -2:
                _order = 2;
                break;
        }

        for (int i = 0; i < _cachingFish._grillAlphaProgress.Count; i++)
        {
            _cachingFish._grillAlphaProgress[i].enabled = false;
        }

        _cachingFish._spriteAnim[_order].order = 0;
        _cachingFish._spriteAnim[_order].InitAnimation(5);
        _cachingFish._grilledProgressIcon[_order].GetComponent<UISprite>().alpha = 1;
        GameData.Instance._uiMN.ListOrderScale(_cachingFish._grilledProgressIcon, _order);

        _ovenState = OvenState.fishRotate;
    }

    /// <summary>
    /// Plays the middle-result popup tween and sets its label from the side score. Values other
    /// than 0, -1 and -2 leave the label empty.
    /// </summary>
    public void ShowGrilledResult(int grilledScore)
    {
        GameData.Instance._uiMN.ShowValueChangeTweenPosAndAlpha(_showGrilledMiddleResult, false, null);

        string _showText = string.Empty;
        switch (grilledScore)
        {
            case 0:
                _showText = "Best";
                break;

            case -1:
                _showText = "Not Bad";
                break;

            case -2:
                _showText = "Bad";
                break;
        }

        _showGrilledMiddleResult.GetComponent<UILabel>().text = _showText;
    }

    /// <summary>
    /// Scores the side being grilled from the time since it started, with the rare window scaled by
    /// _feverTimer. With rare 3, fever 1 and medium 2, a tap at 2 scores -1, at 4 scores 0 and at
    /// 5.5 scores -2. An active shining icon or the tutorial forces 0. _tempTimer is reset at the
    /// end, after ShowRotateGrilledFish, so the flip count starts at 0.
    /// </summary>
    public void GrilledFish()
    {
        switch (_ovenState)
        {
            case OvenState.fishOn:
                _ovenState = OvenState.fishGrilledFront;
                break;

            case OvenState.fishGrilledFront:

                if (_tempTimer <= (_rareTimerLimit * GameData.Instance._feverTimer))
                {
                    _frontGrilledPoint = -1;
                }
                else if ((_tempTimer > (_rareTimerLimit * GameData.Instance._feverTimer)) && (_tempTimer <= ((_mediumTimerLimit + (_rareTimerLimit * GameData.Instance._feverTimer)))))
                {
                    _frontGrilledPoint = 0;
                }
                else
                {
                    _frontGrilledPoint = -2;
                }

                if(_cachingFish._shiningIcon.activeInHierarchy == true)
                {
                    _frontGrilledPoint = 0;
                }

                if(GameData.Instance._isNowTutorial == true)
                {
                    _frontGrilledPoint = 0;
                }

                ShowRotateGrilledFish();
                break;

            case OvenState.fishGrilledBack:
                if (_tempTimer <= (_rareTimerLimit * GameData.Instance._feverTimer))
                {
                    _backGrilledPoint = -1;
                }
                else if ((_tempTimer > (_rareTimerLimit * GameData.Instance._feverTimer)) && (_tempTimer <= ((_mediumTimerLimit + (_rareTimerLimit * GameData.Instance._feverTimer)))))
                {
                    _backGrilledPoint = 0;
                }
                else
                {
                    _backGrilledPoint = -2;
                }

                if (_cachingFish._shiningIcon.activeInHierarchy == true)
                {
                    _backGrilledPoint = 0;
                }
                if (GameData.Instance._isNowTutorial == true)
                {
                    _backGrilledPoint = 0;
                }

                // The back side goes straight to fishFin, so Update finishes the fish on its next
                // tick.
                ShowGrilledResult(_backGrilledPoint);
                _ovenState = OvenState.fishFin;
                break;
        }

        _tempTimer = 0;
    }

    /// <summary>
    /// Stores the item's type and tuning values and shows the icon at that type's position. Types
    /// 1..99 start in normal and types 100 and above in airClear; type 0 or below leaves _ovenState
    /// unchanged.
    /// </summary>
    public void SettingOven(int type, float rareTimer, float mediumTimer, float wellDoneTimer, float taste, float microDustOccur)
    {
        itemType = type;
        _rareTimerLimit = rareTimer;
        _mediumTimerLimit = mediumTimer;
        _wellDoneTimerLimit = wellDoneTimer;
        _tasteGrade = taste;
        _microDustOccur = microDustOccur;

        GameData.Instance._uiMN.ListOrder(_ovenIcon, type, true);

        if (itemType < 100 && itemType > 0)
        {
            _ovenState = OvenState.normal;

        }
        else if (itemType >= 100)
        {
            _ovenState = OvenState.airClear;
        }
    }
}
