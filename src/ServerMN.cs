using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single scene component that owns every request to the server. Popups opened here name their
/// callbacks as strings (QuitGame, ServerLoadFail, UpdateLink, BlackList, ExitGame) together with
/// this gameObject, so renaming one of those methods means changing the matching string as well.
/// </summary>
public class ServerMN : MonoBehaviour
{
    // Global
    public string _gameVersion_One, _gameVersion_And, _gameVersion_Ios, _iosVer;
    /// <summary>
    /// _url is the base of every main-server path built below and is joined with paths that start
    /// with "/". _globalServerUrl is used only by PostReceipt_Global, which appends "v3/..." with
    /// no slash, so it must end in a slash.
    /// </summary>
    public string _url, _solvinixServerUrl, _taiwanServerUrl, _globalServerUrl;

    /// <summary>
    /// Start chooses _uuid: _testUuid when _debugChk is on, otherwise
    /// SystemInfo.deviceUniqueIdentifier. It is the device identity sent by the name save, the
    /// device check and add, and the global receipt check.
    /// </summary>
    public string _uuid, _testUuid;
    public bool _debugChk;
    public UIInput _nameInput;
    public UIMN _uiMN;


    // Notification

    public bool _debugType;
    /// <summary>
    /// Read only while _debugType is on. NoticeTypeChk then accepts exactly the notices whose
    /// NotifyType equals this value and ignores the store rule.
    /// </summary>
    public int _notifyType;

    // Rank
    public GameObject _rankObj, _rankObj_Other;
    public Transform _rankParent;
    public UIScrollView _rankView;
    public UIGrid _rankGrid;
    /// <summary>
    /// Rank rows currently instantiated under _rankParent. GetRankTop100 reuses them in place when
    /// a refresh returns the same count of at least 100, and rebuilds them otherwise.
    /// </summary>
    public List<GameObject> _rankList = new List<GameObject>();
    public UILabel _myRank;
    public UILabel _updateTime, _nextUpdateTimer;
    /// <summary>
    /// _updateTimer counts down in Update from _updateTimerLimit seconds. When it drops below zero,
    /// updateChk is set again, so the next ShowRankTop refetches instead of reopening the cached
    /// list.
    /// </summary>
    public float _updateTimer, _updateTimerLimit;
    /// <summary>
    /// Clock time of the last rank refresh followed by a localized suffix, shown in _updateTime.
    /// </summary>
    public string updateTimer;
    public bool timerChk;
    /// <summary>
    /// Gate for ShowRankTop. It is true when the next tap should fetch, and ShowRankTop clears it
    /// when a fetch starts.
    /// </summary>
    public bool updateChk;

    // Reward
    public UIScrollView _rewardScroll;
    public UIGrid _rewardGrid;
    public GameObject _rewardObj, _rewardObjGlobal;
    public UIInput _recommandCode;
    public GameObject _rewardCountObj;
    public UILabel _rewardCountLabel;
    /// <summary>
    /// The reward throttle mirrors the rank one. Unlike the rank timer, the reward countdown
    /// refetches the list itself when it expires.
    /// </summary>
    public bool rewardTimerChk, rewardUpdateChk;
    public float rewardTimer, rewardTimerLimit;
    /// <summary>
    /// Reward rows shown in _rewardGrid. ShowRewardList rebuilds them from the server, FirstReward
    /// can append one local row, and ReposRewardList renumbers them after a removal.
    /// </summary>
    public List<GameObject> _rewardObjList = new List<GameObject>();
    public UILabel _rewardCode;
    public GameObject _recommandObj, _newMessageObj, _shareObj;
    public BoxCollider _inputBoxCollider;
    public string test, list;

    private void Awake()
    {
        // Awake runs before any Start for objects loaded with the scene, so other components can
        // reach this instance through GameData.Instance._serverMN from their own Start.
        GameData.Instance._serverMN = this;
    }

    // Use this for initialization
    void Start ()
    {
        // Every device-level request uses _uuid in its URL or form, so it has to be chosen before
        // those coroutines run.
        _uuid = (_debugChk) ? _testUuid : SystemInfo.deviceUniqueIdentifier;
        timerChk = false;
        // Both gates start open and both countdowns start stopped, so the first opening of the
        // rank panel and of the reward panel always fetches.
        updateChk = true;
        rewardTimerChk = false;
        rewardUpdateChk = true;
    }

    // Update is called once per frame
    void Update ()
    {
        if (timerChk)
        {
            // Time.unscaledDeltaTime ignores Time.timeScale, so this countdown keeps running even
            // after ServerLoadFail sets timeScale to 0.
            _updateTimer -= Time.unscaledDeltaTime;
            // Rewritten every frame so the label shows the remaining time, for example "2" minutes
            // "5" seconds at 125.4 seconds left.
            _nextUpdateTimer.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RANK_UPDATE"), Timer(_updateTimer));

            if (_updateTimer < 0)
            {
                // Restarting at the full limit keeps the timer cycling. The clock label and
                // updateChk are refreshed so the next panel open fetches fresh ranks.
                _updateTimer = _updateTimerLimit;
                updateTimer = System.DateTime.Now.ToString() + Localization.Get("UI_TITLE_192");
                _updateTime.text = updateTimer;
                updateChk = true;
            }
        }

        if(rewardTimerChk)
        {
            // Runs only after ShowReward has started the reward cycle, and it is never turned off
            // again here.
            rewardTimer -= Time.unscaledDeltaTime;

            if(rewardTimer < 0)
            {
                // A quiet refresh with loading false: no loading spinner, and firstEnterSocialBtn
                // is left alone. rewardUpdateChk reopens so the next ShowReward fetches as well.
                StartCoroutine(ShowRewardList(false));
                rewardTimer = rewardTimerLimit;
                rewardUpdateChk = true;
            }
        }
    }

   /// <summary>
   /// Formats a countdown in seconds as localized minutes and seconds. For 125.4, 125.4 % 60 gives
   /// 5.4, (125.4 - 5.4) / 60 gives 2, and (int)5.4 gives 5, so the result is "2" MINUTE "5"
   /// SECOND. Values of 60 or less use the whole-number "N0" format only, so 42.6 becomes "43"
   /// SECOND and exactly 60 becomes "60" SECOND.
   /// </summary>
   public string Timer(float timer)
    {
        string resultStr = string.Empty;

        if (timer > 60)
        {
            resultStr = int.Parse(((timer - timer % 60 ) / 60f).ToString("N0")) + Localization.Get("MINUTE") + (int)(timer % 60) + Localization.Get("SECOND");
        }
        else
        {
            resultStr = timer.ToString("N0") + Localization.Get("SECOND");
        }

        return resultStr;
    }

    #region 이름 저장

    // 이름 저장
    public void SaveName()
    {
        // A valid nickname is 2 to 7 characters inclusive. "Al" passes and an 8-character name is
        // rejected: the input is cleared and result popup 0 is shown without any request.
        if (_nameInput.value.Length < 2 || _nameInput.value.Length > 7)
        {
            _nameInput.value = string.Empty;
            GameData.Instance._uiMN.ShowInputResultPopup(0);
        }
        else
        {
            // The loading overlay stays up until SaveNameDone finishes. It is turned off there on
            // both the rejected and the accepted reply.
            GameData.Instance._loadingDelay.LoadingOnOff(true);
            StartCoroutine(SaveNameDone());
        }

    }

    // 이름저장
    public IEnumerator SaveNameDone()
    {
        // SystemLanguage.ToString() yields the enum name, such as "Korean" or "English", and that
        // name is what gets sent as the Locale field.
        string countryCode = Application.systemLanguage.ToString();

        if (countryCode == "CN")
            yield break;

        WWWForm formUser = new WWWForm();
        formUser.AddField("nickname", _nameInput.value);
        formUser.AddField("Locale", countryCode);

        // POSTs nickname and Locale to /users/add/{uuid}, so the device id decides which account
        // is named.
        string url = _url + "/users/add/" + _uuid;
        WWW wwwUser = new WWW(url, formUser);

        yield return wwwUser;

        if (wwwUser.error == null || wwwUser.error.Length == 0)
        {
            JsonData nameResult = JsonMapper.ToObject(wwwUser.text);

            // Result 902 means the server refused the name. The input is cleared, popup 1 is shown
            // and the overlay is closed. Every other result counts as accepted.
            if (System.Convert.ToInt32(nameResult["result"].ToString()) == 902)
            {
                _nameInput.value = string.Empty;
                GameData.Instance._uiMN.ShowInputResultPopup(1);
                GameData.Instance._loadingDelay.LoadingOnOff(false);
            }
            else
            {
                // On acceptance the name goes to label 58 and to the player data, the name popup
                // closes, the tutorial flag is set and the game starts. _storeName is copied last
                // from the nickname just stored.
                string name = _nameInput.value;
                _uiMN._labelList[58].text = name;
                GameData.Instance._playerData._nickName = name;
                GameData.Instance._playerData._uuid = _uuid;
                GameData.Instance._uiMN.CloseInputNamePopup();
                GameData.Instance._isNowTutorial = true;
                GameData.Instance._loadingMN.StartGame();
                GameData.Instance._loadingDelay.LoadingOnOff(false);
                GameData.Instance._storeName = GameData.Instance._playerData._nickName;
            }
        }
        else
        {
            // 서버연결 실패
            ServerConnectionErr();
        }
    }


    #endregion
    #region 서버 루프 정보체크
    /// <summary>
    /// Periodic refresh, run strictly in order: post the status, refresh the server settings, then
    /// check the blacklist. Each step waits for the previous one, so a quit prompt raised by a
    /// failed upload is already showing when the later steps run.
    /// </summary>
    public IEnumerator ServerInfoLoop()
    {
        yield return StartCoroutine(UploadLoopInfo());
        yield return StartCoroutine(ServerInfoLoopChk());
        yield return StartCoroutine(BlackListChk());
    }

    public IEnumerator BlackListChk()
    {
        // Uses the same /device/check endpoint as LoadServerData but reacts only to the blacklist
        // result string. Any other result, and any network error, is ignored here.
        string url = _url + "/device/check/" + _uuid;

        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                yield return w;
                JsonData _jsonList = JsonMapper.ToObject(w.text);

                // The result is read as a string because the blacklist reply is text, while other
                // replies carry a number.
                string result = _jsonList["result"].ToString();

                // On a blacklist reply a popup with QuitGame as its callback is shown,
                // _gameLoadingState is reset to 0 and the back key is set to None.
                if (result == "asshole")
                {
                    string titleText = Localization.Get("LOADING_ERR_3");
                    GameData.Instance._uiMN.NoticePopupOpen(0, titleText, this.gameObject, "QuitGame", 0);
                    GameData.Instance._gameLoadingState = 0;
                    GameData.Instance._backKeyMN.None();
                }
            }
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public IEnumerator UploadLoopInfo()
    {
        // Posts playerFameLevel as Level and maxGold as Gold to
        // /users/update/status/{_index}/{_userNum}, so a profile must already be loaded.
        string url = _url + "/users/update/status/" + GameData.Instance._index + "/" + GameData.Instance._userNum;
        WWWForm form = new WWWForm();
        form.AddField("Level", GameData.Instance._playerData.playerFameLevel.ToString());
        form.AddField("Gold", GameData.Instance._playerData.maxGold.ToString());
        WWW w = new WWW(url, form);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);
                // Only result 0 is logged as success. Other results, and an empty body, only log
                // or do nothing and do not stop the loop.
                if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0)
                {
                    Debug.Log("서버에 정보 업로드 성공");
                }
            }
            else
            {
                Debug.Log("서버에 정보 업로드 실패");
            }
        }
        else
        {
            // 정보를 업로드 하지 못하면 앱을 종료
            string titleText = Localization.Get("UI_TITLE_252");
            // In the loop, a network failure ends the session. Data is saved first, and then the
            // popup offers QuitGame.
            GameData.Instance._uiMN.NoticePopupOpen(0, titleText, this.gameObject, "QuitGame", 0);
            GameData.Instance.SaveData();
            GameData.Instance._gameLoadingState = 0;
            GameData.Instance._backKeyMN.None();
        }
    }
    #endregion
    #region 정보 로드 또는 생성

    /// <summary>
    /// The same status upload as UploadLoopInfo, used during LoadServerData. A network failure here
    /// goes to ServerConnectionErr, which sets state 99, instead of showing the quit prompt.
    /// </summary>
    public IEnumerator UploadInfo()
    {
        string url = _url + "/users/update/status/" + GameData.Instance._index + "/" + GameData.Instance._userNum;
        WWWForm form = new WWWForm();
        form.AddField("Level", GameData.Instance._playerData.playerFameLevel.ToString());
        form.AddField("Gold", GameData.Instance._playerData.maxGold.ToString());
        WWW w = new WWW(url, form);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);
                if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0)
                {
                    Debug.Log("서버에 정보 업로드 성공");
                }
            }
            else
            {
                Debug.Log("서버에 정보 업로드 실패");
            }
        }
        else
        {
            ServerConnectionErr();
        }
    }



    public IEnumerator LoadServerData()
    {
        // Reset to 0 so that only ServerInfoChk decides the switch below. VersionChk leaves 0 on a
        // match or sets 990, and any failure there sets 99 through ServerConnectionErr.
        GameData.Instance._serverLoadState = 0;
        yield return StartCoroutine(ServerInfoChk());

        switch (GameData.Instance._serverLoadState)
        {
            // 계속 진행
            case 0:
                // Device lookup by _uuid. The numeric result picks between registering the device,
                // accepting it as known, and loading its profile.
                string url = _url + "/device/check/" + _uuid;

                WWW w = new WWW(url);
                yield return w;

                if (w.error == null || w.error.Length == 0)
                {
                    if (w != null && w.text.Length > 0)
                    {
                        yield return w;

                        JsonData _jsonList = JsonMapper.ToObject(w.text);

                        string result = _jsonList["result"].ToString();

                        if (result != "asshole")
                        {
                            // 991 means the device is unknown, so it is registered at
                            // /device/add/{uuid}/{DeviceNum()}. State becomes 1 whatever numeric
                            // result the add returns, and only a network failure turns it into 99.
                            if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 991)
                            {
                                // No Content
                                string urlDevice = _url + "/device/add/" + _uuid + "/" + DeviceNum();

                                WWWForm form = new WWWForm();
                                // Adds one empty field so the request carries a form body.
                                form.AddField("", "");

                                WWW wDevice = new WWW(urlDevice, form);
                                yield return wDevice;

                                if (wDevice.error == null || wDevice.error.Length == 0)
                                {
                                    JsonData _jsonDeviceList = JsonMapper.ToObject(wDevice.text);

                                    if (System.Convert.ToInt32(_jsonDeviceList["result"].ToString()) == 0)
                                    {
                                        GameData.Instance._serverLoadState = 1;
                                    }
                                    else
                                    {
                                        GameData.Instance._serverLoadState = 1;
                                    }
                                }
                                else
                                {
                                    ServerConnectionErr();
                                }
                            }
                            else if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 993)
                            {
                                // 993 also leads to state 1, but no device is registered.
                                GameData.Instance._serverLoadState = 1;
                            }
                            else if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0)
                            {
                                // Result 0 carries an existing profile: nickname goes to both
                                // _storeName and _titleName, userNo goes to _userNum, and index,
                                // presenter and endorsementCount are read as well.
                                GameData.Instance._storeName = (string)_jsonList["nickname"];
                                GameData.Instance._playerData._titleName = (string)_jsonList["nickname"];
                                GameData.Instance._userNum = (string)_jsonList["userNo"];

                                // The presenter is copied only when the reply's presenter is not
                                // null. Otherwise GameData keeps its previous value, which later
                                // code reads with .Length.
                                if(_jsonList["presenter"] != null)
                                {
                                    GameData.Instance._presenter = _jsonList["presenter"].ToString();
                                }

                                GameData.Instance._uiMN._labelList[63].text = GameData.Instance._userNum;

                                // _index has to be set before UploadInfo and ShowRewardList run,
                                // because both put it into their URLs.
                                GameData.Instance._index = System.Convert.ToInt32(_jsonList["index"].ToString());

                                GameData.Instance._presenterCount =  System.Convert.ToInt32(_jsonList["endorsementCount"].ToString());

                                _uiMN._labelList[64].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_COUNT"), GameData.Instance._presenterCount.ToString());

                                _uiMN._labelList[58].text = GameData.Instance._playerData._titleName;

                                // Uploads the status, then quietly builds the reward list. State
                                // becomes 2 only after both have finished.
                                yield return StartCoroutine(UploadInfo());
                                yield return StartCoroutine(ShowRewardList(false));
                                GameData.Instance._serverLoadState = 2;
                            }

                        }
                        else
                        {
                            BlackList();
                        }

                        // 넘어왔으며 튜토리얼이 아닌 상황
                        if (!GameData.Instance._isNowTutorial)
                        {
                            // Notices load for every reply that was parsed here, new device or
                            // existing profile, unless the tutorial is running.
                            yield return StartCoroutine(NoticeLoad());
                        }
                    }
                    else
                    {
                        // 서버 연결 실패=> 데이터 불능
                        ServerConnectionErr();
                    }
                }
                else
                {
                    ServerConnectionErr();
                }

                // _lastPlayTime must hold UTC ticks for this difference to mean elapsed time.
                // TimeSpan.Seconds is only the seconds component, 0 to 59, so a 125-second gap
                // logs 5.
                long tick = System.DateTime.UtcNow.Ticks - GameData.Instance._playerData._lastPlayTime;
                System.TimeSpan timespan = new System.TimeSpan(tick);

                Debug.Log("재접속까지 걸린 초 " + timespan.Seconds);

                break;

            // 불능일 경우
            case 99:
                // 서버 연결 실패=> 데이터 불능
                ServerConnectionErr();
                break;

            // 990 needs no further step because VersionNotMatch has already opened the update
            // popup while ServerInfoChk ran.
            case 990:
                break;

            case 999:
                break;
            default:
                break;
        }
    }

    // 서버 정보 가져와 판단
    public IEnumerator ServerInfoChk()
    {
        // Reads the server's game-settings list and uses only its first entry.
        string url = _url + "/info/gameData/list";

        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);
                JsonData _listInfo = _jsonList["list"];

                if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0)
                {
                    if (_listInfo.Count > 0)
                    {
                        JsonData _GameDataInfo = _listInfo[0];

                        // Add-if-absent: a key that is already present keeps its earlier value, so
                        // repeated startup loads never overwrite it. ServerInfoLoopChk is the
                        // variant that overwrites.
                        if (!GameData.Instance._serverDataDic.ContainsKey("index"))
                        {
                            GameData.Instance._serverDataDic.Add("index", _GameDataInfo["index"].ToString());
                        }

                        // Runs for i = 1 to 19, so it stores val1 through val19 and never val20.
                        // Each name is looked up in the reply.
                        for (int i = 1; i < 20; i++)
                        {
                            if (!GameData.Instance._serverDataDic.ContainsKey("val" + i))
                            {
                                GameData.Instance._serverDataDic.Add("val" + i, _GameDataInfo["val" + i].ToString());
                            }
                        }

                        if (!GameData.Instance._serverDataDic.ContainsKey("onever"))
                        {
                            GameData.Instance._serverDataDic.Add("onever", _GameDataInfo["onever"].ToString());
                        }

                        if (!GameData.Instance._serverDataDic.ContainsKey("iosver"))
                        {
                            GameData.Instance._serverDataDic.Add("iosver", _GameDataInfo["iosver"].ToString());
                        }

                        if (!GameData.Instance._serverDataDic.ContainsKey("andver"))
                        {
                            GameData.Instance._serverDataDic.Add("andver", _GameDataInfo["andver"].ToString());
                        }

                        if (!GameData.Instance._serverDataDic.ContainsKey("ios"))
                        {
                            GameData.Instance._serverDataDic.Add("ios", _GameDataInfo["ios"].ToString());
                        }

                        // 버전 체크
                        VersionChk();

                        // 신의 축복 정보 갱신
                        GameData.Instance._godBlessMN.GodBlessTimerChk();
                    }

                    // Called for any reply with result 0, even when the list is empty, but never
                    // after a failure.
                    GameData.Instance._adsManager.GetRate();
                }
                else
                {
                    // Every failure branch of this method ends in ServerConnectionErr. That sets
                    // state 99, so LoadServerData skips the device check.
                    ServerConnectionErr();
                }
            }
            else
            {
                ServerConnectionErr();
            }
        }
        else
        {
            ServerConnectionErr();
        }
    }
    #endregion

    #region 서버정보 루프
    // 서버 정보 가져와 판단
    public IEnumerator ServerInfoLoopChk()
    {
        string url = _url + "/info/gameData/list";
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);
                JsonData _listInfo = _jsonList["list"];

                // The loop variant requires result 0 and a non-empty list together, and it
                // overwrites every key so refreshed settings replace the startup ones. Failures
                // are silent here, and neither the version check nor the bless timer runs again.
                if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0 && _listInfo.Count > 0)
                {
                    JsonData _GameDataInfo = _listInfo[0];

                    if (!GameData.Instance._serverDataDic.ContainsKey("index"))
                    {
                        GameData.Instance._serverDataDic.Add("index", _GameDataInfo["index"].ToString());
                    }
                    else
                    {
                        GameData.Instance._serverDataDic["index"] = _GameDataInfo["index"].ToString();
                    }

                    for (int i = 1; i < 20; i++)
                    {
                        if (!GameData.Instance._serverDataDic.ContainsKey("val" + i))
                        {
                            GameData.Instance._serverDataDic.Add("val" + i, _GameDataInfo["val" + i].ToString());
                        }
                        else
                        {
                            GameData.Instance._serverDataDic["val" + i] = _GameDataInfo["val" + i].ToString();
                        }
                    }

                    if (!GameData.Instance._serverDataDic.ContainsKey("onever"))
                    {
                        GameData.Instance._serverDataDic.Add("onever", _GameDataInfo["onever"].ToString());
                    }
                    else
                    {
                        GameData.Instance._serverDataDic["onever"] = _GameDataInfo["onever"].ToString();
                    }

                    if (!GameData.Instance._serverDataDic.ContainsKey("iosver"))
                    {
                        GameData.Instance._serverDataDic.Add("iosver", _GameDataInfo["iosver"].ToString());
                    }
                    else
                    {
                        GameData.Instance._serverDataDic["iosver"] = _GameDataInfo["iosver"].ToString();
                    }

                    if (!GameData.Instance._serverDataDic.ContainsKey("andver"))
                    {
                        GameData.Instance._serverDataDic.Add("andver", _GameDataInfo["andver"].ToString());
                    }
                    else
                    {
                        GameData.Instance._serverDataDic["andver"] = _GameDataInfo["andver"].ToString();
                    }

                    if (!GameData.Instance._serverDataDic.ContainsKey("ios"))
                    {
                        GameData.Instance._serverDataDic.Add("ios", _GameDataInfo["ios"].ToString());
                    }
                    else
                    {
                        GameData.Instance._serverDataDic["ios"] = _GameDataInfo["ios"].ToString();
                    }
                }
                // Runs whenever the body is non-empty, even when the result is not 0.
                GameData.Instance._adsManager.GetRate();
            }
        }
    }
    #endregion
    #region 유아이 연결
    /// <summary>
    /// Marks the load as blacklisted with state 999, sets the back key to None and shows the
    /// LOADING_ERR_3 popup.
    /// </summary>
    public void BlackList()
    {
        GameData.Instance._backKeyMN.None();
        string titleText = Localization.Get("LOADING_ERR_3");
        GameData.Instance._uiMN.NoticePopupOpen(0, titleText, gameObject, "BlackList", 1);
        GameData.Instance._serverLoadState = 999;
    }

    // The first three dot parts in order, e.g. 1.2.3 gives 1002003, so a higher major or minor
    // part counts before the patch part.
    static int VersionNumber(string[] parts)
    {
        return System.Convert.ToInt32(parts[0]) * 1000000 + System.Convert.ToInt32(parts[1]) * 1000 + System.Convert.ToInt32(parts[2]);
    }

    public bool VersionValueChk(string version)
    {
        // Versions may separate their parts with a space, comma, dot, colon or tab, so "1.2.3" and
        // "1,2,3" give the same three parts.
        char[] splitChar = { ' ', ',', '.', ':', '\t' };
        string[] curVersion = version.Split(splitChar);

        // cur is the server's version, passed in from _serverDataDic. The string must have at
        // least three numeric parts for VersionNumber.
        int cur = VersionNumber(curVersion);

        int value = 0;

        bool resultValue = false;

        // The local version is taken from the same _oneStore flag that VersionChk uses to pick the
        // server key, so the two always compare the same store's versions.
        if (GameData.Instance._inappPurchaseMN._oneStore)
        {
            string[] version_one = this._gameVersion_One.Split(splitChar);
            value = VersionNumber(version_one);

            // Passes when the build is at least as new as the server's version. Build 1.3.0
            // (1003000) against server 1.2.9 (1002009) passes. Build 1.2.3 (1002003) against
            // server 1.2.10 (1002010) fails. Minor and patch parts must stay below 1000 to keep
            // this order.
            if (value >= cur)
            {
                resultValue = true;
            }
            else
            {
                resultValue = false;
            }
        }
        else
        {
            string[] version_and = this._gameVersion_And.Split(splitChar);
            value = VersionNumber(version_and);

            if (value >= cur)
            {
                resultValue = true;
            }
            else
            {
                resultValue = false;
            }
        }

        return resultValue;
    }

    /// <summary>
    /// Checks the server's onever value for the _oneStore build and andver otherwise. A pass sets
    /// state 0. A fail goes to VersionNotMatch, which sets 990 and shows the update popup.
    /// </summary>
    public void VersionChk()
    {
        // 원스토어 빌드
        if (GameData.Instance._inappPurchaseMN._oneStore)
        {
            if (VersionValueChk( GameData.Instance._serverDataDic["onever"]))
            {
                GameData.Instance._serverLoadState = 0;
                Debug.Log("버전 일치");
            }
            else
            {
                VersionNotMatch(GameData.Instance._serverDataDic["onever"]);
            }
            // The share object is switched on whatever the version check returns.
            _shareObj.SetActive(true);
        }
        else
        {
            if (VersionValueChk(GameData.Instance._serverDataDic["andver"]))
            {
                GameData.Instance._serverLoadState = 0;
                Debug.Log("버전 일치");
            }
            else
            {
                VersionNotMatch(GameData.Instance._serverDataDic["andver"]);
            }
            _shareObj.SetActive(true);
        }
    }

    // 서버 연결 실패
    public void ServerConnectionErr()
    {
        Debug.Log("애러3");
        // Lets the back key exit, shows LOADING_ERR_0 with ServerLoadFail as its callback, and
        // sets state 99. Many coroutines call this, including reward, coupon and purchase flows,
        // so it can also appear after startup.
        GameData.Instance._backKeyMN.CanExit();
        string titleText = Localization.Get("LOADING_ERR_0");
        _uiMN.NoticePopupOpen(0, titleText, gameObject, "ServerLoadFail", 1);
        GameData.Instance._serverLoadState = 99;
    }

    // 버전 일치 안함
    public void VersionNotMatch(string newVersion)
    {
        GameData.Instance._backKeyMN.None();
        // The message is built from the local Version() and the server's newer version string.
        // UpdateLink is the callback that opens the store page.
        string titleText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOADING_ERR_2"), Version(), newVersion);
        _uiMN.NoticePopupOpen(0, titleText, gameObject, "UpdateLink", 1);
        GameData.Instance._serverLoadState = 990;
    }

    /// <summary>
    /// Uses the same store choice as VersionValueChk, so the version shown in the mismatch message
    /// is the one that was compared.
    /// </summary>
    public string Version()
    {
        string version = string.Empty;

        if (GameData.Instance._inappPurchaseMN._oneStore)
        {
            version = this._gameVersion_One;
        }
        else
        {
            version = this._gameVersion_And;
        }
        return version;
    }

    public void ServerLoadFail()
    {
        _uiMN.CloseAllNoticePopup();
        // Setting timeScale to 0 freezes scaled time for the whole game, while the unscaled
        // countdowns in Update keep running. The back key stays able to exit.
        Time.timeScale = 0;
        GameData.Instance._backKeyMN.CanExit();
    }

    public void UpdateLink()
    {
        string url = StoreLink();

        Application.OpenURL(url);
    }

    /// <summary>
    /// Returns one of three fixed store addresses. The global-build flag is checked first, and only
    /// non-global builds look at _oneStore.
    /// </summary>
    public string StoreLink()
    {
        string url = string.Empty;

        // 해외빌드가 아니냐?
        if (!GameData.Instance._inappPurchaseMN._globalBuildChk)
        {
            if (GameData.Instance._inappPurchaseMN._oneStore)
            {
                url = "http://onesto.re/0000709511";
            }
            else
            {
                url = "https://play.google.com/store/apps/details?id=com.solvinix.GoFish";
            }
        }
        else
        {
            url = "https://app.adjust.com/wkiudb";
        }
        return url;
    }

    /// <summary>
    /// Device type sent to /device/add: 1 when _oneStore is off and 3 when it is on, the same
    /// numbers NoticeTypeChk accepts for each build.
    /// </summary>
    private int DeviceNum()
    {
        int deviceNum = 0;

        if (!GameData.Instance._inappPurchaseMN._oneStore)
        {
            deviceNum = 1;
        }
        else
        {
            deviceNum = 3;
        }

        return deviceNum;
    }

    #endregion

    public void InsertNameTitle()
    {
        // Copies the raw input into the title name with none of the 2–7 length check that SaveName
        // applies.
        GameData.Instance._playerData._titleName = _nameInput.value;
    }

    //// Notice Load
    public IEnumerator NoticeLoad()
    {
        // Creates the saved notice containers when they are null, so the loops below can add to
        // them.
        if (GameData.Instance._playerData._noticeSaveData == null)
        {
            GameData.Instance._playerData._noticeSaveData = new Dictionary<int, GameData.NoticeData>();
        }

        if (GameData.Instance._playerData._noticeSaveDataList == null)
        {
            GameData.Instance._playerData._noticeSaveDataList = new List<int>();
        }

        string url = _url + "/notification/list";

        WWW w = new WWW(url);

        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);
                JsonData _listInfo = _jsonList["list"];

                if (System.Convert.ToInt32(_jsonList["result"].ToString()) == 0)
                {
                    // Both collections are cleared on every successful load, so they hold only
                    // this reply's notices.
                    GameData.Instance._noticeDataDic.Clear();
                    GameData.Instance._noticeIndex.Clear();

                    // With no seen ids saved, every notice that passes the store check is stored,
                    // remembered as seen, and queued for display when its language matches.
                    if (GameData.Instance._playerData._noticeSaveDataList.Count == 0)
                    {
                        for (int i = 0; i < _listInfo.Count; i++)
                        {
                            
                            JsonData _noticeInfo = _listInfo[i];

                            // 1= mk, 3= 원스토어
                            if (NoticeTypeChk(System.Convert.ToInt32(_noticeInfo["NotifyType"].ToString())))
                            {
                                GameData.Instance._noticeData.id = System.Convert.ToInt32(_noticeInfo["id"].ToString());
                                GameData.Instance._noticeData.notifyType = System.Convert.ToInt32(_noticeInfo["NotifyType"].ToString());
                                GameData.Instance._noticeData.contentType = System.Convert.ToInt32(_noticeInfo["ContentType"].ToString());
                                GameData.Instance._noticeData.content = _noticeInfo["Contents"].ToString();
                                GameData.Instance._noticeData.content2 = _noticeInfo["Contents2"].ToString();
                                // Dictionary.Add throws if the reply contains the same id twice.
                                GameData.Instance._noticeDataDic.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()), GameData.Instance._noticeData);
                                GameData.Instance._playerData._noticeSaveDataList.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()));

                                // 국가별 전용 체크
                                if (CountryNoticeChk(GameData.Instance._noticeData.contentType))
                                {
                                    GameData.Instance._noticeIndex.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()));
                                }
                            }
                        }
                    }
                    else 
                    {
                        // With saved ids, each notice is stored, then compared with the saved ids.
                        // Only ids not yet seen stay in _noticeDataDic, are remembered, and are
                        // queued for display when their language matches.
                        for (int i = 0; i < _listInfo.Count; i++)
                        {
                            bool noticeNew = false;

                            JsonData _noticeInfo = _listInfo[i];

                            // 1= mk, 3= 원스토어
                            if (NoticeTypeChk(System.Convert.ToInt32(_noticeInfo["NotifyType"].ToString())))
                            {
                                GameData.Instance._noticeData.id = System.Convert.ToInt32(_noticeInfo["id"].ToString());
                                GameData.Instance._noticeData.notifyType = System.Convert.ToInt32(_noticeInfo["NotifyType"].ToString());
                                GameData.Instance._noticeData.contentType = System.Convert.ToInt32(_noticeInfo["ContentType"].ToString());
                                GameData.Instance._noticeData.content = _noticeInfo["Contents"].ToString();
                                GameData.Instance._noticeData.content2 = _noticeInfo["Contents2"].ToString();
                                GameData.Instance._noticeDataDic.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()), GameData.Instance._noticeData);

                                // noticeNew stays true unless a saved id matches. With saved [3,
                                // 5], an incoming 7 is new, while an incoming 5 breaks out as seen
                                // and is removed again below.
                                for (int k =0; k< GameData.Instance._playerData._noticeSaveDataList.Count; k++)
                                {
                                    if(GameData.Instance._playerData._noticeSaveDataList[k] == System.Convert.ToInt32(_noticeInfo["id"].ToString()))
                                    {
                                        noticeNew = false;
                                        break;
                                    }
                                    else
                                    {
                                        noticeNew = true;
                                    }  
                                }

                                if (noticeNew)
                                {
                                    GameData.Instance._playerData._noticeSaveDataList.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()));

                                    // 국가별 전용 체크
                                    if (CountryNoticeChk(GameData.Instance._noticeData.contentType))
                                    {
                                        GameData.Instance._noticeIndex.Add(System.Convert.ToInt32(_noticeInfo["id"].ToString()));
                                    }
                                }
                                else
                                {
                                    // Removing seen notices leaves _noticeDataDic with only the
                                    // notices this load found for the first time.
                                    GameData.Instance._noticeDataDic.Remove(System.Convert.ToInt32(_noticeInfo["id"].ToString()));
                                }
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log("공지 실패");
                }
            }
            else
            {
                Debug.Log("공지 실패");
            }
        }

    }

    /// <summary>
    /// Shows a notice only when its ContentType matches the device language: Korean 0, English 1,
    /// Japanese 2, ChineseTraditional 3, ChineseSimplified 4. Any other language matches no type,
    /// so those devices get no notices in _noticeIndex.
    /// </summary>
    public bool CountryNoticeChk(int type)
    {
        bool chk = false;
        string str = Application.systemLanguage.ToString();

        switch (str)
        {
            case "Korean":
                if (type == 0)
                {
                    chk = true;
                }
                break;
            case "English":
                if (type == 1)
                {
                    chk = true;
                }
                break;
            case "Japanese":
                if (type == 2)
                {
                    chk = true;
                }
                break;
            case "ChineseTraditional":
                if (type == 3)
                {
                    chk = true;
                }
                break;
            case "ChineseSimplified":
                if (type == 4)
                {
                    chk = true;
                }
                break;

            default:
                break;
        }

        return chk;
    }

    /// <summary>
    /// Accepts NotifyType 1 only on builds where _oneStore is off and type 3 only where it is on.
    /// Every other type is rejected.
    /// </summary>
    public bool NoticeTypeChk(int type)
    {
        bool chk = false;
        switch (type)
        {
            case 1:
                // 원스토어 빌드인지 체크
                if (!GameData.Instance._inappPurchaseMN._oneStore)
                {
                    chk = true;
                }
                break;

            case 3:
                // 원스토어 빌드인지 체크
                if (GameData.Instance._inappPurchaseMN._oneStore)
                {
                    chk = true;
                    Debug.Log("원스토어");
                }
                break;
            default:
                break;
        }

        // When _debugType is on, this overrides the store rule: only type == _notifyType passes.
        // With _notifyType 3, a type-3 notice passes even on a non-_oneStore build.
        if (_debugType)
        {
            if(type == _notifyType)
            {
                chk = true;
            }
            else
            {
                chk = false;
            }
        }
        

        return chk;
    }

    // Coupon
    public IEnumerator CouponChk(string couponCode)
    {
        Debug.Log(couponCode);
        // The coupon code is URL-escaped as UTF-8 so spaces and non-ASCII text survive in the path
        // /coupon/use/{code}/{_index}/{_userNum}.
        string url = _url + "/coupon/use/" + WWW.EscapeURL(couponCode, System.Text.Encoding.GetEncoding("UTF-8")) + "/" + GameData.Instance._index + "/" + GameData.Instance._userNum;

        Debug.Log(url);

        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);

                // Result 0 grants rewardCode × count through ConfirmCouponUse. Any other result
                // code goes to ErrorRespon to be explained.
                int resultValue = System.Convert.ToInt32(_jsonList["result"].ToString());

                if(resultValue == 0)
                {
                    int couponType = System.Convert.ToInt32(_jsonList["rewardCode"].ToString());
                    int couponCount = System.Convert.ToInt32(_jsonList["count"].ToString());
                        
                    GameData.Instance._couponMN.ConfirmCouponUse(couponType, couponCount, true);
                }
                else
                {
                    GameData.Instance._couponMN.ErrorRespon(resultValue);
                }
            }
            else
            {
                ServerConnectionErr();
            }

            // The overlay is closed after both the parsed and the empty-body outcomes.
            GameData.Instance._loadingDelay.LoadingOnOff(false);
        }
        else
        {
            GameData.Instance._uiMN.NoticePopupOpen(0, w.error, null, "CloseAllNoticePopup", 0);
            GameData.Instance._loadingDelay.LoadingOnOff(false);
        }
    }


    #region 랭킹시스템
    // 랭킹 Top보기 버튼 클릭

    public void ShowRankTop()
    {
        // Only one fetch per timer cycle. While updateChk is false the cached list is reopened
        // without a request.
        if(updateChk)
        {
            // SentenceBuild is called with no values here, so the label shows the RANK_UPDATE
            // template until Update fills in the countdown.
            _nextUpdateTimer.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RANK_UPDATE"));
            GameData.Instance._loadingDelay.LoadingOnOff(true);
            StartCoroutine(GetRankTop100());
            updateChk = false;
            timerChk = true;
            // The countdown restarts now, at tap time, not when the fetch finishes.
            _updateTimer = _updateTimerLimit;
            updateTimer = System.DateTime.Now.ToString() + Localization.Get("UI_TITLE_192");
            _updateTime.text = updateTimer;

        }
        else
        {
            GameData.Instance._uiMN.OpenRankList();
        }
    }

    // 랭킹 Top 가져오기
    public IEnumerator GetRankTop100()
    {
        // The player's current status is posted first, and reading the ranking waits one real-time
        // second after that. WaitForSecondsRealtime is unaffected by timeScale.
        yield return StartCoroutine(UploadLoopInfo());
        yield return new WaitForSecondsRealtime(1);

        string url = _url + "/rank/top/100";
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);

                int returnVal = System.Convert.ToInt32(_jsonList["result"].ToString());

                if (returnVal == 0)
                {
                    JsonData _lists = _jsonList["list"];

                    #region 데이터 갯수 비교
                    // 현재 갯수가 100개 이하일 때

                    if (_rankList.Count < 100 || _lists.Count != _rankList.Count)
                    {
                        // Rebuild path, taken when fewer than 100 rows exist or the counts differ.
                        // 80 old rows with 80 new entries are rebuilt, and 100 with 100 are reused
                        // in place by the else branch.
                        for (int i = 0; i < _rankList.Count; i++)
                        {
                            // Rows destroyed elsewhere compare equal to null in Unity, so they are
                            // skipped instead of being destroyed twice.
                            if (_rankList[i] != null)
                            {
                                Destroy(_rankList[i]);
                            }
                        }

                        _rankList.Clear();
                        // Destroy takes effect at the end of the frame, so the short real-time
                        // wait lets the old rows leave before new ones are parented under
                        // _rankParent.
                        yield return new WaitForSecondsRealtime(0.2f);

                        for (int i=0; i < _lists.Count; i++)
                        {
                            JsonData _rankInfo = _lists[i];

                            int userId = System.Convert.ToInt32(_rankInfo["UserID"].ToString());
                            int index = System.Convert.ToInt32(_rankInfo["index"].ToString());
                            long gold = System.Convert.ToInt64(_rankInfo["Gold"].ToString());
                            int rank = System.Convert.ToInt32(_rankInfo["Rank"].ToString());

                            // LitJson's JsonData is cast to IDictionary to test for optional keys.
                            // A missing Level becomes 0 and a missing nickname becomes an empty
                            // string.
                            int level = ((IDictionary)_rankInfo).Contains("Level") ? System.Convert.ToInt32(_rankInfo["Level"].ToString()) : 0;
                            string nickName = ((IDictionary)_rankInfo).Contains("nickname") ? _rankInfo["nickname"].ToString() : string.Empty;

                            // Korean and English UIs use the _rankObj prefab, and every other
                            // Localization.language uses _rankObj_Other.
                            if (Localization.language == "Korean" || Localization.language == "English")
                            {
                                GameObject newRank = Instantiate(_rankObj);
                                newRank.transform.parent = _rankParent;
                                newRank.transform.localPosition = new Vector3(0, 0, 0);
                                newRank.GetComponent<RankObj>().InitRank(userId, index, gold, rank, level, nickName);
                                _rankList.Add(newRank);
                            }
                            else
                            {
                                GameObject newRank = Instantiate(_rankObj_Other);
                                newRank.transform.parent = _rankParent;
                                newRank.transform.localPosition = new Vector3(0, 0, 0);
                                newRank.GetComponent<RankObj>().InitRank(userId, index, gold, rank, level, nickName);
                                _rankList.Add(newRank);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _lists.Count; i++)
                        {
                            JsonData _rankInfo = _lists[i];

                            int userId = System.Convert.ToInt32(_rankInfo["UserID"].ToString());
                            int index = System.Convert.ToInt32(_rankInfo["index"].ToString());
                            long gold = System.Convert.ToInt64(_rankInfo["Gold"].ToString());
                            int rank = System.Convert.ToInt32(_rankInfo["Rank"].ToString());

                            int level = ((IDictionary)_rankInfo).Contains("Level") ? System.Convert.ToInt32(_rankInfo["Level"].ToString()) : 0;
                            string nickName = ((IDictionary)_rankInfo).Contains("nickname") ? _rankInfo["nickname"].ToString() : string.Empty;

                            if (_lists.Count == _rankList.Count)
                            {
                                // Reuse path: each existing row is re-initialized with the entry
                                // at the same position.
                                _rankList[i].GetComponent<RankObj>().InitRank(userId, index, gold, rank, level, nickName);
                            }

                            else
                            {
                                if (Localization.language == "Korean" || Localization.language == "English")
                                {
                                    GameObject newRank = Instantiate(_rankObj);
                                    newRank.transform.parent = _rankParent;
                                    newRank.transform.localPosition = new Vector3(0, 0, 0);
                                    newRank.GetComponent<RankObj>().InitRank(userId, index, gold, rank, level, nickName);
                                    _rankList.Add(newRank);
                                }
                                else
                                {
                                    GameObject newRank = Instantiate(_rankObj_Other);
                                    newRank.transform.parent = _rankParent;
                                    newRank.transform.localPosition = new Vector3(0, 0, 0);
                                    newRank.GetComponent<RankObj>().InitRank(userId, index, gold, rank, level, nickName);
                                    _rankList.Add(newRank);
                                }
                            }
                        }
                    }

                    #endregion

                    // The scroll view is reset to the top and the grid re-enabled after the rows
                    // change.
                    _rankView.ResetPosition();
                    _rankGrid.enabled = true;

                    // Myrank closes the overlay and opens the rank list on every path, so success
                    // ends there.
                    yield return StartCoroutine(Myrank());
                }
                else
                {
                    // Each failure closes the overlay and reopens updateChk so the next tap
                    // retries. The countdown started by ShowRankTop keeps running.
                    GameData.Instance._loadingDelay.LoadingOnOff(false);
                    updateChk = true;
                }
            }
            else
            {
                Debug.Log(string.Empty);
                GameData.Instance._loadingDelay.LoadingOnOff(false);
                updateChk = true;
            }
        }
        else
        {
            GameData.Instance._loadingDelay.LoadingOnOff(false);
            updateChk = true;
        }
    }

    //// 나의 순위 가져오기
    public IEnumerator Myrank()
    {
        // Fetches the player's own position by _index.
        string url = _url + "/rank/" + GameData.Instance._index;
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w != null && w.text.Length > 0)
            {
                JsonData _jsonList = JsonMapper.ToObject(w.text);

                int returnVal = System.Convert.ToInt32(_jsonList["result"].ToString());

                if (returnVal == 0)
                {
                    // The rank label changes only on result 0 and otherwise keeps its previous
                    // text.
                    _myRank.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RANK_SHOW"), _jsonList["rank"].ToString());
                }

                // The rank list opens whatever the outcome, so the panel always appears after a
                // fetch attempt.
                GameData.Instance._loadingDelay.LoadingOnOff(false);
                GameData.Instance._uiMN.OpenRankList();
            }
            else
            {
                GameData.Instance._loadingDelay.LoadingOnOff(false);
                GameData.Instance._uiMN.OpenRankList();
            }
        }
        else
        {
            GameData.Instance._loadingDelay.LoadingOnOff(false);
            GameData.Instance._uiMN.OpenRankList();
        }
    }

    // 채팅공지
    public IEnumerator PictureLoad(string url)
    {
        WWW w = new WWW(url);
        yield return w;

        // Assigns the downloaded image to the notice texture once the request has finished.
        GameData.Instance._noticeMN._texture.mainTexture = w.texture;
    }
    #endregion

    #region 리워드 리스트
    /// <summary>
    /// Renumbers the remaining reward rows 1..n after one is removed. Type, value and origin index
    /// are passed back unchanged, so only the shown order number changes.
    /// </summary>
    public void ReposRewardList()
    {
        for (int i = 0; i < _rewardObjList.Count; i++)
        {
            RewardObj reward = _rewardObjList[i].GetComponent<RewardObj>();
            reward.InitRewardObj(i + 1, reward._rewardType, reward._rewardValue, reward._originIndex, string.Empty);
        }

        // With no rows, the count badge hides, and the new-message marker hides only once the
        // social button has been entered. Any row shows both.
        if (_rewardObjList.Count == 0)
        {
            if(GameData.Instance._playerData.firstEnterSocialBtn)
            {
                _newMessageObj.SetActive(false);
            }

            _rewardCountObj.SetActive(false);
        }
        else
        {
            _rewardCountObj.SetActive(true);
            _newMessageObj.SetActive(true);
        }

        _rewardCountLabel.text = _rewardObjList.Count.ToString();
        _rewardGrid.GetComponent<UIGrid>().enabled = true;
        _rewardScroll.ResetPosition();
    }

    public void PresenterChk()
    {
        // A presenter string longer than one character counts as registered: the code input is
        // locked and the recommend object hidden. GameData.Instance._presenter must not be null
        // here.
        if(GameData.Instance._presenter.Length > 1)
        {
            _inputBoxCollider.enabled = false;
            _recommandObj.SetActive(false);
        }
        else
        {
            _inputBoxCollider.enabled = true;
            _recommandObj.SetActive(true);
        }
    }

    /// <summary>
    /// Fetches with the loading overlay only when rewardUpdateChk is open, then starts the
    /// countdown that reopens it. Otherwise it only calls SwitchSocialShare(0).
    /// </summary>
    public void ShowReward()
    {
        if (rewardUpdateChk)
        {
            StartCoroutine(ShowRewardList());
            rewardUpdateChk = false;
            rewardTimerChk = true;
            rewardTimer = rewardTimerLimit;
        }
        else
        {
            GameData.Instance._uiMN.SwitchSocialShare(0);
        }

        // The presenter input state is refreshed on both paths.
        PresenterChk();
    }

    public void CopyCode()
    {
        // Copies the text of _rewardCode and confirms with a localized toast.
        GameData.Instance._uiMN.CopyText(_rewardCode.text);
        GameData.Instance._uiMN.ToastPopup(Localization.Get("UI_TITLE_206"));
    }

    /// <summary>
    /// Rewrites the presenter text and the endorsement-count label with the current language's
    /// strings.
    /// </summary>
    public void ChangeRecommandCodeLan()
    {
        if (GameData.Instance._presenter != null)
        {
            if (GameData.Instance._presenter.Length < 1)
            {
                _recommandCode.value = Localization.Get("UI_TITLE_196");
            }
            else
            {
                _recommandCode.value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_CODE"), GameData.Instance._presenter);
            }
        }

        // Label 64 is the same endorsement-count label that LoadServerData fills.
        _uiMN._labelList[64].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_COUNT"), GameData.Instance._presenterCount.ToString());
    }

    /// <summary>
    /// Rebuilds the reward rows from /reward/list/{_index}/{_userNum}. loading true (the default)
    /// is the user-opened path with the overlay. false is used by LoadServerData and the Update
    /// countdown.
    /// </summary>
    public IEnumerator ShowRewardList(bool loading = true)
    {
        if(GameData.Instance._presenter != null)
        {
            if (GameData.Instance._presenter.Length < 1)
            {
                _recommandCode.value = Localization.Get("UI_TITLE_196");
            }
            else
            {
                _recommandCode.value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_CODE"), GameData.Instance._presenter);
            }
        }

        // The new-message marker stays visible until the social button has been entered at least
        // once.
        if (GameData.Instance._playerData.firstEnterSocialBtn)
        {
            _newMessageObj.SetActive(false);
        }
        else
        {
            _newMessageObj.SetActive(true);
        }

        if (loading)
        {
            GameData.Instance._loadingDelay.LoadingOnOff(true);
        }

        string url = _url + "/reward/list/" + GameData.Instance._index + "/" + GameData.Instance._userNum;
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            if (w.text.Length > 0)
            {
                // The old rows are destroyed before the reply is parsed, so the grid holds only
                // this reply's rows.
                if (_rewardObjList.Count > 0)
                {
                    for (int i = 0; i < _rewardObjList.Count; i++)
                    {
                        Destroy(_rewardObjList[i]);
                    }

                    _rewardObjList.Clear();
                }

                // The reply is a top-level JSON array of reward entries.
                JsonData _rewardInfos = JsonMapper.ToObject(w.text);

                for (int i = 0; i < _rewardInfos.Count; i++)
                {
                    JsonData _rewardInfo = _rewardInfos[i];

                    // Only unclaimed entries get a row. getFlag is compared as text, and a JSON
                    // boolean false reads as "False" here.
                    if (_rewardInfo["getFlag"].ToString() == "False")
                    {
                        GameObject rewardObj = _rewardObjGlobal;

                        // Global builds use the _rewardObjGlobal prefab and others use _rewardObj.
                        // The first assignment is always replaced by this choice.
                        if (GameData.Instance._inappPurchaseMN._globalBuildChk)
                        {
                            rewardObj = this._rewardObjGlobal;
                        }
                        else
                        {
                            rewardObj = this._rewardObj;
                        }

                        GameObject newReward = Instantiate(rewardObj);
                        newReward.transform.parent = _rewardGrid.transform;
                        newReward.transform.localPosition = new Vector3(0, 0, 0);

                        // The number i + 1 is the entry's position in the full server list, so
                        // claimed entries leave gaps until ReposRewardList renumbers the rows. The
                        // row keeps rewardCode, count and the server index.
                        newReward.GetComponent<RewardObj>().InitRewardObj(i + 1, System.Convert.ToInt32(_rewardInfo["rewardCode"].ToString()), System.Convert.ToInt32(_rewardInfo["count"].ToString()), System.Convert.ToInt32(_rewardInfo["index"].ToString()), string.Empty);

                        _rewardObjList.Add(newReward);
                    }
                }

                // Only a user-opened load marks the social button as entered. FirstReward reads
                // this flag right after.
                if (loading)
                {
                    GameData.Instance._playerData.firstEnterSocialBtn = true;
                }
                // The local first-message reward is appended after the server rows, so its number,
                // Count + 1, places it last.
                FirstReward();

                if (_rewardObjList.Count > 0)
                {
                    _rewardCountLabel.text = _rewardObjList.Count.ToString();
                    _rewardCountObj.SetActive(true);
                    _newMessageObj.SetActive(true);
                }
                else
                {
                    _rewardCountObj.SetActive(false);
                    if (GameData.Instance._playerData.firstEnterSocialBtn)
                    {
                        _newMessageObj.SetActive(false);
                    }
                }

                _rewardGrid.GetComponent<UIGrid>().enabled = true;
                _rewardScroll.ResetPosition();
            }
            else
            {
                ServerConnectionErr();
            }
        }

        // The overlay is closed on every path of a user-opened load.
        if (loading)
        {
            GameData.Instance._loadingDelay.LoadingOnOff(false);
        }
    }

    /// <summary>
    /// firstMessageReward works as a small state: 0 means never offered, 1 means offered but not
    /// claimed, and 2 means claimed or no longer offered. The flag firstEnterSocialBtn picks which
    /// transitions apply.
    /// </summary>
    public void FirstReward()
    {
        // 기존 유저
        if (!GameData.Instance._playerData.firstEnterSocialBtn)
        {
            // Before the social button is first entered, as in the quiet load from LoadServerData,
            // an unoffered reward becomes a local row and moves to state 1.
            int firstMessage = GameData.Instance._playerData.firstMessageReward;

            // 보지 않았음
            if (firstMessage == 0)
            {
                GameObject rewardObj = _rewardObjGlobal;

                if (GameData.Instance._inappPurchaseMN._globalBuildChk)
                {
                    rewardObj = this._rewardObjGlobal;
                }
                else
                {
                    rewardObj = this._rewardObj;
                }

                GameObject newReward = Instantiate(rewardObj);
                newReward.transform.parent = _rewardGrid.transform;
                newReward.transform.localPosition = new Vector3(0, 0, 0);
                // The local row is reward type 1 with value 10 and origin index -1. Server rows
                // always carry the server's own index.
                newReward.GetComponent<RewardObj>().InitRewardObj(_rewardObjList.Count + 1, 1, 10, -1, string.Empty);

                _rewardObjList.Add(newReward);

                GameData.Instance._playerData.firstMessageReward = 1;

                // Saved at once so state 1 survives a restart and the row is rebuilt later instead
                // of being created again.
                GameData.Instance.SaveData();
            }
        }
        else
        {
            // 보지 않았다.
            if (GameData.Instance._playerData.firstMessageReward == 0)
            {
                // If the first user-opened load happens while still at 0, the reward is never
                // offered and moves straight to 2.
                GameData.Instance._playerData.firstMessageReward = 2;

                GameData.Instance.SaveData();
            }
            else if(GameData.Instance._playerData.firstMessageReward == 1)
            {
                // State 1 is re-added on every rebuild, because ShowRewardList destroys all rows
                // first. It stops only when GetRewardLocalDone sets state 2.
                GameObject rewardObj = _rewardObjGlobal;

                if (GameData.Instance._inappPurchaseMN._globalBuildChk)
                {
                    rewardObj = this._rewardObjGlobal;
                }
                else
                {
                    rewardObj = this._rewardObj;
                }

                GameObject newReward = Instantiate(rewardObj);
                newReward.transform.parent = _rewardGrid.transform;
                newReward.transform.localPosition = new Vector3(0, 0, 0);
                newReward.GetComponent<RewardObj>().InitRewardObj(_rewardObjList.Count + 1, 1, 10, -1, string.Empty);

                _rewardObjList.Add(newReward);
            }
        }
    }
    #endregion

    #region 리워드 획득

    /// <summary>
    /// Claims one server reward. GameData.Instance._rewardObj must already point at the row being
    /// claimed, because that row is removed on success, and it is set to null on every path.
    /// </summary>
    public IEnumerator GetReward(int index)
    {

        GameData.Instance._loadingDelay.LoadingOnOff(true);

        string url = _url + "/reward/used/" + GameData.Instance._index + "/" + GameData.Instance._userNum;
        WWWForm wData = new WWWForm();
        // The index is sent as a one-element JSON-style array, so index 42 is sent as "[42]".
        wData.AddField("usedIndex", "[" + index + "]");

        WWW w = new WWW(url, wData);
        yield return w;

        if(w.error == null || w.error.Length == 0)
        {
            if (w.text.Length > 0)
            {
                JsonData _errCodes = JsonMapper.ToObject(w.text);

                Debug.Log(w.text);

                // The row is removed from the list before it is destroyed, so ReposRewardList
                // never touches a destroyed object.
                _rewardObjList.Remove(GameData.Instance._rewardObj.gameObject);
                Destroy(GameData.Instance._rewardObj.gameObject);
                _rewardScroll.ResetPosition();
                // 성공
            }
            else
            {
                ServerConnectionErr();
            }
        }

        // Rows are renumbered on every path, success or not.
        ReposRewardList();

        GameData.Instance._rewardObj = null;

        GameData.Instance._loadingDelay.LoadingOnOff(false);
    }

    public void GetRewardLocalDone()
    {
        // Claims the local first-message reward with no request. State 2 stops FirstReward from
        // adding it again.
        GameData.Instance._playerData.firstMessageReward = 2;
        GameData.Instance.SaveData();

        _rewardObjList.Remove(GameData.Instance._rewardObj.gameObject);
        Destroy(GameData.Instance._rewardObj.gameObject);
        GameData.Instance._loadingDelay.LoadingOnOff(false);
        _rewardScroll.ResetPosition();

        ReposRewardList();

        GameData.Instance._rewardObj = null;
    }

    #endregion
    #region 보상 추천
    public void RecommandInsert()
    {
        StartCoroutine(RecommandChk());
    }

    /// <summary>
    /// Registers a referral code once. A presenter already stored ends with the "already
    /// registered" message, and an empty input or the placeholder text is rejected before any
    /// request.
    /// </summary>
    public IEnumerator RecommandChk()
    {
        GameData.Instance._loadingDelay.LoadingOnOff(true);
        if (GameData.Instance._presenter.Length < 1)
        {
            // The field starts with the UI_TITLE_196 placeholder, so an unchanged field means
            // nothing was entered.
            if(_recommandCode.value == Localization.Get("UI_TITLE_196"))
            {
                string titleText = Localization.Get("RECOMMAND_RESPONCE_3");
                GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
            }

            else if(_recommandCode.value.Length == 0)
            {
                string titleText = Localization.Get("RECOMMAND_RESPONCE_2");
                GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
            }

            else
            {
                // POSTs the entered code as presenter to /users/presenter/{_index}/{_userNum}.
                string url = _url + "/users/presenter/" + GameData.Instance._index + "/" + GameData.Instance._userNum;
                WWWForm wData = new WWWForm();
                wData.AddField("presenter", _recommandCode.value);

                WWW w = new WWW(url, wData);
                yield return w;

                if (w.error == null || w.error.Length == 0)
                {
                    if (w.text.Length > 0)
                    {
                        JsonData _errCodes = JsonMapper.ToObject(w.text);

                        Debug.Log(w.text);

                        int errorCode = System.Convert.ToInt32(_errCodes["result"].ToString());

                        string titleText = string.Empty;

                        int type = 0;

                        switch (errorCode)
                        {
                            // 성공
                            case 0:
                                
                                // On result 0 the entered code becomes the stored presenter and 10
                                // diamonds are granted through DiaGet.
                                titleText = Localization.Get("RECOMMAND_RESPONCE_0");
                                GameData.Instance._presenter = _recommandCode.value;
                                GameData.Instance._gm.DiaGet(10);
                                type = 0;
                                break;

                            // 이미 등록된 추천인
                            case 921:
                                titleText = Localization.Get("RECOMMAND_RESPONCE_1");
                                type = 1;
                                break;

                            // 본인의 추천인
                            case 922:
                                titleText = Localization.Get("RECOMMAND_RESPONCE_2");
                                type = 1;
                                break;

                            // 본인의 코드가 아님
                            case 923:
                                titleText = Localization.Get("RECOMMAND_RESPONCE_3");
                                type = 1;
                                break;
                        }

                        // The popup's last argument is 0 after a success and 1 after the listed
                        // error codes.
                        GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, type);
                    }

                    else
                    {
                        ServerConnectionErr();
                    }
                }
                else
                {
                    string titleText = Localization.Get("LOADING_ERR_0");
                    GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
                }
            }
        }
        else
        {
            string titleText = Localization.Get("RECOMMAND_RESPONCE_1");
            GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
        }

        GameData.Instance._loadingDelay.LoadingOnOff(false);

        // Afterwards the input matches the stored presenter: the placeholder and an unlocked input
        // when none is stored, or the localized code with a locked input and hidden recommend
        // object when one is.
        if (GameData.Instance._presenter.Length < 1)
        {
            _recommandCode.value = Localization.Get("UI_TITLE_196");
            _recommandObj.SetActive(true);
            _inputBoxCollider.enabled = true;
        }
        else
        {
            _recommandCode.value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_CODE"), GameData.Instance._presenter);
            _recommandObj.SetActive(false);
            _inputBoxCollider.enabled = false;
        }
    }

    /// <summary>
    /// Clears the field, so the placeholder text is gone when typing starts.
    /// </summary>
    public void ResetInputCode()
    {
        _recommandCode.value = string.Empty;
    }

    /// <summary>
    /// Puts back the placeholder or the stored presenter text.
    /// </summary>
    public void SetInputCode()
    {
        if (GameData.Instance._presenter.Length < 1)
        {
            _recommandCode.value = Localization.Get("UI_TITLE_196");
        }
        else
        {
            _recommandCode.value = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("RECOMMAND_CODE"), GameData.Instance._presenter);
        }
    }
    #endregion

    #region 영수증 검증
    /// <summary>
    /// Posts the receipt for validation to /validation/aos/{_index} the same way PostRecipt does,
    /// but never reads the reply.
    /// </summary>
    public IEnumerator PostReciptNotReturn(PurchaseReceipt receiptValue)
    {
        string middle = "aos";

        string url = string.Format("{0}/validation/{1}/{2}", GameData.Instance._serverMN._url, middle, GameData.Instance._index);
        WWWForm form = new WWWForm();

        form.AddField("RawReceipt", receiptValue.Payload);
        form.AddField("pid", GameData.Instance._inappPurchaseMN.productName);
        // The encoded form bytes are posted as the raw body.
        byte[] rawData = form.data;

        WWW www = new WWW(url, rawData);
        yield return www;
    }
    // 영수증 검증성공
    public IEnumerator PostRecipt(PurchaseReceipt receiptValue)
    {
        // Validates a purchase receipt with the main server. Result 10 completes the purchase. A
        // network error shows a failure popup. Any other result blacklists the player's index and
        // then shows a popup whose callback is ExitGame.
        string middle = "aos";

        string url = string.Format("{0}/validation/{1}/{2}", GameData.Instance._serverMN._url, middle, GameData.Instance._index);
        WWWForm form = new WWWForm();

        form.AddField("RawReceipt", receiptValue.Payload);
        form.AddField("pid", GameData.Instance._inappPurchaseMN.productName);

        byte[] rawData = form.data;

        WWW www = new WWW(url, rawData);
        yield return www;

        Debug.Log(www);

        // Stays 0 when the request failed, and is only read when there was no error.
        int returnVal = 0;

        if (string.IsNullOrEmpty(www.error))
        {
            JsonData returnCode = JsonMapper.ToObject(www.text);

            returnVal = System.Convert.ToInt32(returnCode["result"].ToString());
        }

        // 에러가 있다면?
        if (! string.IsNullOrEmpty(www.error))
        {
            // 구매 실패
            string titleText = Localization.Get("CRACK_FAIL");
            GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
        }
            // 에러가 없는 상태: charge라면?
        else if (returnVal == 10) {

            // Only result 10 calls CallBackBuyDone, so the purchase completes only after server
            // validation.
            GameData.Instance._inappPurchaseMN.CallBackBuyDone();
        }

            // charge가 아니라면?
        else {
            // 블랙리스트 등록
            yield return StartCoroutine(AddBlackList());
            // Shown only after AddBlackList has finished, because the yield above waits for it.
            string title = Localization.Get("CRACK_FAIL");
            GameData.Instance._uiMN.NoticePopupOpen(0, title, this.gameObject, "ExitGame", 1);

        }
        // The overlay is closed after every outcome.
        GameData.Instance._loadingDelay.LoadingOnOff(false);
    }
    // 영수증 검증성공
    public IEnumerator PostReceipt_Global(string receiptTranscationId,string recept)
    {
        // Validates with the global server, sending os 1, the title name, the device uuid,
        // serverType 2, the CountryCode result and the receipt JSON.
        int os = 0;
        // aos
        os = 1;

        // Plain concatenation with no separator, so _globalServerUrl must end with "/".
        string url = _globalServerUrl + "v3/PurchaseVerification";
        WWWForm form = new WWWForm();

        form.AddField("os",os);
        form.AddField("user_id",GameData.Instance._playerData._titleName);
        form.AddField("udid",_uuid);

        form.AddField("serverType",2);
        form.AddField("code",CountryCode());
        Debug.Log("영수증 " + recept);
        form.AddField("json", recept);

        byte[] rawData = form.data;

        WWW www = new WWW(url, form);
        yield return www;

        // 로그에 결제결과 남김
        Debug.Log("결제 검증 " + www.text);

        string returnVal = string.Empty;

        if (string.IsNullOrEmpty(www.error))
        {
            JsonData returnCode = JsonMapper.ToObject(www.text);

            // The verdict is read from the msgcode of the first element in Item.
            returnVal = returnCode["Item"][0]["msgcode"].ToString();
        }

        if (!string.IsNullOrEmpty(www.error))
        {
            string titleText = Localization.Get("CRACK_FAIL");
            GameData.Instance._uiMN.NoticePopupOpen(0, titleText, null, string.Empty, 1);
        }

        else if (returnVal == "10000")
        {
            // Only msgcode "10000" counts as verified. Every other code on a completed request
            // leads to the blacklist and exit path.
            GameData.Instance._inappPurchaseMN.CallBackBuyDone();
        }
        else
        {
            yield return StartCoroutine(AddBlackList());
            string title = Localization.Get("CRACK_FAIL");
            GameData.Instance._uiMN.NoticePopupOpen(0, title, this.gameObject, "ExitGame", 1);
        }
        Debug.Log("End Purchase");
        GameData.Instance._loadingDelay.LoadingOnOff(false);
    }

    public string CountryCode()
    {
        string countryCode = "EN";

        if (Application.systemLanguage.Equals(SystemLanguage.Korean))
        {
            countryCode = "KOR";
        }

        else if (Application.systemLanguage.Equals(SystemLanguage.English))
        {
            countryCode = "EN";
        }

        else if (Application.systemLanguage.Equals(SystemLanguage.Japanese))
        {
            countryCode = "JP";
        }

        else if (Application.systemLanguage.Equals(SystemLanguage.ChineseTraditional))
        {
            countryCode = "TW";
        }

        else if (Application.systemLanguage.Equals(SystemLanguage.ChineseSimplified))
        {
            countryCode = "CH";
        }

        countryCode = "TW";
        return countryCode;
        
    }


    public void ExitGame()
    {
        // The popup callback reached by name after a rejected receipt.
        GameData.Instance._gm.EndGame();
    }

    public void PurchaseChkStart(string result)
    {
        StartCoroutine(PurchaseChk(result));
    }

    /// <summary>
    /// Validates a receipt at /validation/onestore/{_index}. Unlike the other methods, it treats
    /// only a null error as success, not an empty one.
    /// </summary>
    public IEnumerator PurchaseChk(string result)
    {
        WWWForm form = new WWWForm();
        form.AddField("RawReceipt", result);
        form.AddField("pid", GameData.Instance._inappPurchaseMN.productName);

        string url = _url + "/validation/onestore/" + GameData.Instance._index;
        WWW w = new WWW(url, form);
        yield return w;

        int returnVal = 0;

        if (w.error == null)
        {
            JsonData _errCodes = JsonMapper.ToObject(w.text);

            returnVal = System.Convert.ToInt32(_errCodes["result"].ToString());
        }

        if (w.error == null)
        {
            // Result 10 completes the purchase. Any other result blacklists the player's index,
            // then offers ExitGame.
            if (returnVal == 10)
            {
                // 결제 성공
                GameData.Instance._inappPurchaseMN.CallBackBuyDone();
            }
            else
            {
                // 블랙리스트 등록
                yield return StartCoroutine(AddBlackList());
                string title = Localization.Get("CRACK_FAIL");
                GameData.Instance._uiMN.NoticePopupOpen(0, title, this.gameObject, "ExitGame", 1);

                Debug.Log(w.error);
            }
        }

        // 구매 실패
        else
        {
            string titleText = Localization.Get("CRACK_FAIL");
            GameData.Instance._uiMN.NoticePopupOpen(1, titleText, null, string.Empty, 1);
        }

        // The overlay is closed after every outcome.
        GameData.Instance._loadingDelay.LoadingOnOff(false);
    }

    #endregion

    #region 에러로그 전송

    /// <summary>
    /// Fire-and-forget: the upload runs as its own coroutine, and the caller gets nothing back.
    /// </summary>
    public void SendErrLog(string _str)
    {
        Debug.Log("Start logged.. data...");
        StartCoroutine(SendErrLogProcess(_str));
    }

    private IEnumerator SendErrLogProcess(string _msg)
    {
        WWWForm form = new WWWForm();
        // The message is prefixed with the title name, so "Player1" and "timeout" are sent as
        // "Player1's error : timeout".
        form.AddField("err", string.Format("{0}'s error : {1}",GameData.Instance._playerData._titleName, _msg));
        // Posted to /log/add/{_index}/{_userNum}. The reply or the error is only logged.
        string url = string.Format("{0}/log/add/{1}/{2}",GameData.Instance._serverMN._url, GameData.Instance._index, GameData.Instance._userNum);
        Debug.Log(url);

        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);
        }
        else
        {
            Debug.Log(www.error);
        }
    }

    #endregion

    #region 미세먼지 정보 체크
    // 미세먼지정보 불러오기
    public void GetMicroDust()
    {
        StartCoroutine(GetMicroDustProccess());
    }

    /// <summary>
    /// Fetches air-quality readings and stores the one for the current local code.
    /// </summary>
    public IEnumerator GetMicroDustProccess()
    {
        string url = "http://dust.example/monitor/return.php";

        WWW w = new WWW(url);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            JsonData _localInfos = JsonMapper.ToObject(w.text);
            int localCode = GameData.Instance._nowDustLocalCode;

            // The reply is indexed by GameData.Instance._nowDustLocalCode, so the code must be a
            // valid position or key in that reply.
            GameData.Instance._nowDustValue = System.Convert.ToDouble(_localInfos[localCode]["value"].ToString());
        }
        else
        {
            // On failure the value becomes -1, the feature is switched off and the local code
            // becomes 99.
            GameData.Instance._nowDustValue = -1;
            GameData.Instance._nowDustUse = false;
            GameData.Instance._nowDustLocalCode = 99;
            
        }

        // The grade is recomputed after both outcomes, so the display reflects the failure values
        // too.
        GameData.Instance._microdustMN.DefineGrade();
    }
    #endregion

    #region 블랙리스트 추가
    /// <summary>
    /// Adds the player to the server blacklist by _index. The receipt paths wait for it before
    /// showing the exit popup.
    /// </summary>
    public IEnumerator AddBlackList()
    {
        string url = _url + "/gm/blacklist/add";
        WWWForm form = new WWWForm();

        // Sends the match kind "index" and the player's index as the word.
        form.AddField("inlineRadioOptions", "index");
        form.AddField("inputWord", GameData.Instance._index.ToString());

        WWW w = new WWW(url, form);
        yield return w;

        if (w.error == null || w.error.Length == 0)
        {
            // Only success is logged, and a failed request gives no feedback.
            Debug.Log("블랙리스트 올라감.");
        }
    }
    #endregion

}
