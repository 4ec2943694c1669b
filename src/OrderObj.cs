/*
 * Runs one customer in the order queue. GetInfo loads an order and calls SettingOrder to lay out
 * the order icons. Update then walks the customer to its waiting point, counts down its patience,
 * flies served fish toward it and finally walks it to the exit. Each served fish passes through
 * GetFishWait, OrderComplete and OrderListChk, which match the front of the kitchen's grilled
 * stack against the order. Every fish but the last goes to RemoveOneGrilledFish and the last to
 * GetReward. Leaving runs through ExitClient or WaitEnd into EndWaitClient and ReArrange, which
 * renumber the remaining customers; ResetClient returns the object to its pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class OrderObj : MonoBehaviour {

    /// <summary>
    /// Queue manager that supplies the waiting points, exit point and SaveOrderData; other calls
    /// reach the queue through GameData.Instance._orderMN instead.
    /// </summary>
    public OrderMN _orderMN;
    public TweenPosition _tweenPosition;
    public GameObject _clientAnim;
    public GameObject _emotionAnim;
    /// <summary>
    /// Patience gauge; Update sets its fill to remainTime / waitingTime every frame while the
    /// customer accepts fish.
    /// </summary>
    public UISprite _timerGaze;
    /// <summary>
    /// Tint applied in BackWalk while walking away; _originColor is restored in GetInfo when the
    /// pooled object is reused.
    /// </summary>
    public Color _backColor;
    public Color _originColor;
    /// <summary>
    /// Created lazily by SetAnimation as a child of this object and reused across orders; GetInfo
    /// only swaps its texture.
    /// </summary>
    public GameObject currentAnim;
    public GameObject backAnim;
    /// <summary>
    /// Alpha is 1 for the selected customer and 0.7 for the others.
    /// </summary>
    public UISprite _malpoongsunBg;


    /// <summary>
    /// Slot index into _orderMN._clientWaitingPoint, compared with
    /// GameData.Instance._currentSelectClientOrder for selection; ReArrangeDone rewrites it when
    /// customers ahead leave.
    /// </summary>
    public int listOrder;
    /// <summary>
    /// Index into the staff character textures, and matched against _sClassDesignIndex to find a
    /// special guest's entry.
    /// </summary>
    public int type;
    /// <summary>
    /// Full patience in seconds; it is the gauge denominator and the cap on remainTime in
    /// RemoveOneGrilledFish.
    /// </summary>
    public float waitingTime;
    public int taste;
    public int gold;
    /// <summary>
    /// Fish still owed; summed from orderCount in GetInfo and decremented once per served fish by
    /// RemoveOneGrilledFish or GetReward.
    /// </summary>
    public int purchaseCount;
    public string clientTitle;

    /// <summary>
    /// Countdown in seconds. A value at or below 0 while purchases remain sends Update into the
    /// timeout branch.
    /// </summary>
    public float remainTime;
    float timer;

    /// <summary>
    /// Coins earned so far for this order; it is finalised and booked in GetReward.
    /// </summary>
    public int purchaseCost;


    /// <summary>
    /// Shown when a slot accepts any fish type (slot type 0). The two- and three-slot layouts hide
    /// it; the one-slot layout leaves it as is.
    /// </summary>
    public GameObject _anyFish;
    /// <summary>
    /// Sum of the grilled states of the served fish (0 or below). ShowResultAnim and GetReward
    /// divide it by _totalOrderCount to grade the order.
    /// </summary>
    public float _totalGrilledState;
    public int _totalOrderCount;
    /// <summary>
    /// Reputation total for the order, shown by the reputation result object in GetReward.
    /// </summary>
    public int tasteAvr;

    /// <summary>
    /// Element 0 is the info bubble scaled by selection; the whole list is toggled through
    /// ListOrder.
    /// </summary>
    public List<GameObject> _showClientInfo = new List<GameObject>();
    public List<GameObject> _grilledCount = new List<GameObject>();

    /// <summary>
    /// This list and the next three are parallel per-slot lists for up to three order slots,
    /// indexed like orderTypeCount.
    /// </summary>
    public List<GameObject> _orderTypeInfoObj = new List<GameObject>();
    public List<Transform> _orderTypeCountPosition = new List<Transform>();
    public List<UI2DSprite> _orderTypeIcon = new List<UI2DSprite>();
    public List<UILabel> _orderCountLabel = new List<UILabel>();

    /// <summary>
    /// Indexed by fish type minus one; type 0 has no icon.
    /// </summary>
    public List<Sprite> _orderTypeIconList = new List<Sprite>();

    /// <summary>
    /// Element 0 is used for satisfied results and element 1 for unhappy ones and timeouts.
    /// </summary>
    public List<Texture> _emotionTexture = new List<Texture>();

    /// <summary>
    /// Element 0 is shown by TotalGrilledCount when the kitchen holds fewer grilled fish than
    /// purchaseCount.
    /// </summary>
    public List<GameObject> _btnType = new List<GameObject>();

    /// <summary>
    /// Holds the fish type id wanted by each slot (0 accepts any type); orderCount beside it holds
    /// each slot's remaining quantity. GetInfo stores the caller's lists themselves, so later
    /// decrements and resets change those lists too.
    /// </summary>
    public List<int> orderTypeCount = new List<int>();
    public List<int> orderCount = new List<int>();

    /// <summary>
    /// Three accumulators filled by OrderListChk: 0 is passed to ApplyTaxData, 1 is added to
    /// tasteAvr and 2 is added to purchaseCost in GetReward. Start creates them and ResetBuffEffect
    /// zeroes them.
    /// </summary>
    public List<float> _bonusEffect = new List<float>();

    /// <summary>
    /// Fish objects flying toward this customer. Update moves each one and removes it on arrival; a
    /// leaving customer sends them back.
    /// </summary>
    public List<GameObject> _grilledFishObj = new List<GameObject>();

    /// <summary>
    /// True from WaitToArrive until the customer leaves, while fish are accepted. It gates the
    /// countdown branch in Update.
    /// </summary>
    public bool _dontBuy;
    /// <summary>
    /// Set when the customer starts leaving. While _dontBuy is false, Update then returns any fish
    /// still in flight.
    /// </summary>
    public bool _leaveClient;
    public bool _infoReset;
    /// <summary>
    /// Set on reaching the waiting point. GetFishWait rejects fish before then, and ReArrangeDone
    /// only slides arrived customers to a new slot.
    /// </summary>
    public bool _arrivedChk;
    public float _grilledFishDelayTime;
    public float _waitDistanceLimit;

    public ClientMoveState _clientMoveState;

    /// <summary>
    /// stay idles at the slot, moveToFirst walks in after _firstDelayTime, changeOrder slides to a
    /// renumbered slot, exit walks to _orderMN._exitPosition.
    /// </summary>
    public enum ClientMoveState
    {
        stay,
        moveToFirst,
        changeOrder,
        exit
    }

    public float orderobjTotalTimer;
    public float orderobjTotalTimerLimit;

    /// <summary>
    /// Required front and back grilled states per slot for a special guest, and whether every fish
    /// served to that slot matched them.
    /// </summary>
    public List<int> _grilledState_Front = new List<int>();
    public List<int> _grilledState_Back = new List<int>();
    public List<bool> _grilledCorrectChk = new List<bool>();


    /// <summary>
    /// Walking speed in world units per second, set in Start.
    /// </summary>
    float _speed;

    public bool _specialGuest;
    /// <summary>
    /// When true, a timeout through EndWaitClient skips the reputation loss. GetInfo sets it true
    /// and SettingOrder clears it only for normal customers, so special guests keep true.
    /// </summary>
    public bool _notPenalty;

    /// <summary>
    /// Seconds to wait before starting the walk in; counted down in the moveToFirst case.
    /// </summary>
    public float _firstDelayTime;

    /// <summary>
    /// Average grilled state of the order, computed in GetReward for the store-skin bonus.
    /// </summary>
    float orderResult;

    /// <summary>
    /// Prefab instanced on each fish arrival; ShowGetFishEffect plays its tweens.
    /// </summary>
    public GameObject _fishGetEffect;
    public float _fishGetEffectShowTimer;
    public float _fishGetEffectShowTimerLimit;
    public bool _waitFishGetEffect;

    /// <summary>
    /// Reputation and coin objects spawned by GetReward (in that order). ArriveFish plays them and
    /// ResetClient destroys them.
    /// </summary>
    public List<GameObject> _resultObj = new List<GameObject>();

    public GameObject _coinResultObj;
    public GameObject _reputationResultObj;


    // Use this for initialization
    void Start()
    {
        // One slot each for tax, reputation and coin bonuses. Start runs once per component, so
        // the pooled object keeps these three slots and ResetBuffEffect zeroes them between
        // orders.
        for (int i = 0; i < 3; i++)
        {
            _bonusEffect.Add(0);
        }

        _speed = 0.5f;

        _waitFishGetEffect = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Customers are only simulated once loading reaches state 4 or during the tutorial.
        if(GameData.Instance._gameLoadingState == 4 || GameData.Instance._isNowTutorial)
        {
            if (_dontBuy)
            {
                // Uses scaled time, so the countdown stops whenever timeScale is 0.
                remainTime -= Time.deltaTime;

                if (remainTime > 0)
                {
                    // For example, waitingTime 20 and remainTime 5 give a gauge fill of 0.25.
                    _timerGaze.fillAmount = remainTime / waitingTime;

                    if (listOrder == GameData.Instance._currentSelectClientOrder)
                    {
                        _showClientInfo[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        _malpoongsunBg.alpha = 1;
                    }
                    else
                    {
                        _showClientInfo[0].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        _malpoongsunBg.alpha = 0.7f;
                    }
                    
                    if(_grilledFishObj.Count > 0)
                    {
                        for(int i = 0; i < _grilledFishObj.Count; i++)
                        {
                            if(_grilledFishObj[i] != null)
                            {
                                // Fish are parented to this object in GetFishWait, so the local
                                // origin is the customer, and the offset from the fish to it is
                                // minus its local position.
                                Vector3 fishTargetPosition = new Vector3(0, 0, 0) - _grilledFishObj[i].transform.localPosition;

                                Vector3 direction = (new Vector3(0,0,0) - _grilledFishObj[i].transform.localPosition).normalized;
                                direction = new Vector3(direction.x, direction.y, 0);
                                // A fish flies at 1000 units per second until it is within about
                                // 54.8 units (a squared distance of 3000) of the customer.
                                if (fishTargetPosition.sqrMagnitude > 3000)
                                {
                                    // The tutorial uses unscaled time, so fish still fly while the
                                    // tutorial holds timeScale at 0.
                                    if (GameData.Instance._isNowTutorial)
                                    {
                                        _grilledFishObj[i].transform.localPosition += direction * Time.unscaledDeltaTime * 1000;
                                    }
                                    else
                                    {
                                        _grilledFishObj[i].transform.localPosition += direction * Time.deltaTime * 1000;
                                    }
                                    // Keeps z at 0 so UI depth is not drifted by the movement.
                                    _grilledFishObj[i].transform.localPosition = new Vector3(_grilledFishObj[i].transform.localPosition.x, _grilledFishObj[i].transform.localPosition.y, 0f);
                                }
                                else
                                {
                                    // On arrival an effect spawns at the customer and is destroyed
                                    // after 0.4 seconds.
                                    GameObject _getEffect = Instantiate(_fishGetEffect, new Vector3(0, 0, 0), Quaternion.identity);
                                    _getEffect.transform.parent = transform;
                                    _getEffect.transform.localPosition = new Vector3(0, 0, 0);
                                    Destroy(_getEffect, 0.4f);

                                    GameObject returnObj = _grilledFishObj[i];
                                    
                                    // The fish object goes back to its oven slot for reuse, leaves
                                    // the in-flight list, and ArriveFish plays the result for this
                                    // delivery.
                                    ReturnFish(returnObj);
                                    _grilledFishObj.Remove(_grilledFishObj[i]);
                                    ArriveFish();
                                }
                            }
                        }

                        // While any fish is in flight the timer is held at 1 or more, so the
                        // customer cannot time out before a served fish lands.
                        if (remainTime < 1)
                        {
                            remainTime = 1;
                        }
                    }


                    // Once every ordered fish is counted off, the timer is forced negative. This
                    // routes the next frame into the timeout branch, which only acts while
                    // purchaseCount is above 0.
                    if(_totalOrderCount == 0)
                    {
                        remainTime = -1;
                    }

                    switch (_clientMoveState)
                    {
                        case ClientMoveState.stay:
                            break;
                        case ClientMoveState.moveToFirst:
                            break;
                        case ClientMoveState.changeOrder:
                            // The customer moves along the direction from its slot to itself,
                            // subtracted, so it heads toward the slot. It stops once within about
                            // 0.03 units (a squared distance of 0.001).
                            Vector3 distance = _orderMN._clientWaitingPoint[listOrder].position - transform.position;

                            Vector3 direction = (transform.position - _orderMN._clientWaitingPoint[listOrder].position).normalized;

                            if (distance.sqrMagnitude < 0.001f)
                            {
                                _clientMoveState = ClientMoveState.stay;
                                SpecialGuestExplainTrigger();
                            }
                            else
                            {
                                transform.position -= direction * Time.deltaTime * _speed;
                            }
                            break;
                        default:
                            break;
                    }



                }
                else
                {
                    // The timeout only acts while fish are still owed: it stops acceptance, hides
                    // the bubble and starts WaitEnd.
                    if (purchaseCount > 0)
                    {
                        _dontBuy = false;

                        remainTime = 0;

                        GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, true);

                        Debug.Log("대기시간이 초과함.");

                        StartCoroutine(WaitEnd());
                    }


                }

            }
            else
            {
                if (_leaveClient)
                {
                    // A departing customer sends every fish still in flight back to its oven.
                    if (_grilledFishObj.Count > 0)
                    {
                        for (int i = 0; i < _grilledFishObj.Count; i++)
                        {
                            ReturnFish(_grilledFishObj[i], 2);
                        }

                        _grilledFishObj.Clear();
                    }
                }

                // Once nothing is owed or earned, such as after ResetClient zeroes both, the
                // bubble and emotion are hidden every frame.
                if (purchaseCost <= 0 && purchaseCount <= 0)
                {
                    remainTime = 0;
                    GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, true);
                    _emotionAnim.SetActive(false);
                }
            }

            // This switch runs whether or not fish are accepted, so the walk in and the walk out
            // keep going during any other state.
            switch (_clientMoveState)
            {
                case ClientMoveState.exit:
                    // Moves toward _orderMN._exitPosition and hands the object back to the pool on
                    // reaching it.
                    Vector3 distance = _orderMN._exitPosition.position - transform.position;

                    Vector3 direction = (_orderMN._exitPosition.position - transform.position).normalized;

                    if (distance.sqrMagnitude < 0.001f)
                    {
                        RemoveClient();
                    }
                    else
                    {
                        transform.position += direction * Time.deltaTime * _speed;
                    }
                    break;
                case ClientMoveState.moveToFirst:
                    if (_firstDelayTime > 0)
                    {
                        // The walk in starts only after this delay has run out.
                        _firstDelayTime -= Time.deltaTime;
                    }
                    else
                    {
                        Vector3 distance1 = _orderMN._clientWaitingPoint[listOrder].position - transform.position;

                        Vector3 direction1 = (transform.position - _orderMN._clientWaitingPoint[listOrder].position).normalized;

                        if (distance1.sqrMagnitude < 0.001f)
                        {
                            // On reaching the slot the customer starts accepting fish, then idles;
                            // special guests may open their first-time explanation.
                            WaitToArrive();
                            _clientMoveState = ClientMoveState.stay;
                            SpecialGuestExplainTrigger();
                        }
                        else
                        {
                            transform.position -= direction1 * Time.deltaTime * _speed;
                        }
                        // Clears any negative remainder of the delay once the walk has started.
                        _firstDelayTime = 0;
                    }
                    break;
                default:
                    break;
            }

            // During fever, special guests leave at once without the reputation penalty, once:
            // WaitEnd marks them as leaving.
            if (GameData.Instance._gm._feverStartChk)
            {
                if (_specialGuest && _leaveClient == false)
                {
                    ExitClientNotPenalty();
                }
            }

            // On bankruptcy, every active customer clears the shared queue and returns itself to
            // the pool in the same frame.
            if (GameData.Instance._taxMN._isBankruptcy)
            {
                if(GameData.Instance._orderMN._currentOrderList.Count > 0)
                {
                    GameData.Instance._orderMN._currentOrderList.Clear();
                }

                ResetClient();

            }

        }
    }

    /// <summary>
    /// Setting the timer to 0 makes the next Update take the timeout branch, as long as fish are
    /// accepted and still owed.
    /// </summary>
    public void TimerZero()
    {
        remainTime = 0;
        GameData.Instance._uiMN.CloseAllPopup();
    }

    /// <summary>
    /// Makes the customer leave as if it had timed out, but with _notPenalty set, so EndWaitClient
    /// skips the reputation loss.
    /// </summary>
    public void ExitClientNotPenalty()
    {
        remainTime = 0;
        _notPenalty = true;
        _dontBuy = false;
        GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, true);
        // Unity cannot start a coroutine on an inactive object, so an inactive customer only has
        // its flags changed.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(WaitEnd());
        }
    }

    /// <summary>
    /// _resultObj is filled only by GetReward. A non-empty list means the order is complete: both
    /// result objects animate and the customer leaves. An empty list means only part of the order
    /// was served, and the customer returns to idle.
    /// </summary>
    public void ArriveFish()
    {
        if(_resultObj.Count > 0)
        {
            if( _resultObj[0] != null)
            {
                 _resultObj[0].GetComponent<ResultObjMN>().StartAnim();
            }
            if (_resultObj[1] != null)
            {
                _resultObj[1].GetComponent<ResultObjMN>().StartAnim();
            }
                
            StartCoroutine(ShowResultAnim());
        }
        else
        {
            StartCoroutine(ShowResultAnim(false));
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so each slot needs a front and back state of -1
    /// or 0. Every slot starts out marked correct until OrderListChk finds a mismatch.
    /// </summary>
    public void SpecialGuestReset()
    {
        _grilledState_Front.Clear();
        _grilledState_Back.Clear();
        _grilledCorrectChk.Clear();

        int typesCount = orderTypeCount.Count;

        for (int i = 0; i < typesCount; i++)
        {
            _grilledState_Front.Add(Random.Range(-1, 1));
            _grilledState_Back.Add(Random.Range(-1, 1));

            _grilledCorrectChk.Add(true);
        }
    }

    /// <summary>
    /// Each tween is restarted only if it is not already running, so calls made during playback do
    /// not restart it.
    /// </summary>
    public void ShowGetFishEffect(bool direction)
    {
        TweenScale _fishLoaded_Scale = _fishGetEffect.GetComponent<TweenScale>();
        if(!_fishLoaded_Scale.enabled)
        {
            _fishLoaded_Scale.ResetToBeginning();
            _fishLoaded_Scale.PlayForward();
            _fishLoaded_Scale.enabled = true;
        }
        TweenAlpha _fishLoaded_Alpha = _fishGetEffect.GetComponent<TweenAlpha>();
        if (!_fishLoaded_Alpha.enabled)
        {
            _fishLoaded_Alpha.ResetToBeginning();
            _fishLoaded_Alpha.PlayForward();
            _fishLoaded_Alpha.enabled = true;
        }
    }

    /// <summary>
    /// Must run after GetInfo has filled the order lists. It hides the bubble, rebuilds the slot
    /// icons and places the customer at x = 700 in local space, where the moveToFirst walk begins.
    /// </summary>
    public void SettingOrder()
    {
        GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, true);
        transform.localScale = new Vector3(1, 1, 1);

        SetAnimation(4);

        if (_specialGuest)
        {
            SpecialGuestReset();
        }
        else
        {
            _notPenalty = false;
        }

        int _orderTypeCount = orderTypeCount.Count;

        GameData.Instance._uiMN.ListOrder(_orderTypeInfoObj, 100, true);

        for (int i = 0; i < _orderTypeCount; i++)
        {
            // A slot type of 0 accepts any fish and has no icon. Otherwise the icon index is type
            // - 1; for example, type 3 uses _orderTypeIconList[2].
            if(orderTypeCount[i] == 0)
            {
                _anyFish.SetActive(true);
                _orderTypeIcon[i].sprite2D = null;
            }
            else
            {
                _orderTypeIcon[i].sprite2D = _orderTypeIconList[orderTypeCount[i] - 1];
            }
            _orderCountLabel[i].text = orderCount[i].ToString();
        }

        // One slot uses anchor 0, two slots use anchors 1 and 2, and three slots use anchors 3 to
        // 5. Any other count leaves the info objects hidden.
        switch (_orderTypeCount)
        {
            case 1:
                _orderTypeInfoObj[0].transform.parent = _orderTypeCountPosition[0];
                _orderTypeInfoObj[0].transform.localPosition = new Vector3(0, 0, 0);
                _orderTypeInfoObj[0].SetActive(true);
                break;
            case 2:
                _orderTypeInfoObj[0].transform.parent = _orderTypeCountPosition[1];
                _orderTypeInfoObj[1].transform.parent = _orderTypeCountPosition[2];

                _orderTypeInfoObj[0].transform.localPosition = new Vector3(0, 0, 0);
                _orderTypeInfoObj[1].transform.localPosition = new Vector3(0, 0, 0);

                _orderTypeInfoObj[0].SetActive(true);
                _orderTypeInfoObj[1].SetActive(true);

                _anyFish.SetActive(false);
                break;
            case 3:
                _orderTypeInfoObj[0].transform.parent = _orderTypeCountPosition[3];
                _orderTypeInfoObj[1].transform.parent = _orderTypeCountPosition[4];
                _orderTypeInfoObj[2].transform.parent = _orderTypeCountPosition[5];

                _orderTypeInfoObj[0].transform.localPosition = new Vector3(0, 0, 0);
                _orderTypeInfoObj[1].transform.localPosition = new Vector3(0, 0, 0);
                _orderTypeInfoObj[2].transform.localPosition = new Vector3(0, 0, 0);

                _orderTypeInfoObj[0].SetActive(true);
                _orderTypeInfoObj[1].SetActive(true);
                _orderTypeInfoObj[2].SetActive(true);

                _anyFish.SetActive(false);
                break;
        }

        transform.localPosition = new Vector3(700, 0, 0);

    }


    /// <summary>
    /// Opens the customer for fish: Update counts down from here on, and GetFishWait accepts
    /// deliveries.
    /// </summary>
    public void WaitToArrive()
    {
        _dontBuy = true;
        _arrivedChk = true;
        GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, false);
        SetAnimation(1);
    }

    /// <summary>
    /// Compares the kitchen's grilled stack with the fish still owed.
    /// </summary>
    public void TotalGrilledCount()
    {
        if( GameData.Instance._kitchenMN._grilledFishStack.Count < purchaseCount)
        {
            _btnType[0].SetActive(true);
        }
        else
        {
            _btnType[0].SetActive(false);
        }
    }

    /// <summary>
    /// Loads a fresh order into a pooled object and resets the per-order flags. The two order lists
    /// are stored by reference and changed later. _notPenalty starts true and moveToFirst is set so
    /// Update walks the customer in.
    /// </summary>
    public void GetInfo(int _type, float _waitingTime, int _taste, int _gold, List<int> _orderTypeCount, List<int> _orderCount,
        float _remainTime, string _clientTitle)
    {
        type = _type;
        orderTypeCount = _orderTypeCount;
        orderCount = _orderCount;
        waitingTime = _waitingTime;
        taste = _taste;
        tasteAvr = 0;
        purchaseCost = 0;
        gold = _gold;
        remainTime = _remainTime;
        timer = remainTime;
        clientTitle = _clientTitle;

        _dontBuy = false;
        _leaveClient = false;
        _arrivedChk = false;
        _infoReset = false;

        _notPenalty = true;
        purchaseCount = 0;
        _totalGrilledState = 0;
        _emotionAnim.SetActive(false);
        _resultObj.Clear();

        _clientMoveState = ClientMoveState.moveToFirst;

        if (currentAnim != null)
        {
            UI2DSprite _clientAnim = currentAnim.GetComponent<SpriteAnim>()._anim.GetComponent<UI2DSprite>();
            SpriteAnim _anim = currentAnim.GetComponent<SpriteAnim>();
            _anim._texture = GameData.Instance._staffMN._characterTexture[type];
            _anim.InitTexture();
            _clientAnim.color = _originColor;
        }

        _showClientInfo[0].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        transform.localScale = new Vector3(1f, 1f, 1f);

        // For example, an orderCount of [2, 1] gives a purchaseCount of 3.
        for (int i = 0; i < _orderCount.Count; i++)
        {
            purchaseCount += _orderCount[i];
        }

        // The original total is kept for the grilled-state average after purchaseCount has been
        // counted down.
        _totalOrderCount = purchaseCount;

        // Runs last, because it reads the order lists and counts set above.
        SettingOrder();
    }

    /// <summary>
    /// The fish is added first and removed again if rejected. It is accepted only while time
    /// remains and after the customer has arrived.
    /// </summary>
    public void GetFishWait(GameObject fishObj, int order)
    {
        _grilledFishObj.Add(fishObj);
        if(remainTime > 0 && _arrivedChk)
        {
            // Parenting the fish to this customer makes Update's flight toward local zero aim at
            // the customer.
            _grilledFishObj[_grilledFishObj.Count - 1].transform.parent = transform;
            _grilledFishObj[_grilledFishObj.Count - 1].transform.localScale = new Vector3(1, 1, 1);
            Fish _fish = fishObj.GetComponent<Fish>();
            _fish.AllStop(false);
            // Records the oven slot so that ReturnFish can later put this object back.
            _fish.currentParentOvenOrder = order;
            // OrderComplete works on the front of the kitchen's grilled stack, not on fishObj
            // itself.
            OrderComplete();
        }
        else
        {
            string toastMessage = Localization.Get("GRILLED_FAIL_2");
            GameData.Instance._uiMN.ToastPopup(toastMessage);

            GameObject returnObj = _grilledFishObj[_grilledFishObj.Count - 1];

            _grilledFishObj.Remove(_grilledFishObj[_grilledFishObj.Count - 1]);
            ReturnFish(returnObj);
        }


    }

    /// <summary>
    /// Does nothing when the grilled stack is empty. OrderListChk runs first in the condition, so
    /// its slot decrement and bonus effects apply before the any-type test. The final owed fish
    /// goes to GetReward and earlier ones go to RemoveOneGrilledFish.
    /// </summary>
    public void OrderComplete(int grilledState = 0, int fishType = 0)
    {
        if (GameData.Instance._kitchenMN._grilledFishStack.Count > 0)
        {

            if (_dontBuy || remainTime > 0)
            {
                if (OrderListChk() || orderTypeCount[0] == 0)
                {
                    if (purchaseCount == 1)
                    {
                        GetReward();
                    }
                    else
                    {
                       RemoveOneGrilledFish();
                    }
                }
                else
                {
                    // A fish that fits no slot is sent back to its oven and dropped from the
                    // stack, and the order is unchanged.
                    ReturnFish(GameData.Instance._kitchenMN._grilledFishStack[0].gameObject, 2);
                    GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
                }
            }
            else
            {
                // Past the deadline, the front fish is rejected with a toast and returned.
                string toastMessage = Localization.Get("GRILLED_FAIL_2");
                GameData.Instance._uiMN.ToastPopup(toastMessage);
                ReturnFish(GameData.Instance._kitchenMN._grilledFishStack[0].gameObject, 2);
                GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);
            }
        }
    }

    /// <summary>
    /// A null fish is ignored. Otherwise the object goes back to the oven slot recorded in
    /// currentParentOvenOrder and is reset.
    /// </summary>
    public void ReturnFish(GameObject fish, int type = 0)
    {
        if (fish != null)
        {
            Fish _fishState = fish.GetComponent<Fish>();
            OvenItmeMN _ovenInfo = GameData.Instance._kitchenMN._ovenSpace[_fishState.currentParentOvenOrder].GetComponent<EmptyOvenMN>()._ovenItem;

            _ovenInfo.RePosFish(fish, _fishState._type, true);

            _fishState.ResetFish(1);
        }
    }

    /// <summary>
    /// Non-mutating preview of OrderListChk: true when any slot with that fish's type, or with
    /// any-type, still has quantity left.
    /// </summary>
    public bool OrderListChkTemp(GameObject obj)
    {
        bool ListChk = false;

        int type = obj.GetComponent<Fish>()._type;

        for (int i = 0; i < orderTypeCount.Count; i++)
        {
            if (type == orderTypeCount[i] || orderTypeCount[i] == 0)
            {
                if(orderCount[i] > 0)
                {
                    ListChk = true;
                }
            }
        }

        return ListChk;
    }

    /// <summary>
    /// Consumes one unit from the first slot that matches the front grilled fish and still has
    /// quantity, then stops, so each fish fills exactly one slot. It also records special-guest
    /// grill mismatches and adds per-type bonuses.
    /// </summary>
    public bool OrderListChk()
    {
        bool ListChk = false;

        int type = GameData.Instance._kitchenMN._grilledFishStack[0]._type;
        GameData.FishLoadData td = GameData.Instance._fishLoadDataList[type];

        for (int i = 0; i < orderTypeCount.Count; i++)
        {
            if (type == orderTypeCount[i] || orderTypeCount[i] == 0)
            {
                if (orderCount[i] > 0)
                {
                    orderCount[i]--;

                    if (_specialGuest)
                    {
                        Fish fish = GameData.Instance._kitchenMN._grilledFishStack[0];
                        // A single mismatched fish marks the whole slot as failed for
                        // SpecialGuestResult.
                        if (fish._frontGrilledState != _grilledState_Front[i] || fish._backGrilledState != _grilledState_Back[i])
                        {
                            _grilledCorrectChk[i] = false;
                        }
                    }

                    _orderCountLabel[i].text = orderCount[i].ToString();
                    ListChk = true;

                    // Bonuses by type apply only to fish with grilled state 0. Type 2 always adds
                    // minus 0.9 of its sell cost to the coin bonus.
                    if (GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState == 0)
                    {
                        switch (type)
                        {
                            case 2:
                                // For example, with _currentSellCount 100 and grilled state 0,
                                // this adds -90 to the coin bonus.
                                _bonusEffect[2] += CalculateSellCost(GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState) * -0.9f;
                                break;
                            case 6: //미세먼지
                                _bonusEffect[0] += (float)(td.microdustDC * -1 * GameData.Instance._playerData.microDust);
                                break;
                            case 7: //미세먼지
                                _bonusEffect[0] += (float)(td.microdustDC * -1 * GameData.Instance._playerData.microDust);
                                break;
                            case 8: //명성치
                                // Truncated to int for each fish before it is added to the
                                // reputation accumulator.
                                _bonusEffect[1] += (int)(td.fameExpUp * GameData.Instance._playerData.totalFameExp);
                                break;
                            case 9: //명성치
                                _bonusEffect[1] += (int)(td.fameExpUp * GameData.Instance._playerData.totalFameExp);
                                break;
                            case 10: //판매가
                                // Chance is uniform over 0 to 100: about 1% gives a multiplier of
                                // 10 to 100, 4% gives 3 to 10, 20% gives 2 to 3, and 75% gives 0
                                // to 2, all times the full sell cost.
                                float chance = Random.Range(0f, 100f);

                                float multiplier = 0;
                                if(chance >= 99)
                                {
                                    multiplier = Random.Range(10.0f, 100.0f);
                                }
                                else if(chance >= 95 && chance < 99)
                                {
                                    multiplier = Random.Range(3.0f, 10.0f);
                                }
                                else if (chance >= 75 && chance < 95)
                                {
                                    multiplier = Random.Range(2.0f, 3.0f);
                                }
                                else
                                {
                                    multiplier = Random.Range(0f, 2.0f);
                                }
                                _bonusEffect[2] += CalculateSellCost(0) * multiplier;
                                break;
                            case 12: //확정 판매가
                                // Adds a fixed 10% of the full sell cost.
                                _bonusEffect[2] += CalculateSellCost(0) * 0.1f;
                                break;
                        }
                    }
                    else
                    {
                        if (type == 2)
                        {
                            _bonusEffect[2] += CalculateSellCost(GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState) * -0.9f;
                        }
                    }
                    break;
                }
            }
        }

        return ListChk;
    }

    /// <summary>
    /// Zeroes the slot quantities in the shared list, the three bonuses, reputation and coins, so a
    /// pooled object starts its next order clean.
    /// </summary>
    public void ResetBuffEffect()
    {
        for (int i = 0; i < orderCount.Count; i++)
        {
            orderCount[i] = 0;
        }

        for(int i = 0; i < _bonusEffect.Count; i++)
        {
            _bonusEffect[i] = 0;
        }

        tasteAvr = 0;

        purchaseCost = 0;
    }

    /// <summary>
    /// Settles the whole order on its final fish. It applies the accumulated bonuses, adds this
    /// fish's taste and cost, applies the slot-count and fever multipliers, books the coins,
    /// rewrites the saved stack and leaves the queue. The walk out happens only when the flying
    /// fish lands, via ArriveFish.
    /// </summary>
    public void GetReward()
    {
        GameData.Instance._uiMN.CloseAllNoticePopup();

        if(_bonusEffect[0] != 0)
        {
            GameData.Instance._taxMN.ApplyTaxData(2, 0, _bonusEffect[0]);
        }

        if(_bonusEffect[1] != 0)
        {
            tasteAvr += (int)_bonusEffect[1];
        }

        if(_bonusEffect[2] != 0)
        {
            purchaseCost += (int)_bonusEffect[2];
        }

        float staffBonus = GameData.Instance._staffBuffMN.ManagerResult(1);

        // Only this final fish's taste goes through the store-skin multiplier plus the staff
        // bonus. Earlier fish were added unscaled in RemoveOneGrilledFish.
        tasteAvr += (int)(GameData.Instance._kitchenMN._grilledFishStack[0].GetComponent<Fish>()._taste * GameData.Instance._storeMN.StoreSkin_Skill1() + staffBonus);

        _totalGrilledState += GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState;

        GameObject reputationResult = Instantiate(_reputationResultObj, GameData.Instance._uiMN._resultObjParent);
        reputationResult.transform.localPosition = transform.localPosition;
        reputationResult.transform.localScale = new Vector3(1, 1, 1);
        reputationResult.GetComponent<ResultObjMN>().SetObj(tasteAvr);
        _resultObj.Add(reputationResult);

        float staffBonus2 = GameData.Instance._staffBuffMN.ManagerResult(3);

        // Runs purchaseCount times, but by now only one fish is left to serve, since earlier fish
        // went through RemoveOneGrilledFish. It removes stack[0] each pass, so the stack must hold
        // at least purchaseCount fish or indexing throws.
        for (int i = 0; i < purchaseCount; i++)
        {
            purchaseCost += CalculateSellCost(GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState);
            purchaseCost += GameData.Instance._kitchenMN._grilledFishStack[0]._price;
            purchaseCost += (int)staffBonus2;

            GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);

            GameData.Instance._playerData._grilledFishData.Remove(0);

        }

        // Fish beyond this order stay in the grilled stack; the save loop below writes them.

        if(orderTypeCount.Count > 0)
        {
            // Skipped when slot 0 accepts any type. With one slot the cost is multiplied by 1.5,
            // with two by 2.0 and with three or more by 3; for example, 200 coins over two slots
            // become 400.
            if (orderTypeCount[0] != 0)
            {
                if (orderTypeCount.Count < 3)
                {
                    purchaseCost = (int)(purchaseCost * (1.0f + orderTypeCount.Count * 0.5f));

                }
                else
                {
                    purchaseCost = purchaseCost * 3;
                }
            }
        }
        // Float division, because _totalGrilledState is a float. For example, states 0 and -1 over
        // 2 fish give -0.5, which does not earn the skill-3 bonus.
        orderResult = _totalGrilledState / _totalOrderCount;
        if (orderResult > -0.5f)
        {
            purchaseCost += GameData.Instance._storeMN.StoreSkin_Skill3();
        }

        if (GameData.Instance._gm._feverStartChk)
        {
            purchaseCost = purchaseCost * GameData.Instance._gm._feverCostRate;
        }

        GameObject coinResult = Instantiate(_coinResultObj, GameData.Instance._uiMN._resultObjParent);
        coinResult.transform.localPosition = transform.localPosition;
        coinResult.transform.localScale = new Vector3(1, 1, 1);
        coinResult.GetComponent<ResultObjMN>().SetObj(purchaseCost);
        _resultObj.Add(coinResult);

        // Books the coins; the bonus at index 0 was passed through the same call with type 2
        // above.
        GameData.Instance._taxMN.ApplyTaxData(8, purchaseCost, 0);

        purchaseCount--;

        // The saved grilled-fish data is rebuilt with keys 0 to n-1 from whatever is left in the
        // kitchen stack.
        GameData.Instance._playerData._grilledFishData.Clear();
        for (int i = 0; i < GameData.Instance._kitchenMN._grilledFishStack.Count; i++)
        {
            Fish _grilledFish = GameData.Instance._kitchenMN._grilledFishStack[i].GetComponent<Fish>();
            GameData.Instance._grilledFishData.type = _grilledFish._type;
            GameData.Instance._grilledFishData.grilledState = _grilledFish._grilledState;
            GameData.Instance._grilledFishData.price = _grilledFish._price;

            GameData.Instance._playerData._grilledFishData.Add(i, GameData.Instance._grilledFishData);
        }

        // Leaving the order list here stops further matching while the result animation plays.
        GameData.Instance._orderMN._currentOrderList.Remove(gameObject);

        GameData.Instance._uiMN.UIApply();
        GameData.Instance.SaveData();

        GameData.Instance._uiMN.ListOrder(_showClientInfo, 100, true);
    }

    /// <summary>
    /// Grades the customer's mood by the average grilled state and, after 0.1 seconds, either sends
    /// it out (state true) or returns it to idle.
    /// </summary>
    public IEnumerator ShowResultAnim(bool state = true)
    {
        float orderResult = _totalGrilledState / _totalOrderCount;

        SpriteAnim _ani = _emotionAnim.GetComponent<SpriteAnim>();
        // A customer that timed out with fish still owed skips the grading and gets the unhappy
        // face with no toast.
        if (purchaseCount == 0 || remainTime > 0)
        {
            // An average above -0.5, or a total of exactly 0, is the best tier and also enlarges
            // the emotion.
            if (orderResult > -0.5f || _totalGrilledState == 0f)
            {
                GameData.Instance._soundMN.ClickSound(10);
                _ani._texture = _emotionTexture[0];
                _ani.InitTexture();
                SetAnimation(2);
                _emotionAnim.transform.localScale = new Vector3(1.5f, 1.5f, 1);

                string toastMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_138"));
                GameData.Instance._uiMN.ToastPopup(toastMessage);
            }
            else if(orderResult > -2 && orderResult <= -0.5f)
            {
                GameData.Instance._soundMN.ClickSound(10);
                _ani._texture = _emotionTexture[0];
                _ani.InitTexture();
                SetAnimation(2);

                string toastMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_139"));
                GameData.Instance._uiMN.ToastPopup(toastMessage);
            }
            else
            {
                GameData.Instance._soundMN.ClickSound(11);
                _ani._texture = _emotionTexture[1];
                _ani.InitTexture();
                SetAnimation(3);

                string toastMessage = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_140"));
                GameData.Instance._uiMN.ToastPopup(toastMessage);
            }
        }
        else
        {
            _ani._texture = _emotionTexture[1];
            _ani.InitTexture();
            SetAnimation(3);
        }

        _emotionAnim.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        if (state)
        {
            ExitClient();
        }
        else
        {
            SetAnimation(1);
        }


        _emotionAnim.SetActive(false);
    }

    /// <summary>
    /// True only if every slot kept matching grill states; an empty list, as for normal customers,
    /// gives true.
    /// </summary>
    public bool SpecialGuestResult()
    {
        bool result = true;
        for (int i = 0; i < _grilledCorrectChk.Count; i++)
        {
            if (!_grilledCorrectChk[i])
            {
                result = false;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// The served path: it reports a special guest's outcome, turns the customer around and leaves
    /// without the timeout penalty, keeping purchaseCount.
    /// </summary>
    public void ExitClient()
    {
        GameData.Instance._gm.ChallengeModeEnd();

        if (_specialGuest)
        {
            for (int i = 0; i < GameData.Instance._orderMN._sClassDesignIndex.Count; i++)
            {
                // The position of the guest's type in _sClassDesignIndex selects the matching
                // entry of _sClassIndex.
                if (type == GameData.Instance._orderMN._sClassDesignIndex[i])
                {
                    GameData.Instance._uiMN.SpecialGuestResult(GameData.Instance._orderMN._sClassIndex[i], SpecialGuestResult());
                    break;
                }
            }
        }

        _emotionAnim.SetActive(false);
        BackWalk();
        EndWaitClient(false);
    }

    /// <summary>
    /// Serves one fish that is not the last. It extends patience, adds the fish's cost, taste and
    /// grill state to the running totals, pops it from the kitchen stack and saves.
    /// </summary>
    public void RemoveOneGrilledFish()
    {
        // Each fish adds 20% of the full patience, capped at waitingTime; for example, waitingTime
        // 30 adds 6 seconds. A special guest's challenge timer is cut by the same amount.
        remainTime += waitingTime * 0.2f;

        if (_specialGuest)
        {
            GameData.Instance._gm._challengeModeTimer -= waitingTime * 0.2f;
        }

        if (remainTime > waitingTime)
        {
            remainTime = waitingTime;
        }

        purchaseCost += CalculateSellCost(GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState);
        purchaseCost += GameData.Instance._kitchenMN._grilledFishStack[0]._price;

        tasteAvr += GameData.Instance._kitchenMN._grilledFishStack[0].GetComponent<Fish>()._taste;

        _totalGrilledState += GameData.Instance._kitchenMN._grilledFishStack[0]._grilledState;

        GameData.Instance._kitchenMN._grilledFishStack.Remove(GameData.Instance._kitchenMN._grilledFishStack[0]);

        GameData.Instance._playerData._grilledFishData.Remove(0);

        GameData.Instance._playerData._grilledFishData.Clear();
        for (int i = 0; i < GameData.Instance._kitchenMN._grilledFishStack.Count; i++)
        {
            Fish _grilledFish = GameData.Instance._kitchenMN._grilledFishStack[i].GetComponent<Fish>();
            GameData.Instance._grilledFishData.type = _grilledFish._type;
            GameData.Instance._grilledFishData.grilledState = _grilledFish._grilledState;
            GameData.Instance._grilledFishData.price = _grilledFish._price;

            GameData.Instance._playerData._grilledFishData.Add(i, GameData.Instance._grilledFishData);
        }

        purchaseCount--;

        _orderMN.SaveOrderData();

    }

    /// <summary>
    /// Called on the departing customer after it has left the order list. It renumbers the rest 0
    /// to n-1, fixes the selection, then starts this customer's walk to the exit.
    /// </summary>
    public void ReArrange(bool waitEndChk)
    {
        for(int i = 0; i < GameData.Instance._orderMN._currentOrderList.Count; i++)
        {
            OrderObj _order = _orderMN._currentOrderList[i].GetComponent<OrderObj>();
            _order.ReArrangeDone(i);
        }

        // On a timeout the selection follows _currentOrderObj, whose listOrder ReArrangeDone has
        // just updated. Otherwise the first customer in line is selected, if there is one.
        if (waitEndChk)
        {
            GameData.Instance._currentSelectClientOrder = _orderMN._currentOrderObj.listOrder;
        }
        else
        {
            if (_orderMN._currentOrderList.Count > 0)
            {
                _orderMN._currentOrderObj = _orderMN._currentOrderList[0].GetComponent<OrderObj>();
                GameData.Instance._currentSelectClientOrder = 0;
            }
        }

        _clientMoveState = ClientMoveState.exit;
    }

    public void ReArrangeDone(int order)
    {
        // The selection check must come before listOrder is overwritten. For example, a selected
        // customer at index 2 that becomes index 1 keeps the selection, now at 1.
        if (GameData.Instance._currentSelectClientOrder == listOrder)
        {
            _orderMN._currentOrderObj = this;
            GameData.Instance._currentSelectClientOrder = order;
        }

        listOrder = order;

        // Customers still walking in read the new listOrder through moveToFirst, so only arrived
        // ones need changeOrder.
        if (_arrivedChk)
        {
            _clientMoveState = ClientMoveState.changeOrder;
        }

    }

    public void SpecialGuestExplainTrigger()
    {
        // Only shown until the player has seen it, and only for customers in slots 0 to 4.
        if (_specialGuest && GameData.Instance._playerData._specialGuestExplain == false && listOrder <= 4)
        {
            GameData.Instance._currentSelectClientOrder = listOrder;
            _orderMN._currentOrderObj = this;
            GameData.Instance._uiMN.specialGuestExplainCount = 0;
            GameData.Instance._uiMN.SpecialGuestExplain();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Makes this customer the target of serving. Outside challenge mode, a special guest also
    /// opens its popup.
    /// </summary>
    public void SelectCurrentClient()
    {
        GameData.Instance._currentSelectClientOrder = listOrder;
        _orderMN._currentOrderObj = this;

        if(_specialGuest && _orderMN._nowChallengeMode == false)
        {
            for (int i = 0; i < GameData.Instance._orderMN._sClassDesignIndex.Count; i++)
            {
                if (type == GameData.Instance._orderMN._sClassDesignIndex[i])
                {
                    GameData.Instance._uiMN.OpenSpecialGuestPopup(this, GameData.Instance._orderMN._sClassIndex[i], type);
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Only states -1 and 0 get label text; any other state gets none.
    /// </summary>
    public string GrilledStateToLabel(int grillState)
    {
        string _state = string.Empty;

        switch (grillState)
        {


            case -1:
                _state = Localization.Get("GRILL_RARE");
                break;
            case 0:
                _state = Localization.Get("GRILL_MEDIUM");
                break;

        }

        return _state;
    }

    /// <summary>
    /// Price scales by quarters of _currentSellCount: state 0 gets full price, -1 gets 75%, -2 gets
    /// 50%, -3 gets 25%, and -4 or any other state gets 0. For example, a count of 90 at state -1
    /// gives (int)67.5, which is 67.
    /// </summary>
    public int CalculateSellCost(int grilledState)
    {
        int sellCost = 0;

        switch (grilledState)
        {
            case 0:
                sellCost = GameData.Instance._currentSellCount;
                break;
            case -1:
                sellCost = (int)(GameData.Instance._currentSellCount * 0.75f);
                break;
            case -2:
                sellCost = (int)(GameData.Instance._currentSellCount * 0.5f);
                break;
            case -3:
                sellCost = (int)(GameData.Instance._currentSellCount * 0.25f);
                break;
            case -4:
                sellCost = 0;
                break;
        }

        return sellCost;
    }

    /// <summary>
    /// Called when the exit walk finishes: it saves the queue, then pools this object.
    /// </summary>
    public void RemoveClient()
    {
        GameData.Instance._orderMN.SaveOrderData();
        ResetClient();
    }

    /// <summary>
    /// Puts the object back into the pool parent, inactive and set to moveToFirst for its next
    /// GetInfo. Result objects are destroyed and the order totals zeroed.
    /// </summary>
    public void ResetClient()
    {
        _clientMoveState = ClientMoveState.moveToFirst;
        purchaseCount = 0;
        _dontBuy = false;
        remainTime = 0;
        _arrivedChk = false;
        _infoReset = true;
        GameData.Instance._orderMN._currentOrderList.Remove(gameObject);
        gameObject.SetActive(false);
        transform.parent = GameData.Instance._orderMN._clientPoolParent;
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localScale = new Vector3(1, 1, 1);

        for(int i = 0; i < _resultObj.Count; i++)
        {
            if(_resultObj[i] != null)
            {
                Destroy(_resultObj[i]);
            }
        }
        ResetBuffEffect();
        _resultObj.Clear();

    }

    /// <summary>
    /// waitEnd is true for a timeout: the -10 reputation penalty applies unless _notPenalty, and
    /// remaining purchases are cancelled. Served customers pass false and keep their count.
    /// </summary>
    public void EndWaitClient(bool waitEnd = true)
    {
        // SetParent keeps the world position by default, so the exit walk starts from where the
        // customer stands. The negative x scale mirrors it to face the exit.
        transform.SetParent(_orderMN._exitPoint);

        transform.localScale = new Vector3(-1, 1, 1);
        _dontBuy = false;
        _leaveClient = true;
        GameData.Instance._orderMN._currentOrderList.Remove(gameObject);

        if (waitEnd)
        {
            if (_notPenalty == false)
            {
                GameData.Instance._famousMN.CalculatePlayerFameous(-10);
                Debug.Log("명성치 감소");
            }

            purchaseCount = 0;
        }
        ReArrange(waitEnd);

    }

    /// <summary>
    /// Creates the character animation on first use and reuses it afterwards. Its local position is
    /// reset each time, because Instantiate treats the given position as world space.
    /// </summary>
    public void SetAnimation(int state)
    {
        if(currentAnim == null)
        {
            currentAnim = Instantiate(_clientAnim, new Vector3(0f, 22f, 0f), Quaternion.identity, transform);

            currentAnim.GetComponent<SpriteAnim>()._texture = GameData.Instance._staffMN._characterTexture[type];
            currentAnim.GetComponent<SpriteAnim>().InitTexture();
        }

        currentAnim.transform.localPosition = new Vector3(0, 22, 0);
        currentAnim.transform.localScale = new Vector3(1, 1, 1);

        currentAnim.GetComponent<SpriteAnim>().InitAnimation(state);
    }

    /// <summary>
    /// Hides the bubble, mirrors the sprite, plays animation 4 and applies _backColor for the walk
    /// out.
    /// </summary>
    public void BackWalk()
    {
        _showClientInfo[0].SetActive(false);

        currentAnim.transform.localScale = new Vector3(-1, 1, 1);
        currentAnim.GetComponent<SpriteAnim>().InitAnimation(4);
        UI2DSprite _clientAnim = currentAnim.GetComponent<SpriteAnim>()._anim.GetComponent<UI2DSprite>();
        _clientAnim.color = _backColor;
    }

    /// <summary>
    /// The timeout path: it shows the unhappy face and stops acceptance at once, so Update stops
    /// counting and returns fish in flight. After one real-time second it runs the penalising
    /// EndWaitClient.
    /// </summary>
    public IEnumerator WaitEnd()
    {
        _emotionAnim.SetActive(true);
        _emotionAnim.GetComponent<SpriteAnim>()._texture = _emotionTexture[1];
        _emotionAnim.GetComponent<SpriteAnim>().InitTexture();
        SetAnimation(3);

        _dontBuy = false;
        _leaveClient = true;

        // Realtime wait, so the customer still leaves while timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);

        if (_specialGuest)
        {
            GameData.Instance._gm.ChallengeModeEnd();
        }

        BackWalk();
        EndWaitClient();

        _emotionAnim.SetActive(false);
    }
}
