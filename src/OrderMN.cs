/*
 * Spawns, saves and restores customer orders. Update counts time while loading state is 4, fewer
 * than 10 orders exist and challenge mode is off, and calls AddOrderObj once the timer passes a
 * delay made from several multipliers. AddOrderObj rolls either an ordinary client or a special
 * guest from the current fame data, takes an OrderObj from a premade pool and appends it to
 * _currentOrderList. SaveOrderData writes ordinary orders into player data, and the InitClient
 * coroutine rebuilds them from there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderMN : MonoBehaviour
{
    /// <summary>
    /// Active client objects in arrival order. Each order's listOrder is its index at the moment it
    /// was added, and Update stops spawning once 10 are present.
    /// </summary>
    public List<GameObject> _currentOrderList = new List<GameObject>();
    public CollectionMN _collectionMN;
    public OrderObj _currentOrderObj;

    public GameObject _orderObjPrefab;

    public List<Transform> _clientWaitingPoint = new List<Transform>();

    public Transform _clientParent;
    public Transform _exitPoint;
    public Transform _exitPosition;

    public UIScrollView _scroll;
    public UIGrid _grid;

	public List<string> _clientTitle = new List<string>();

    public List<int> _orderCount = new List<int>();
    public List<int> _orderCount_Max = new List<int>();

    public List<float> _waitingTimer = new List<float>();
    public List<float> _waitingTimer_Max = new List<float>();
    
    public List<int> _skillPoint = new List<int>();

    public List<int> _tasteSensitive = new List<int>();

    public List<int> _rewardGold = new List<int>();

    /// <summary>
    /// Keys of special-guest records in player data; SpecialGuestInfo makes sure each has an entry.
    /// </summary>
    public List<int> _sClassIndex = new List<int>();
    /// <summary>
    /// Texture indexes reserved for special guests. OrderTexture rerolls to avoid them for ordinary
    /// clients.
    /// </summary>
    public List<int> _sClassDesignIndex = new List<int>();

    /// <summary>
    /// Premade client objects that OrderListChk reuses instead of instantiating new ones.
    /// </summary>
    public List<GameObject> _clientWaitingPool = new List<GameObject>();

    public Transform _clientPoolParent;

    /// <summary>
    /// Delay multiplier, 0.8 while _dailyChk is set and 1 otherwise.
    /// </summary>
    public float _timerForDayAndNight = 1;
    public float _saveTimerLimit;

    public float _timerLimit;
    public float _respawnDelay;

    public float _timer;
    private float _saveTimer;

    public bool _nowChallengeMode;

    /// <summary>
    /// Delay multiplier from the manager buff, recomputed each frame in Update.
    /// </summary>
    public float _mValue;
    
    void Awake()
    {
        GameData.Instance._orderMN = this;
    }

    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so this picks 10 to 19.
        _timerLimit = Random.Range(10, 20);
    }

    public void TimerReset()
    {
        _timer = 0;
    }

    void Update()
    {
        if (GameData.Instance._gameLoadingState == 4)
        {
            if (_currentOrderList.Count < 10 && _nowChallengeMode == false)
            {
                _timer += Time.deltaTime;
                // A factor of 0.8 makes clients arrive 20% sooner while _dailyChk is set.
                _timerForDayAndNight = (GameData.Instance._gm._dailyChk == true ? 0.8f : 1);

                GameData.Instance._uiMN._labelList[24].text = _respawnDelay.ToString();

                // Treats ManagerResult(2) as a percentage; for example, 10 gives 0.9.
                _mValue = 1 - (GameData.Instance._staffBuffMN.ManagerResult(2) * 0.01f);

                // Example: a base delay of 10, a daily factor of 0.8, a skin factor of 1, _mValue
                // of 0.9 and a fever factor of 1 spawn a client every 7.2 seconds. The timer
                // resets only when an order is added.
                if (_timer > (GameData.Instance._currentClientComeDelay * _timerForDayAndNight * GameData.Instance._storeMN.StoreSkin_Skill2() * _mValue * GameData.Instance._feverTimer))
                {
                    AddOrderObj();
                    _timer = 0;
                }
            }
        }
    }

    public void GiveUpSpecialGuest()
    {
        OrderObj order = _currentOrderList[GameData.Instance._currentSelectClientOrder].GetComponent<OrderObj>();
        order.TimerZero();
    }

    public void EndChallengeMode()
    {
        GameData.Instance._uiMN.CloseAllPopup();
        _nowChallengeMode = false;
    }

    public int OrderTexture()
    {
        // After each reroll, setting i to -1 makes the loop rescan the reserved list from index 0,
        // so the returned value matches no reserved entry.
        int value = Random.Range(0, GameData.Instance._staffMN._characterTexture.Count);

        for (int i = 0; i < _sClassDesignIndex.Count; i++)
        {
            if (value == _sClassDesignIndex[i])
            {
                value = Random.Range(0, GameData.Instance._staffMN._characterTexture.Count);
                i = -1;
            }
        }

        return value;
    }

    public void SpecialGuestInfo()
    {
        // Creates the dictionary if the saved data had none. Existing entries keep their trust
        // level; only missing indexes are added at level 0.
        if (GameData.Instance._playerData._specialGuestData == null)
        {
            GameData.Instance._playerData._specialGuestData = new Dictionary<int, GameData.SpecialGuest>();
        }

        for (int i = 0; i < _sClassIndex.Count; i++)
        {
            if (!GameData.Instance._playerData._specialGuestData.ContainsKey(_sClassIndex[i]))
            {
                // GameData._specialGuest is a struct, so each entry added is a copy of the values
                // set for it.
                GameData.Instance._specialGuest.index = _sClassIndex[i];
                GameData.Instance._specialGuest.trustLevel = 0;
                GameData.Instance._playerData._specialGuestData.Add(_sClassIndex[i], GameData.Instance._specialGuest);
            }
        }
    }

    /// <summary>
    /// Returns true, blocking special guests, during the tutorial, during fever, or while a special
    /// guest is already in the list. As a result, AddOrderObj adds at most one special guest at a
    /// time.
    /// </summary>
    public bool SpecialGuestChk()
    {
        bool blocked = false;

        if (GameData.Instance._isNowTutorial == false)
        {
            if (GameData.Instance._gm._feverStartChk == false)
            {
                for (int i = 0; i < _currentOrderList.Count; i++)
                {
                    if (_currentOrderList[i].GetComponent<OrderObj>()._specialGuest == true)
                    {
                        blocked = true;
                        break;
                    }
                }
            }
            else
            {
                blocked = true;
            }
        }
        else
        {
            blocked = true;
        }

        return blocked;
    }

    public void AddOrderObj()
    {
        int assignedTexture = 0;

        int currentFame = GameData.Instance._playerData.playerFameLevel;

        GameData.FameData fameData = GameData.Instance._fameDataDic[currentFame];

        List<int> fishTypeList = new List<int>();
        List<int> fishCountList = new List<int>();

        float waitingTime = 0;

        // The float overload returns a value in [0, 1]. A client is ordinary when the roll is at
        // least typeOrderRate or special guests are blocked.
        float tempForCharacter = Random.Range(0, 1.0f);

        // The int overload excludes the maximum, so the count runs from 1 to maxOrder inclusive.
        int tempForOrderCount = Random.Range(1, fameData.maxOrder + 1);

        if (tempForCharacter >= fameData.typeOrderRate || SpecialGuestChk() == true)
        {
            assignedTexture = OrderTexture();

            fishTypeList.Add(0);
            fishCountList.Add(tempForOrderCount);
        }
        else
        {
            int classCharacter = Random.Range(0, _sClassDesignIndex.Count);
            assignedTexture = _sClassDesignIndex[classCharacter];

            List<int> fishIndexTemp = new List<int>();

            // The candidates are the first fishTypeRange + 1 entries of _fishIndexList. Each pick
            // is removed, so the maxTypeCount chosen types are distinct, and this needs
            // maxTypeCount to be at most fishTypeRange + 1. Every type gets maxCreadit as its
            // count.
            for (int i = 0; i < fameData.fishTypeRange + 1; i++)
            {
                fishIndexTemp.Add(_collectionMN._fishIndexList[i]);
            }

            int tempTypeCount = fameData.maxTypeCount;
            for (int i = 0; i < tempTypeCount; i++)
            {
                int randomFish = Random.Range(0, fishIndexTemp.Count);
                fishTypeList.Add(fishIndexTemp[randomFish]);

                int fishCount = fameData.maxCreadit;
                fishCountList.Add(fishCount);
                fishIndexTemp.Remove(fishIndexTemp[randomFish]);
            }
        }

        float adjustValue = GameData.Instance._playerData.playerFameLevel * 0.5f;
        // Example: fame level 4 gives an adjustment of 2, so the base is 23 to 28. Three items add
        // 15 and a manager result of 10 adds 5, for 43 to 48 seconds. The item term uses
        // tempForOrderCount even for special guests.
        waitingTime = Random.Range(25 - adjustValue, 30 - adjustValue) + (tempForOrderCount * 5) + (GameData.Instance._staffBuffMN.ManagerResult(2) * 0.5f);

        if (GameData.Instance._isNowTutorial == true)
        {
            waitingTime = 40;
        }

        // Captured before Add, so listOrder equals the client's position in _currentOrderList.
        int tempNumber = _currentOrderList.Count;

        GameObject clientObj = OrderListChk();
        clientObj.transform.parent = _clientParent;
        OrderObj onlyOrder = clientObj.GetComponent<OrderObj>();

        bool isDefault = true;

        if (fishTypeList.Count > 1 || fishTypeList[0] != 0)
        {
            isDefault = false;
            onlyOrder._specialGuest = true;
        }
        else
        {
            isDefault = true;
            onlyOrder._specialGuest = false;
        }

        onlyOrder._orderMN = this;
        onlyOrder.listOrder = tempNumber;
        // The same waitingTime is passed as both full and remaining time because this is a new
        // client. Taste starts at 0 and the price comes from the current sell cost.
        onlyOrder.GetInfo(assignedTexture, waitingTime, 0, GameData.Instance._taxMN._currentSellCost, fishTypeList, fishCountList, waitingTime, string.Empty);

        // The first client in an empty list becomes the current order.
        if (_currentOrderList.Count == 0)
        {
            _currentOrderObj = onlyOrder;
        }

        clientObj.transform.localScale = new Vector3(1, 1, 1);

        _currentOrderList.Add(clientObj);

        // Only ordinary clients trigger a save, since SaveOrderData stores only those.
        if (isDefault == true)
        {
            SaveOrderData();
        }
    }

    public GameObject OrderListChk()
    {
        // Returns the first pooled object whose _infoReset is true, activated and ready for
        // GetInfo.
        int freeIndex = 0;
        for (int i = 0; i < _clientWaitingPool.Count; i++)
        {
            if (_clientWaitingPool[i].GetComponent<OrderObj>()._infoReset == true)
            {
                freeIndex = i;
                break;
            }
        }

        GameObject client = _clientWaitingPool[freeIndex];
        client.SetActive(true);
        
        return client;
    }

    public void ChallengeModeStart()
    {
        // Setting _nowChallengeMode stops spawning in Update. Ordinary clients leave without
        // penalty, while special guests stay.
        GameData.Instance._kitchenMN.AllOvenEmpty(true);
        _nowChallengeMode = true;
        AllClientExit();
    }

    public void AllClientExit()
    {
        for (int i = 0; i < _currentOrderList.Count; i++)
        {
            if (_currentOrderList[i].GetComponent<OrderObj>()._specialGuest == false)
            {
                _currentOrderList[i].GetComponent<OrderObj>().ExitClientNotPenalty();
            }
        }

        GameData.Instance._uiMN.CloseAllPopup();
    }

    public void SaveOrderData()
    {
        // The dictionary is rebuilt from scratch and keyed by list position, so positions of
        // special guests are left as gaps.
        GameData.Instance._playerData._clientDataList.Clear();

        for (int i = 0; i < _currentOrderList.Count; i++)
        {
            OrderObj order = _currentOrderList[i].GetComponent<OrderObj>();

            if (order._specialGuest == false)
            {
                // _clientData is a struct, so each entry added is a copy of the values filled in
                // for its order.
                GameData.Instance._clientData.gold = order.gold;
                GameData.Instance._clientData.type = order.type;
                GameData.Instance._clientData.purhcaseCount = order.purchaseCount;
                GameData.Instance._clientData.remainWatingTime = order.remainTime;
                GameData.Instance._clientData.taste = order.taste;
                GameData.Instance._clientData.waitingTime = order.waitingTime;
                GameData.Instance._clientData.orderType_0 = order.orderTypeCount[0];
                if (order.orderTypeCount.Count > 1)
                {
                    GameData.Instance._clientData.orderType_1 = order.orderTypeCount[1];
                }
                if (order.orderTypeCount.Count > 2)
                {
                    GameData.Instance._clientData.orderType_2 = order.orderTypeCount[2];
                }
                GameData.Instance._clientData.orderCount_0 = order.orderCount[0];
                if (order.orderCount.Count > 1)
                {
                    GameData.Instance._clientData.orderCount_1 = order.orderCount[1];
                }
                if (order.orderCount.Count > 2)
                {
                    GameData.Instance._clientData.orderCount_2 = order.orderCount[2];
                }
                // Only three type/count slots are stored. orderTypeCount records how many of them
                // are meaningful, and InitClient reads only that many.
                GameData.Instance._clientData.orderTypeCount = order.orderTypeCount.Count;
                
                GameData.Instance._playerData._clientDataList.Add(i, GameData.Instance._clientData);
            }
        }

        GameData.Instance.SaveData();
        GameData.Instance._uiMN.UIApply();
    }
    
    public IEnumerator InitClient()
    {
        if (GameData.Instance._playerData._clientDataList == null)
        {
            GameData.Instance._playerData._clientDataList = new Dictionary<int, GameData.ClientData>();
        }

        // With saved data, the current clients are reset and the list is cleared before keys 0 to
        // 9 are restored.
        if (GameData.Instance._playerData._clientDataList.Count != 0)
        {
            for (int i = 0; i < _currentOrderList.Count; i++)
            {
                _currentOrderList[i].GetComponent<OrderObj>().ResetClient();
            }

            _currentOrderList.Clear();

            for (int i = 0; i < 10; i++)
            {
                if (GameData.Instance._playerData._clientDataList.ContainsKey(i))
                {
                    if (_currentOrderList.Count <= 10)
                    {
                        int tempNumber = _currentOrderList.Count;

                        GameObject clientObj = OrderListChk();

                        List<int> tempType = new List<int>();
                        List<int> tempCount = new List<int>();

                        int tempTypeCount = GameData.Instance._playerData._clientDataList[i].orderTypeCount;

                        tempType.Add(GameData.Instance._playerData._clientDataList[i].orderType_0);
                        if (tempTypeCount > 1)
                        {
                            tempType.Add(GameData.Instance._playerData._clientDataList[i].orderType_1);
                        }
                        if (tempTypeCount > 2)
                        {
                            tempType.Add(GameData.Instance._playerData._clientDataList[i].orderType_2);
                        }

                        tempCount.Add(GameData.Instance._playerData._clientDataList[i].orderCount_0);
                        if (tempTypeCount > 1)
                        {
                            tempCount.Add(GameData.Instance._playerData._clientDataList[i].orderCount_1);
                        }
                        if (tempTypeCount > 2)
                        {
                            tempCount.Add(GameData.Instance._playerData._clientDataList[i].orderCount_2);
                        }

                        clientObj.transform.parent = _clientParent;

                        // Entries whose first count is 0 or less are dropped from the save and
                        // their pool object is reset instead of shown.
                        if (tempCount[0]>0)
                        {
                            OrderObj onlyOrder = clientObj.GetComponent<OrderObj>();
                            onlyOrder._orderMN = this;
                            onlyOrder.listOrder = tempNumber;
                            // Staggers each restored client's appearance by 0.5 seconds per saved
                            // key.
                            onlyOrder._firstDelayTime = i * 0.5f;
                            onlyOrder.GetInfo(GameData.Instance._playerData._clientDataList[i].type, GameData.Instance._playerData._clientDataList[i].waitingTime,
                                GameData.Instance._playerData._clientDataList[i].taste, GameData.Instance._playerData._clientDataList[i].gold, tempType, tempCount,
                                GameData.Instance._playerData._clientDataList[i].remainWatingTime, _clientTitle[0]);

                            // The first restored client becomes the current order, as in
                            // AddOrderObj.
                            if (tempNumber == 0)
                            {
                                _currentOrderObj = onlyOrder;
                            }

                            clientObj.transform.localScale = new Vector3(1, 1, 1);

                            _currentOrderList.Add(clientObj);
                        }
                        else
                        {
                            clientObj.GetComponent<OrderObj>().ResetClient();
                            GameData.Instance._playerData._clientDataList.Remove(i);
                        }
                    }
                    else
                    {
                        GameData.Instance._playerData._clientDataList.Remove(i);
                    }
                }

                // Real-time waits let restoration continue while the time scale is 0.
                yield return new WaitForSecondsRealtime(0.2f);
            }
        }
        
        // Runs whether or not any client was restored, so special-guest records always exist
        // afterwards.
        SpecialGuestInfo();

        yield return null;
    }
}
