/*
 * Runs the game's main session loop: it registers itself on the GameData singleton in Awake,
 * starts a staged loading coroutine from Start that brings each manager up in a fixed order, and
 * then uses Update, while GameData's loading state equals 4, to advance a set of float timers.
 * Those timers drive saving, staff fatigue, the day/night cycle, server uploads, one-time special,
 * star-score and season popups, fever and challenge modes, per-tick income and the bankruptcy
 * countdown. All gold and diamond changes go through GoldGet and DiaGet, which update player data,
 * labels and the bankruptcy state and usually save. The chosen language is stored in PlayerPrefs
 * under "LanguageChange" and pushed to localized labels through AllInputInput.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
public partial class GM : MonoBehaviour
{
    /// <summary>
    /// Start sets this to cooking.
    /// </summary>
    public enum GameState
    {
        cooking,
        purhcase
    }

    //gm
    public float _saveTimer;
    /// <summary>
    /// Limit for _saveTimer. When the timer passes it, Update adds the elapsed time to total play
    /// time, runs the achievement, fame-grade and tax-save checks, and resets the timer.
    /// </summary>
    public float _limitSaveTimer;
    public float _incomeRateTimer;
    public float _limitIncomeRateTimer;
    /// <summary>
    /// Two fatigue clocks, each compared every frame against its limit scaled by a research
    /// multiplier. The first calls WorkingStaffFatigue(false) when it fires and the DC clock calls
    /// WorkingStaffFatigue(true).
    /// </summary>
    public float _fatigueTimer;
    public float _fatigueTimerLimit;
    public float _fatigueDCTimer;
    public float _fatigueDCTimerLimit;
    /// <summary>
    /// Runs from 0 to _dailyTimerLim. Night starts at the half-way point and morning at the limit;
    /// with a limit of 600 s, night comes at 300 s and the next morning at 600 s.
    /// </summary>
    public float _dailyTimer;
    public float _dailyTimerLim;
    /// <summary>
    /// _dailyChk is true during the day and _dailyNightChk is true at night. MorningNightChange
    /// reads only _dailyNightChk to pick the direction of the transition.
    /// </summary>
    public bool _dailyChk;
    public bool _dailyNightChk;

    //new
    public float _incomeRateTimerSec;
    /// <summary>
    /// Limit for _incomeRateTimerSec. IncomeRate runs each time the timer passes it, and this clock
    /// also counts during the tutorial.
    /// </summary>
    public float _limitIncomeRateTimerSec;
    public float _staffFatigueTimer;
    public float _staffFatigueTimerLimit;
    public float _secondPerWeek;
    public bool _dailyFirstChk = true;

    public Transform _goldChangeParent;
    public GameObject _goldShow;
    /// <summary>
    /// Objects that ShowValueChangeTweenPosAndAlpha animates to show floating salary and gold
    /// changes after each IncomeRate tick.
    /// </summary>
    public GameObject _timerPerDecreaseSalaryShow;
    public GameObject _timerPerDecreaseGoldShow;
    public GameObject _microDustDecreaseShow;
    public List<UILabel> _microDustDecreaseShowObj = new List<UILabel>();
    /// <summary>
    /// Title objects reordered through ListOrder by language index: 0 Korean, 1 English, 2
    /// Japanese, and 3 for both Chinese variants.
    /// </summary>
    public List<GameObject> _titleType = new List<GameObject>();

    //bankurupce popup
    public GameObject _bankurupcyTimerObj;
    public UISprite _bankurupcyTimerGaze;
    /// <summary>
    /// GoldGet sets the timer back to 10 whenever the balance is positive. It only zeroes the timer
    /// when the countdown object is not already showing.
    /// </summary>
    public float _bankurupcyTimer = 10f;
    public bool _chkBankurupcyTimer = false;

    [HideInInspector]
    public bool pausedChk = false;
    public float _loadingTimer;
    public float _bankurupcySelectTimer;
    /// <summary>
    /// ReopenChk sets _bankurupcySelectTimerChk when it pauses time for the special package.
    /// ResetSpecial pushes _bankurupcySelectTimer just past _specialPopupTimerLimit.
    /// </summary>
    public float _bankurupcySelectTimerLimit;
    public bool _bankurupcySelectTimerChk = false;
    /// <summary>
    /// Counted with unscaled time, so it keeps running while timeScale is 0. Each time it passes
    /// the limit, a new ServerInfoLoop coroutine is started.
    /// </summary>
    public float _serverUploadTimer;
    public float _serverUploadTimerLimit;
    public UISprite _bankurupcySelectTimerGaze;

    //스페셜 팝업
    public GameObject _specialPopup;
    public float _speicalPopupTimer;
    public float _specialPopupTimerLimit;
    public UISprite _specialPopupGaze;
    public float _specialPopupFirstTimerLimit;

    [HideInInspector]
    public bool _canSpecialPack = false;
    [HideInInspector]
    public bool _canSpecialPopup = false;

    //스타점수 이벤트
    public GameObject _starScore;
    /// <summary>
    /// Star-score counterpart of the special popup timers: a one-time first delay, then a
    /// gauge-driven display time.
    /// </summary>
    public float _starScoreTimer;
    public float _starScoreTimerLimit;
    public UISprite _starScorePopupGaze;
    public float _starScorePopupFirstTimerLimit;
    [HideInInspector]
    public bool _canStarScore = false;
    [HideInInspector]
    public bool _canStarScorePopup = false;

    //season A farewell
    public float _seasonATimer;
    public float _seasonATimerLimit;
    public bool _seasonAPopupChk;
    public UISprite _seasonATimerBar;

    //clss (el / mn)
    public TaxMN _t;
    public UIMN _uiMN;
    public MicrodustMN _microdustMN;

    //튜토리얼
    private bool _tutorialChk = false;

    //피버모드
    public List<UILabel> _uiInputLabel = new List<UILabel>();
    public List<string> _uiInputString = new List<string>();

    /// <summary>
    /// Read by FeverOnOff to choose between ending and starting fever, then flipped there.
    /// Successive calls therefore alternate between the two branches.
    /// </summary>
    [HideInInspector]
    public bool _feverTimeChk = false;
    [HideInInspector]
    public bool _feverChk = false;
    /// <summary>
    /// True while fever is running. Only this flag makes Update advance _feverTimer.
    /// </summary>
    [HideInInspector]
    public bool _feverStartChk = false;
    public float _feverTimer;
    public float _feverTimerLimit;
    public UISprite _feverBar;
    /// <summary>
    /// Cost multiplier: FeverOnOff sets it to 2 while fever runs and back to 1 when fever ends.
    /// </summary>
    public int _feverCostRate;

    //단골 손님 이벤트
    [HideInInspector]
    public bool _specialGuestPopupChk = false;
    /// <summary>
    /// Counted in unscaled time while _specialGuestPopupChk is set. It fills _specialGuestBar, and
    /// passing the limit calls _uiMN.SpecialGuestEnd.
    /// </summary>
    public float _specialGuestPopupTimer;
    public float _specialGuestPopupTimerLimit;
    public UISprite _specialGuestBar;

    //챌린지 모드
    public float _challengeModeTimer;
    /// <summary>
    /// Counted in scaled time only while the order manager reports challenge mode. ChallengeModeEnd
    /// zeroes it.
    /// </summary>
    public float _challengeModeTimerlimit;
    public UISprite _challengeModeBar;
    public GameObject _challengeTimerObj;

    //선물하기 팝업
    public float _specialPopupPresentTimer = 0f;
    public float _specialPopupPresentTimerLimit;
    public float _specialPopupPresentShowTimer = 0f;
    public float _specialPopupPresentShowTimerLimit;
    public float _specialPopupTimer;

    //바주카 광고
    public GameObject _bazukaObj;
    public TweenAlpha _bazukaTween;
    /// <summary>
    /// Address opened by GoBazukaUrl. The banner itself is shown by ChkBazukaAdsDone.
    /// </summary>
    public string _bazukaURL;


    public GameState _gameState;

    /// <summary>
    /// Working values filled each frame or each income tick. The gold rates feed the income labels.
    /// </summary>
    float fatigueLimit;
    float fatigueDCLimit;
    float usingGoldRate;
    float totalUsingGoldRate;
    float getGoldRate;
    float salaryGoldRate;
    public long _deltaTime;



    /// <summary>
    /// Runs before any Start in the scene, so other components can reach this instance through
    /// GameData.Instance._gm when they start.
    /// </summary>
    private void Awake()
    {
        GameData.Instance._gm = this;
    }
    // Use this for initialization
    void Start()
    {

        bool isRoot = true;
        if (isRoot == true)
        {
            // Loading runs as a coroutine, so the state, sleep and fever settings below take
            // effect on this same frame, long before loading finishes.
            StartCoroutine(LoadData());
            _gameState = GameState.cooking;
            // Keeps the device screen from dimming or locking while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            _secondPerWeek = 0.0055555556f; //주기 1/180
            _feverCostRate = 1;
        }
        else
        {

            string _noticeStr = "You can't play at this location with android device. Sorry";

            GameData.Instance._uiMN.NoticePopupOpen(0,_noticeStr, gameObject, "EndGameDone", 0);
        }
    }

    //게임 로딩
    public IEnumerator LoadData()
    {
        // Update does nothing until this reaches 4. A first load ends by setting it to 1, while on
        // a reload ResetForReload sets it to 4 part-way through this coroutine.
        GameData.Instance._gameLoadingState = 0;

        //최초 데이터 로드가아닐때 로딩표시
        if (!GameData.Instance._isChkDataLoad)
        {
            GameData.Instance._uiMN.ReadyForLoadingUI();
        }

        _uiMN._entireCollider.enabled = false;
        //언어
        SetLanguage();

        // Label 62 shows the server manager's version string.
        _uiMN._labelList[62].text = "ver "+GameData.Instance._serverMN.Version();
        //-----------------------

        GameData.Instance.ChkFilePath();

        // Three cases decide the tutorial. An already running tutorial continues. When
        // _fileChkPath is false, the tutorial runs unless _fileChkDone is set, and _isNowTutorial
        // is set to match. Otherwise a normal load runs.
        bool tutorialStart=false;
        if (GameData.Instance._isNowTutorial)
        {
            tutorialStart = true;
            Debug.Log("게임 내에서 튜토리얼이 켜짐");
        }
        else if (GameData.Instance._fileChkPath == false)
        {
            if (GameData.Instance._fileChkDone)
            {
                tutorialStart = false;
                GameData.Instance._isNowTutorial = false;
                Debug.Log("최초 사용자이고 튜토리얼을 한번 확인함.");
            }
            else
            {
                tutorialStart = true;
                GameData.Instance._isNowTutorial = true;
                Debug.Log("최초 사용자이고 튜토리얼을 한번 확인하지않음.");
            }
        }
        else
        {
            tutorialStart = false;
        }
        Debug.Log(tutorialStart);
        if (tutorialStart == true)
        {
            Debug.Log("튜토리얼 로드 시작...");
            //오프라인 데이터로드

            //기본튜토리얼 완료 확인
            yield return StartCoroutine(GameData.Instance.LoadTutoData());
            GameData.Instance._backKeyMN.Tutorial();
            // On a first tutorial pass, the tutorial data is saved and then loaded again after a
            // 0.1 s real-time wait.
            if (GameData.Instance._firstTutoChk)
            {
                GameData.Instance.SaveDataTuto();
                yield return new WaitForSecondsRealtime(0.1f);
                yield return StartCoroutine(GameData.Instance.LoadTutoData());
            }

        }
        else
        {

            yield return StartCoroutine(GameData.Instance.LoadData());
            // After a normal load, a completed file check is consumed and a one-time 50000 gold
            // grant is given. The "GoldGet2" key is written afterwards so later loads skip the
            // grant. GoldGet with its default argument also saves and shows "+50000".
            if (GameData.Instance._fileChkDone)
            {
                GameData.Instance._fileChkDone = false;

                Debug.Log(PlayerPrefs.HasKey("GoldGet2"));
                if (PlayerPrefs.HasKey("GoldGet2") == false)
                {
                    GoldGet(50000);//gold get
                    PlayerPrefs.SetInt("GoldGet2", 1);
                }

            }
        }

        // Credits the diamonds collected during the tutorial and zeroes the store so the next load
        // does not credit them again. DiaGet(0) still refreshes the label and saves.
        DiaGet(GameData.Instance._tutorialDia);
        GameData.Instance._tutorialDia = 0;

        //데이터 체크



        CheckForNewData();

        //데이터 로드
        _uiMN._labelList[59].text = Localization.Get("LOADING_MENT_" + UnityEngine.Random.Range(0, 2).ToString());
        _uiMN._labelList[60].text = Localization.Get("LOADING_PROGRESS_0");
        // One-time service setup guarded by isLoadSocialInit, so reloads skip it. The waits use
        // WaitForSecondsRealtime, which ignores Time.timeScale, so they still elapse when the
        // tutorial has frozen time at 0.
        if (GameData.Instance.isLoadSocialInit == false)
        {
            GameData.Instance._socialMN.SocialChk();

            yield return new WaitForSecondsRealtime(0.1f);

            GameData.Instance._adsManager.InitAds();
            yield return new WaitForSecondsRealtime(0.1f);

            GameData.Instance._inappPurchaseMN.InitInappPurchase();
            yield return new WaitForSecondsRealtime(0.1f);

            GameData.Instance._faceBookMN.InitFaceBook();
            yield return new WaitForSecondsRealtime(0.1f);

            GameData.Instance._firebaseMN.InitFirebase();
            yield return new WaitForSecondsRealtime(0.1f);



            GameData.Instance._taxMN.InitTaxData();
            yield return new WaitForSecondsRealtime(0.1f);

            GameData.Instance.isLoadSocialInit = true;
        }

        yield return StartCoroutine(GameData.Instance._storeMN.LoadStoreData());

        // On a reload, the reset runs after store data is loaded and before kitchen setup. Its
        // argument picks the tutorial reset (true) or the normal-play reset (false).
        if (GameData.Instance._isChkDataLoad)
        {
            ResetForReload(GameData.Instance._isNowTutorial);
        }
        GameData.Instance._kitchenMN.InitKitchenData();

        _uiMN.TweenAlpha(_uiMN._uiTweenAlpha,0,false);
        GameData.Instance._soundMN.InitOption();
        yield return new WaitForSecondsRealtime(0.2f);
        _uiMN._labelList[60].text = Localization.Get("LOADING_PROGRESS_1");
        // Each loader is awaited, so each finishes before the next starts. The progress label
        // moves through stages 1 to 4 along the way.
        yield return StartCoroutine(GameData.Instance._staffMN.LoadStaffData());
        yield return StartCoroutine(GameData.Instance._collectionMN.LoadFishData());
        yield return StartCoroutine(GameData.Instance._famousMN.LoadFameData());
        yield return StartCoroutine(GameData.Instance._orderMN.InitClient());
        yield return StartCoroutine(GameData.Instance._achievementMN.LoadAchievementData());
        yield return new WaitForSecondsRealtime(0.1f);
        _uiMN._labelList[60].text = Localization.Get("LOADING_PROGRESS_2");

        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._partTimeJobMN.InitPartTime(false);
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._researchCenterMN.InitResearchCenterMN();
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._purchaseMN.InitPurchasePopup();
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._uiMN.UIApply();

        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._microdustMN.InitMicrodust();
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._bankMN.InitBankMN();
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._famousMN.InitFamouse();
        yield return new WaitForSecondsRealtime(0.1f);
        GameData.Instance._gotchaMN.InitEachGradeGotchaRate();
        yield return new WaitForSecondsRealtime(0.1f);
        yield return StartCoroutine(GameData.Instance._serverMN.LoadServerData());
        // Runs after server data has loaded.
        GameData.Instance._microdustMN.InitMDmonitor();

        //일반적인로딩
        if (GameData.Instance._serverLoadState != 999 || GameData.Instance._isNowTutorial == false)
        {
            yield return new WaitForSecondsRealtime(1f);
            if (GameData.Instance._serverLoadState != 99)
            {
                if (GameData.Instance._serverLoadState != 990)
                {
                    _uiMN._labelList[60].text = Localization.Get("LOADING_PROGRESS_3");
                    // On the first load of a new UTC day, the daily ad counters are reset to 10
                    // and 1 and the daily region microdust count to 0. The next check caps the ad
                    // count at 10 on every load.
                    if (ChkToday())
                    {
                        GameData.Instance._playerData.dailyFreeAdsCount = 10;
                        GameData.Instance._playerData.dailyFreeAdsDiaCount = 1;
                        GameData.Instance._playerData._oneDaySelectRegionMicrodust = 0;
                    }
                    //광고 카운팅이 10회 이상 되는 현상을 방지하기 위함.
                    if (GameData.Instance._playerData.dailyFreeAdsCount > 10)
                    {
                        GameData.Instance._playerData.dailyFreeAdsCount = 10;
                    }

                    //튜토리얼과 일반 세이브 구분
                    if (GameData.Instance._isNowTutorial)
                    {
                        GameData.Instance.SaveData();
                        Time.timeScale = 0;

                    }
                    else
                    {
                        GameData.Instance._backKeyMN.Normal();
                        if (GameData.Instance._loadCount > 0)
                        {
                            //공지사항 보여주기...
                            GameData.Instance._noticeMN.ShowNoticePopup();

                        }
                        GameData.Instance.SaveData();
                    }
                    yield return new WaitForSecondsRealtime(1f);
                    // The gold fish is shown only when the server load state is below 10.
                    if (GameData.Instance._serverLoadState < 10)
                    {
                        GameData.Instance._loadingMN._goldFish.SetActive(true);
                    }
                    else
                    {
                        GameData.Instance._loadingMN._goldFish.SetActive(false);
                    }

                    _uiMN._labelList[60].text = Localization.Get("LOADING_PROGRESS_4");
                    // 최초 로딩이 끝나면 굽는 생선 대신 시작 버튼을 보이고 로딩 화면을 넘김
                    if (GameData.Instance._isChkDataLoad == false)
                    {
                        GameData.Instance._loadingMN.HideGrilledFish();
                        GameData.Instance._gameLoadingState = 1;
                    }


                }
                else if (GameData.Instance._serverLoadState == 990)
                {
                    _uiMN._labelList[60].text = Localization.Get("LOADING_ERR_2");
                }
                else
                {
                    _uiMN._labelList[60].text = Localization.Get("LOADING_ERR_3");

                }
            }
            else
            {
                Debug.Log("애러1");
                _uiMN._labelList[60].text = Localization.Get("LOADING_ERR_0");
            }

        }
        else
        {
            Debug.Log("애러2");
            _uiMN._labelList[60].text = Localization.Get("LOADING_ERR_0");
        }
        // Both lines run on every path, error paths included, so the next call to this coroutine
        // is treated as a reload.
        GameData.Instance._loadCount++;

        GameData.Instance._isChkDataLoad = true;

    }

    /// <summary>
    /// On the first run without a "Notification" key, sets the key and turns notifications on. Once
    /// the key exists, this does nothing.
    /// </summary>
    public void CheckForNewData()
    {
        if (!PlayerPrefs.HasKey("Notification"))
        {
            PlayerPrefs.SetInt("Notification", 1);
            GameData.Instance._playerData._notification = true;
        }
    }

    //데이터 다시로드시 리셋
    public void ResetForReload(bool resetType)
    {
        // false returns to normal play: time resumes, the tutorial popup closes and loading ends.
        // true rebuilds the tutorial scene: it restores tax state, resets the store skin, clears
        // orders and staff, closes notices and marks the tutorial active.
        if (resetType == false)
        {
            Time.timeScale = 1;

            GameData.Instance._tutorialMN._tutorialState = false;

            GameData.Instance._tutorialMN._tutorialPopup.SetActive(false);
            GameData.Instance._loadingMN.EndLoading();
        }
        else if (resetType == true)
        {
            GameData.Instance._taxMN.RestoreScene();
            GameData.Instance._storeMN.ChangeStoreSkin(0);
            //order reset
            for (int k = 0; k < GameData.Instance._orderMN._currentOrderList.Count; k++)
            {
                GameData.Instance._orderMN._currentOrderList[k].GetComponent<OrderObj>().ResetClient();
            }
            GameData.Instance._orderMN._currentOrderList.Clear();
            //staff reset
            var mn = GameData.Instance._staffMN;
            for (int i = 0; i < mn._getStaffList.Count; i++)
            {
                // Destroy removes the staff objects at the end of the frame. Clearing the list
                // drops references to them right away.
                Destroy(mn._getStaffList[i]);
            }
            mn._getStaffList.Clear();

            GameData.Instance._uiMN.CloseAllNoticePopup();
            GameData.Instance._loadingMN.EndLoading();

            GameData.Instance._isNowTutorial = true;


        }

        GameData.Instance._loadingMN.enabled = true;
        // On a reload, state 4 lets Update resume immediately, even though the rest of LoadData is
        // still running.
        if (GameData.Instance._isChkDataLoad)
        {
            GameData.Instance._gameLoadingState = 4;
        }
    }



    public void UIChangeForCountry(string language)
    {
        switch (language)
        {
            case "Korean":
                break;
            case "ChineseTraditional":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Button handlers. Each passes a fixed index to ChangeLanguage, from 0 (Korean) through 4
    /// (ChineseSimplified).
    /// </summary>
    public void KoreanLan()
    {
        ChangeLanguage(0);
    }

    public void EnglishLan()
    {
        ChangeLanguage(1);
    }

    public void JapaneseLan()
    {
        ChangeLanguage(2);
    }
    public void ChineseTLan()
    {
        ChangeLanguage(3);
    }
    public void ChineseSLan()
    {
        ChangeLanguage(4);
    }

    void ChangeLanguage(int languageIndex)
    {
        string newlanguage = string.Empty;
        // When _day7Chk is set, the requested index is ignored and Traditional Chinese is forced.
        // In both branches the language is set before the refresh calls below, so they read the
        // new language.
        if (GameData.Instance._inappPurchaseMN._day7Chk==false)
        {
            switch (languageIndex)
            {
                case 0:
                    newlanguage = "Korean";
                    break;
                case 1:
                    newlanguage = "English";
                    break;
                case 2:
                    newlanguage = "Japanese";
                    break;
                case 3:
                    newlanguage = "ChineseTraditional";
                    break;
                case 4:
                    newlanguage = "ChineseSimplified";
                    break;
            }
            Localization.language = newlanguage;
        }
        else
        {
            newlanguage = "ChineseTraditional";
            Localization.language = "ChineseTraditional";
        }
        // The choice is persisted, then each dependent manager rebuilds its text, and finally the
        // listed labels are relocalized.
        PlayerPrefs.SetString("LanguageChange", newlanguage);
        GameData.Instance.SaveData();
        _uiMN.OpenLanguageSet();
        GameData.Instance._famousMN.LanguageChangeFamouseList();
        GameData.Instance._famousMN.CalculatePlayerFameous(0);
        GameData.Instance._staffBuffMN.CurrentAutoGrillState();
        GameData.Instance._serverMN.ChangeRecommandCodeLan();
        GameData.Instance._faceBookMN.ChangeFaceBookLanguage();
        GameData.Instance._achievementMN.InitRecommandRewardList();
        AllInputInput();
    }


    public void SetLanguage()
    {

        // English title order is applied first as the default; the branches below may override it.
        GameData.Instance._uiMN.ListOrder(_titleType, 1);

        // With _day7Chk set, only the title order and _playerData._language are changed, both to
        // Traditional Chinese.
        if (GameData.Instance._inappPurchaseMN._day7Chk == false)
        {
            // First run without a stored choice: the device language picks the title order and
            // language, and any unlisted language falls back to English. For example, a French
            // device gets English with title index 1.
            if (PlayerPrefs.HasKey("LanguageChange") == false)
            {
                switch (Application.systemLanguage.ToString())
                {
                    case "Korean":
                        GameData.Instance._uiMN.ListOrder(_titleType, 0);
                        GameData.Instance._playerData._language = "Korean";
                        break;
                    case "ChineseTraditional":
                        GameData.Instance._uiMN.ListOrder(_titleType, 3);
                        GameData.Instance._playerData._language = "ChineseTraditional";
                        break;
                    case "English":
                        GameData.Instance._uiMN.ListOrder(_titleType, 1);
                        GameData.Instance._playerData._language = "English";
                        break;
                    case "Japanese":
                        GameData.Instance._uiMN.ListOrder(_titleType, 2);
                        GameData.Instance._playerData._language = "Japanese";
                        break;
                    case "ChineseSimplified":
                        GameData.Instance._uiMN.ListOrder(_titleType, 3);
                        GameData.Instance._playerData._language = "ChineseSimplified";
                        break;
                    default:
                        GameData.Instance._uiMN.ListOrder(_titleType, 1);
                        GameData.Instance._playerData._language = "English";

                        break;
                }
                PlayerPrefs.SetString("LanguageChange", GameData.Instance._playerData._language);
                Localization.language = PlayerPrefs.GetString("LanguageChange");

            }
            else
            {
                // A stored value shorter than two characters is replaced by the device language,
                // or by English for an unlisted language.
                if (PlayerPrefs.GetString("LanguageChange").Length < 2)
                {
                    switch (Application.systemLanguage.ToString())
                    {
                        case "Korean":
                            Localization.language = Application.systemLanguage.ToString();
                            break;
                        case "ChineseTraditional":
                            Localization.language = Application.systemLanguage.ToString();
                            break;
                        case "English":
                            Localization.language = Application.systemLanguage.ToString();
                            break;
                        case "Japanese":
                            Localization.language = Application.systemLanguage.ToString();
                            break;
                        case "ChineseSimplified":
                            Localization.language = Application.systemLanguage.ToString();
                            break;
                        default:
                            Localization.language = "English";
                            break;
                    }

                    PlayerPrefs.SetString("LanguageChange", Localization.language);
                }

                // This switch has no default case. A stored name outside the five leaves
                // _playerData._language unchanged, and the next line writes that value back over
                // the key.
                switch (PlayerPrefs.GetString("LanguageChange"))
                {
                    case "Korean":
                        GameData.Instance._uiMN.ListOrder(_titleType, 0);
                        GameData.Instance._playerData._language = "Korean";
                        break;
                    case "ChineseTraditional":
                        GameData.Instance._uiMN.ListOrder(_titleType, 3);
                        GameData.Instance._playerData._language = "ChineseTraditional";
                        break;
                    case "English":
                        GameData.Instance._uiMN.ListOrder(_titleType, 1);
                        GameData.Instance._playerData._language = "English";
                        break;
                    case "Japanese":
                        GameData.Instance._uiMN.ListOrder(_titleType, 2);
                        GameData.Instance._playerData._language = "Japanese";
                        break;
                    case "ChineseSimplified":
                        GameData.Instance._uiMN.ListOrder(_titleType, 3);
                        GameData.Instance._playerData._language = "ChineseSimplified";
                        break;
                }
                Debug.Log("저장된 언어 " + PlayerPrefs.GetString("LanguageChange"));
                PlayerPrefs.SetString("LanguageChange", GameData.Instance._playerData._language);
            }


            // Applies whatever name ended up stored as the active localization language.
            Localization.language = PlayerPrefs.GetString("LanguageChange");

        }
        else
        {
            GameData.Instance._uiMN.ListOrder(_titleType, 3);
            GameData.Instance._playerData._language = "ChineseTraditional";
        }
        UIChangeForCountry(GameData.Instance._playerData._language);
        AllInputInput();
    }


    #region 피버모드

    public void FeverOnOff()
    {
        // Ending fever resets its timer and start flag, restores cost rate 1, adjusts the GameData
        // fever timer and the manager timer, sends every client out, empties every oven and hides
        // the fever popup.
        if (_feverTimeChk == false)
        {
            _feverTimer = 0;
            //다시 켜질 수 있는 조건을..만듦

            _feverStartChk = false;//피버모드 끝!
            _feverCostRate = 1;

            //특수 손님 이벤트 잔여시간조절.
            GameData.Instance._feverTimer = 1f;
            GameData.Instance._managerMN.timer = -2.5f;

            GameData.Instance._orderMN.AllClientExit();

            GameData.Instance._kitchenMN.AllOvenEmpty();

            GameData.Instance._uiMN.FeverPopupOnOff(false);
            Debug.Log("피버모드 끝");




        }
        else if (_feverTimeChk == true)
        {
            // Starting fever sets the start flag so Update begins filling _feverBar, doubles the
            // cost rate and shows the fever popup.
            _feverStartChk = true;
            _feverTimer = 0;
            GameData.Instance._feverTimer = 0.1f;
            GameData.Instance._managerMN.timer = -1.5f;

            //----------------------비용 두배 적용
            _feverCostRate = 2;
            Debug.Log("피버모드 시작");

            GameData.Instance._uiMN.FeverPopupOnOff(true);

        }
        // The flip happens after either branch, so the next call takes the other branch. _feverChk
        // is cleared on both paths.
        _feverTimeChk = !_feverTimeChk;
        _feverChk = false;
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // All per-frame logic waits for loading state 4. The client-arrival timer runs in every
        // frame of that state, tutorial or not.
        if (GameData.Instance._gameLoadingState == 4)
        {
            GameData.Instance._famousMN.ClientComeTimerSet();//클라이언트 수 오름


            // The tutorial suspends every timer in this block. The income tick and bankruptcy
            // countdown below still run.
            if (GameData.Instance._isNowTutorial == false)
            {
                _saveTimer += Time.deltaTime;
                if (_saveTimer > _limitSaveTimer)
                {
                    //get total play time
                    GameData.Instance._playerData._totalPlayTime += _saveTimer;

                    GameData.Instance._achievementMN.AchieveStateChk();

                    GameData.Instance._famousMN.FamouseGradeChk();

                    GameData.Instance._taxMN.SaveTaxData(false);
                    _saveTimer = 0;
                }

                _fatigueTimer += Time.deltaTime;

                // The fatigue interval is the base limit scaled by the research multiplier. For
                // example, 60 s × 0.8 = 48 s between ticks.
                fatigueLimit = GameData.Instance._isNowTutorial ? _fatigueTimerLimit : (_fatigueTimerLimit * GameData.Instance._researchCenterMN.StaffFatigueDecrease());

                if (_fatigueTimer > fatigueLimit)
                {
                    GameData.Instance._staffMN.WorkingStaffFatigue(false);
                    _fatigueTimer = 0;
                }


                _fatigueDCTimer += Time.deltaTime;

                fatigueDCLimit = GameData.Instance._isNowTutorial ? _fatigueDCTimerLimit : (_fatigueDCTimerLimit * GameData.Instance._researchCenterMN.StaffFatigueUp());


                if (_fatigueDCTimer > fatigueDCLimit)
                {
                    GameData.Instance._staffMN.WorkingStaffFatigue(true);
                    _fatigueDCTimer = 0;
                }


                //아침 밤
                if (_dailyTimer >= _dailyTimerLim)//아침 하루시작
                {
                    _dailyTimer = 0;
                    string sent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("CHANGE_MORNING"));
                    GameData.Instance._uiMN.ToastPopup(sent);
                    _dailyChk = true;
                    _dailyNightChk = false;
                    _dailyFirstChk = false;
                    if (!_dailyFirstChk)
                    {
                        MorningNightChange();
                    }
                }
                else
                {
                    _dailyTimer += Time.deltaTime;
                    // _dailyNightChk makes the night switch fire once per cycle, after the timer
                    // passes half the limit.
                    if (_dailyTimer > (_dailyTimerLim * 0.5f) && _dailyNightChk == false)//밤 오후 5시 시작
                    {
                        _dailyChk = false;
                        _dailyNightChk = true;
                        string sent = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("CHANGE_NIGHT"));
                        GameData.Instance._uiMN.ToastPopup(sent);
                        MorningNightChange();

                    }
                }

                // Unscaled time keeps uploads on schedule even while the game is paused with
                // timeScale 0.
                _serverUploadTimer += Time.unscaledDeltaTime;
                if (_serverUploadTimer > _serverUploadTimerLimit)
                {
                    StartCoroutine(GameData.Instance._serverMN.ServerInfoLoop());
                    _serverUploadTimer = 0;
                }

                //스페셜 팝업
                //보너스 스페셜 팝업 이벤트 추가



                if (GameData.Instance._playerData.specialPopupChk == false)
                {

                    if (GameData.Instance._bankMN.SpecialPopupChk())
                    {
                        GameData.Instance._playerData.specialPopupTimerLimit += Time.deltaTime;
                        if (GameData.Instance._playerData.specialPopupTimerLimit > _specialPopupFirstTimerLimit)
                        {
                            SpecialPopupTrigger();
                            _canSpecialPack = true;
                            _speicalPopupTimer = 0f;//선물포장이 나오면 타머 초기화


                        }
                    }
                    else
                    {
                        GameData.Instance._playerData.specialPopupChk = true;
                    }
                }
                else
                {
                    // Present cycle: count while the object is hidden, then show it; count while
                    // it is shown, then hide it.
                    if (GameData.Instance._bankMN._specialPopupPresentObj.activeInHierarchy == false)
                    {
                        _specialPopupPresentTimer += Time.deltaTime;
                        if (_specialPopupPresentTimer > _specialPopupPresentTimerLimit)
                        {

                            GameData.Instance._bankMN.SpecialPresentObjOnOff(true);
                            _specialPopupPresentTimer = 0f;
                            _canSpecialPack = true;
                        }
                    }
                    else
                    {
                        // SpecialPresentObjOnOff(false) resets this show timer, so each showing
                        // gets its full time.
                        _specialPopupPresentShowTimer += Time.deltaTime;
                        if (_specialPopupPresentShowTimer > _specialPopupPresentShowTimerLimit)
                        {
                            GameData.Instance._bankMN.SpecialPresentObjOnOff(false);
                        }
                    }

                }

                //선물 포장 구성 창이 띄워지고 사라지는 타이머
                if (_specialPopup.activeInHierarchy == true)
                {
                    if (_canSpecialPack)
                        _speicalPopupTimer += Time.unscaledDeltaTime;

                    _specialPopupGaze.fillAmount = _speicalPopupTimer / _specialPopupTimerLimit;
                    if (_speicalPopupTimer > _specialPopupTimerLimit)
                    {
                        GameData.Instance._uiMN.CloseAllPopup();
                        ResetSpecial();
                    }

                }


                //스타점수 팝업 이벤트 추가

                if (GameData.Instance._playerData.starScorePopupChk == false)
                {
                    GameData.Instance._playerData.starScorePopupTimerLimit += Time.deltaTime;
                    if (GameData.Instance._playerData.starScorePopupTimerLimit > _starScorePopupFirstTimerLimit)
                    {
                        StarScorePopupTrigger();
                        _canStarScore = true;
                        _starScoreTimer = 0f;//선물포장이 나오면 타머 초기화
                    }
                }


                //선물 포장 구성 창이 띄워지고 사라지는 타이머
                if (_starScore.activeInHierarchy == true)
                {
                    if (_canStarScore)
                        _starScoreTimer += Time.unscaledDeltaTime;

                    _starScorePopupGaze.fillAmount = _starScoreTimer / _starScoreTimerLimit;
                    if (_starScoreTimer > _starScoreTimerLimit)
                    {
                        GameData.Instance._uiMN.CloseAllPopup();
                        ResetStarScore();
                    }

                }


                //시즌 팝업 arA


                if (_seasonAPopupChk == true)
                {

                    // The season timer pauses while a notice popup is open, but the bar is redrawn
                    // every frame.
                    if (GameData.Instance._uiMN._noticePopupGroup.activeInHierarchy == false)
                    {
                        _seasonATimer += Time.unscaledDeltaTime;
                    }
                    _seasonATimerBar.fillAmount = _seasonATimer / _seasonATimerLimit;
                    if (_seasonATimer > _seasonATimerLimit)
                    {
                        SeasonPopupTimerSet(false);

                    }
                }


                if (_feverStartChk)
                {
                    // Fever runs on scaled time, so it stops while timeScale is 0. FeverOnOff ends
                    // fever once the bar is full.
                    _feverTimer += Time.deltaTime;
                    _feverBar.fillAmount = _feverTimer / _feverTimerLimit;

                    if (_feverTimer > _feverTimerLimit)
                    {

                        FeverOnOff();
                        _feverTimer = 0;
                    }
                }



                if (_specialGuestPopupChk)//특별 손님 이벤트
                {
                    _specialGuestPopupTimer += Time.unscaledDeltaTime;

                    _specialGuestBar.fillAmount = _specialGuestPopupTimer / _specialGuestPopupTimerLimit;

                    if (_specialGuestPopupTimer > _specialGuestPopupTimerLimit)
                    {
                        _uiMN.SpecialGuestEnd();
                    }
                }



                // Challenge mode ends through ChallengeModeEnd, which hides the timer object and
                // zeroes this timer.
                if (GameData.Instance._orderMN._nowChallengeMode)//챌린지 모드 조건
                {
                    _challengeModeTimer += Time.deltaTime;
                    _challengeModeBar.fillAmount = (_challengeModeTimer / _challengeModeTimerlimit);
                    if (_challengeModeTimer > _challengeModeTimerlimit)
                    {
                        ChallengeModeEnd();
                    }
                }




            }
            // Outside the tutorial guard, so income and salary ticks continue during the tutorial.
            _incomeRateTimerSec += Time.deltaTime;
            if (_incomeRateTimerSec > _limitIncomeRateTimerSec)
            {
                IncomeRate();
                _incomeRateTimerSec = 0;
            }

            //파산 타이머
            if (_chkBankurupcyTimer)
            {
                _bankurupcyTimer += Time.deltaTime;
                // Full gauge at 10 s. When it is reached, the countdown resets and hides, back-key
                // handling is set to None, and the bankruptcy select popup opens.
                _bankurupcyTimerGaze.fillAmount = _bankurupcyTimer * 0.1f;

                if (_bankurupcyTimer > 10f)
                {
                    _bankurupcyTimer = 0;
                    _bankurupcyTimerObj.SetActive(false);
                    _chkBankurupcyTimer = false;
                    GameData.Instance._backKeyMN.None();
                    GameData.Instance._uiMN.OpenBankurupcySelectPopup();
                }
            }

        }

    }

    public void MorningNightChange()//아침 밤 전환
    {
        // Morning. Every theme reverses overlay tween 4. Theme 17 also reverses its background
        // tween and reorders its themed objects, and theme 18 reverses its background tween and
        // hides its decoration.
        if (_dailyNightChk == false)//addition
        {
            if (GameData.Instance._playerData.currentStoreTheme == 17)
            {
                _uiMN._uiTweenAlpha[4].PlayReverse();
                _uiMN._uiTweenAlpha[4].enabled = true;
                _uiMN._bgTweenAlpha[0].PlayReverse();

                _uiMN._bgTweenAlpha[0].enabled = true;
                _uiMN.ListOrder(_uiMN._taiwanObj, 100);
            }
            else if (GameData.Instance._playerData.currentStoreTheme == 18)
            {
                _uiMN._uiTweenAlpha[4].PlayReverse();
                _uiMN._uiTweenAlpha[4].enabled = true;
                _uiMN._bgTweenAlpha[1].PlayReverse();
                _uiMN._bgTweenAlpha[1].enabled = true;
                _uiMN._christMas[0].SetActive(false);
            }
            else
            {
                _uiMN._uiTweenAlpha[4].PlayReverse();
                _uiMN._uiTweenAlpha[4].enabled = true;
            }


        }

        else if (_dailyNightChk == true)//when night starts
        {


            if (GameData.Instance._playerData.currentStoreTheme == 17)
            {
                _uiMN._uiTweenAlpha[4].PlayReverse();
                _uiMN._uiTweenAlpha[4].enabled = true;
                _uiMN._bgTweenAlpha[0].PlayForward();
                _uiMN._bgTweenAlpha[0].enabled = true;
                _uiMN.ListOrder(_uiMN._taiwanObj, 100, false);
            }
            else if (GameData.Instance._playerData.currentStoreTheme == 18)
            {
                _uiMN._uiTweenAlpha[4].PlayReverse();
                _uiMN._uiTweenAlpha[4].enabled = true;
                _uiMN._bgTweenAlpha[1].PlayForward();
                _uiMN._bgTweenAlpha[1].enabled = true;

                _uiMN._christMas[0].SetActive(true);
            }
            else
            {
                _uiMN._uiTweenAlpha[4].PlayForward();
                _uiMN._uiTweenAlpha[4].enabled = true;
            }

        }
    }

    /// <summary>
    /// Ends any running fever or challenge mode through their normal end paths, so the timers and
    /// UI reset with them.
    /// </summary>
    public void ResetAllEvent()
    {
        if (_feverStartChk)
        {
            FeverOnOff();
        }

        if (GameData.Instance._orderMN._nowChallengeMode)
        {
            ChallengeModeEnd();
        }
    }
    //챌린지 모드
    public void StartChallengeMode()
    {
        _challengeTimerObj.SetActive(true);
        GameData.Instance._orderMN.ChallengeModeStart();
    }

    public void ChallengeModeEnd()
    {
        _challengeTimerObj.SetActive(false);
        GameData.Instance._orderMN.EndChallengeMode();
        _challengeModeTimer = 0f;
    }

    #region 스페셜 및 스타점수 팝업 구현


    /// <summary>
    /// Shows the star-score popup only while its flag is false, then sets the flag and saves.
    /// Repeated calls do nothing.
    /// </summary>
    public void StarScorePopupTrigger()
    {
        if (GameData.Instance._playerData.starScorePopupChk == false)
        {
            GameData.Instance._uiMN.OpenStarScorePopup();
            GameData.Instance._playerData.starScorePopupChk = true;
            GameData.Instance.SaveData();

        }
    }

    /// <summary>
    /// Once-only, guarded by specialPopupChk: blocks the package in the bank, logs a "specialPopUp"
    /// event, opens the package and saves.
    /// </summary>
    public void SpecialPopupTrigger()
    {
        if (GameData.Instance._playerData.specialPopupChk == false)
        {
            GameData.Instance._bankMN.SpecialPackageBlock();
            GameData.Instance._firebaseMN.LogEvent("specialPopUp", string.Empty);
            GameData.Instance._uiMN.OpenSpecialPackage();

            GameData.Instance._playerData.specialPopupChk = true;
            GameData.Instance.SaveData();



        }
    }

    public void SeasonPopupTrigger()
    {
        // _day7Chk chooses which player flag guards the same season popup: _seasonItemB_Popup when
        // set, _seasonItemE_Popup otherwise. Each flag allows one showing.
        if (GameData.Instance._inappPurchaseMN._day7Chk == true)
        {
            if (GameData.Instance._playerData._seasonItemB_Popup == false)
            {
                GameData.Instance._uiMN.ShowSeasonAPopup();
                GameData.Instance._playerData._seasonItemB_Popup = true;
                GameData.Instance.SaveData();
            }

        }
        else
        {
            if (GameData.Instance._playerData._seasonItemE_Popup == false)
            {
                GameData.Instance._uiMN.ShowSeasonAPopup();
                GameData.Instance._playerData._seasonItemE_Popup = true;
                GameData.Instance.SaveData();
            }
        }
    }
    /// <summary>
    /// Fame thresholds: above 1 tries the special popup, above 5 the star-score popup, and above 7
    /// the season popup if season items are enabled. A level-6 player tries the first two, and each
    /// shows only if it has not shown before.
    /// </summary>
    public void SpecialPopupFamousTrigger()
    {
        if (GameData.Instance._playerData.playerFameLevel > 1)
        {
            SpecialPopupTrigger();
        }
        if (GameData.Instance._playerData.playerFameLevel > 5)
        {
            StarScorePopupTrigger();
        }

        if (GameData.Instance._bankMN._seasonItemEnable)
        {
            if (GameData.Instance._playerData.playerFameLevel > 7)
            {
                SeasonPopupTrigger();//pop
            }

        }

    }

    public void CanSpecialPopup()
    {
        _canSpecialPopup = true;
    }

    public void CannotSpecialPopup()
    {
        _canSpecialPopup = false;
    }

    public void ReopenChk()
    {

        // Reshows the package and pauses time only when it is unfinished and allowed. Otherwise
        // time resumes at normal speed.
        if (GameData.Instance._playerData.specialPopupDone == false && _canSpecialPopup == true)//다닫아지지 않을 경우 선물포장이 나오도록(파산 알아보기를 열었을 경우 보임)
        {
            Debug.Log("스페셜 팝업 생성");
            GameData.Instance._bankMN.SpecialPackageBlock();
            GameData.Instance._uiMN.OpenSpecialPackage();
            Time.timeScale = 0;
            _bankurupcySelectTimerChk = true;
        }
        else
        {
            Time.timeScale = 1;

        }
    }

    public void SeasonPopupTimerSet(bool direction)
    {
        // false closes the season popup and stops its timer. true starts a fresh countdown from 0.
        if (direction == false)
        {
            _seasonAPopupChk = false;
            _seasonATimer = 0f;
            GameData.Instance._uiMN.CloseSeasonAPopup();
        }
        else if (direction == true)
        {
            _seasonAPopupChk = true;
            _seasonATimer = 0f;

        }

    }

    public void ResetSpecial()
    {
        // Marks the special package as done and saves, so ReopenChk will not reshow it.
        _bankurupcySelectTimer = _specialPopupTimerLimit + 1;
        GameData.Instance._playerData.specialPopupDone = true;
        GameData.Instance.SaveData();
    }

    public void ResetStarScore()
    {
        GameData.Instance._playerData.starScorePopupDone = true;
        GameData.Instance.SaveData();
    }


    #endregion


    //돈 관련

    public void GoldGet(int gold, bool saveChk = true)//돈 관련 + gold to output(수입) - gold to input(지출)
    {
        // Positive amounts add to the income total. Zero or negative amounts add to the spending
        // total, which therefore grows more negative.
        if (gold > 0)
        {
            _t._totalIncome += gold;
        }
        else
        {
            _t._totalUsingGold += gold;
        }
        // The sum is computed in long, so the balance is not held to int range.
        long newGold = GameData.Instance._playerData.gold + gold;
        // A balance of 0 or less starts the bankruptcy countdown. The timer is zeroed only when
        // the countdown is not already visible, so repeated spending does not restart it. A
        // positive balance cancels the countdown and parks the timer at 10.
        if (newGold <= 0)
        {
            if (_bankurupcyTimerObj.activeInHierarchy == false)
            {
                _bankurupcyTimer = 0f;
            }
                _bankurupcyTimerObj.SetActive(true);
                _chkBankurupcyTimer = true;
                GameData.Instance._soundMN.TimerSound(true);
            
        }
        else
        {
            _bankurupcyTimerObj.SetActive(false);
            GameData.Instance._soundMN.TimerSound(false);
            _chkBankurupcyTimer = false;
            _bankurupcyTimer = 10f;
        }
        GameData.Instance._uiMN.ValueChangeTween(1);
        // The label is updated from newGold before the value is stored in player data.
        GameData.Instance._uiMN._labelList[4].text = GameData.Instance._unitChangeMN.ChangeUnit(newGold);

        // The floating text reads "+amount" only for positive amounts.
        if (saveChk)
        {
            string s = string.Empty;
            if (gold > 0)
            {
                s = "+" + gold;
            }
            _goldShow.GetComponent<UILabel>().text = s;
            GameData.Instance._uiMN.ShowValueChangeTweenPosAndAlpha(_goldShow, true, _goldChangeParent);
        }
        GameData.Instance._playerData.gold = newGold;

        // A new high balance updates maxGold and, outside the tutorial, the leaderboard.
        if (newGold > GameData.Instance._playerData.maxGold)
        {

            GameData.Instance._playerData.maxGold = newGold;
            if (!GameData.Instance._isNowTutorial)
            {
                GameData.Instance._socialMN.UpdateLeaderBoard(newGold);

            }
        }
        // IncomeRate passes false, so per-tick income neither saves nor shows floating text.
        if (saveChk)
        {
            GameData.Instance.SaveData();
        }
    }


    public void IncomeRate()
    {
        // The current spend time is the divisor for the per-second averages below.
        float sec = _t._currentSpendTime;

        usingGoldRate = 0f;
        salaryGoldRate = 0f;
        // Below fame level 5 both rates stay 0. At level 5 or above, the microdust gold rate for
        // the current grade is reduced by the buff fraction (for example -10 × (1 - 0.2) = -8),
        // and the staff salary is added as a negative value.
        if (GameData.Instance._playerData.playerFameLevel >= 5)
        {
            usingGoldRate = _microdustMN._goldPerSec[_microdustMN.currentGrade];   //콜렛션 이펙트
            float decreasePercent = GameData.Instance._nowDustGradeValue.buff;
            usingGoldRate = usingGoldRate * (1 - decreasePercent);
            salaryGoldRate = GameData.Instance._staffMN.CalculateStaffSalary() * -1f;
        }



        // The bottom-ad setting adds a flat 5 to the usage rate, even below fame level 5.
        if (GameData.Instance._playerData.bottomAdsOnOff == true)
        {
            usingGoldRate = usingGoldRate + 5f;
        }

        totalUsingGoldRate = usingGoldRate + salaryGoldRate;
        // The cast truncates toward zero, so a combined rate of -7.9 applies -7 gold.
        GoldGet((int)totalUsingGoldRate, false);
        // After the tick is applied, both rate fields are replaced with running averages: the
        // spending and income totals divided by the spend time.
        totalUsingGoldRate = _t._totalUsingGold / sec;
        getGoldRate = _t._totalIncome / sec;

        _uiMN._labelList[35].alpha = 0;
        _uiMN._labelList[35].text = Localization.Get("UI_TITLE_107") + " " + salaryGoldRate.ToString("N1");
        // A rate of zero or less uses the UI_TITLE_64 caption and a positive rate uses
        // UI_TITLE_306.
        if (usingGoldRate <= 0f)
            _uiMN._labelList[36].text = Localization.Get("UI_TITLE_64") + " " + usingGoldRate.ToString("N1");

        else
            _uiMN._labelList[36].text = Localization.Get("UI_TITLE_306") + " " + usingGoldRate.ToString("N1");
        _uiMN._labelList[37].text = getGoldRate.ToString("N1");
        _uiMN._labelList[38].text = totalUsingGoldRate.ToString("N1");

        _uiMN.ShowValueChangeTweenPosAndAlpha(_timerPerDecreaseSalaryShow, false);
        _uiMN.ShowValueChangeTweenPosAndAlpha(_timerPerDecreaseGoldShow, false);
    }

    /// <summary>
    /// Shows the sum of the temporary per-second gain and loss values in the same label that
    /// IncomeRate writes to.
    /// </summary>
    public void IncomeRateSec()//genU
    {
        float viewValue = GameData.Instance._tempGetGold_Sec + GameData.Instance._tempLoseGold_Sec;
        _uiMN._labelList[37].text = viewValue.ToString("N1");
    }

    /// <summary>
    /// The pickup sound plays only for gains. A spend adds its absolute value to totalUsingDia; for
    /// example, -30 adds 30. Every call updates the label and saves.
    /// </summary>
    public void DiaGet(long dia)
    {
        if (dia > 0)
        {
            GameData.Instance._soundMN.ClickSound((int)SoundList.Dev_Biyong_Eat);
        }
        long diamond = GameData.Instance._playerData.diamond;

        if (dia < 0)
        {
            GameData.Instance._playerData.totalUsingDia += dia * -1;
        }

        diamond = diamond + dia;
        _uiMN._labelList[5].text = diamond.ToString();
        GameData.Instance._playerData.diamond = diamond;
        GameData.Instance.SaveData();
    }

    /// <summary>
    /// Debug helpers that pass fixed amounts through the normal GoldGet and DiaGet paths.
    /// </summary>
    public void CheatGold()
    {
        GoldGet(20000);
    }

    public void CheatDia()
    {
        DiaGet(10);
    }

    public void EndGame()
    {
        // When an interstitial ad is ready, the end-ad path takes over. Otherwise the game saves
        // and quits right away.
        GameData.Instance._backKeyMN.None();
        GameData.Instance._adsManager.RemoveBannerAds();
        if (GameData.Instance._adsManager._admobMN.interstitial.IsLoaded())
        {
            GameData.Instance._adsManager._admobMN.ShowEndAds();
        }
        else
        {
            EndGameDone();
        }
    }

    public void EndGameDone()
    {
        Debug.Log("Game FIn");
        // Saves before Application.Quit so the last state is kept.
        GameData.Instance.SaveData();
        Application.Quit();
    }

    //minidust

    public void MicrodustDecreaseMentEvent()
    {
        // Looks up the current staff ment; a missing index throws KeyNotFoundException. The effect
        // is microDust × eventValue × -1, so 200 × 0.1 sends -20 to ApplyTaxData(2, 0, ...).
        int index = GameData.Instance._currentMentIndex;
        GameData.StaffMentData m = GameData.Instance._staffMentDataDic[index];
        float effectValue = (float)(GameData.Instance._playerData.microDust * m.eventValue * -1d);
        GameData.Instance._taxMN.ApplyTaxData(2, 0, effectValue);
        _uiMN.CloseAllPopup();
        _uiMN.ShowValueChangeTweenPosAndAlpha(_microDustDecreaseShow, false, _uiMN._labelList[6].transform);
    }

    public void GetGoldMentEvent()
    {
        int index = GameData.Instance._currentMentIndex;
        GameData.StaffMentData m = GameData.Instance._staffMentDataDic[index];
        // The ment's event value is truncated to int before it is credited through GoldGet, which
        // also saves.
        GoldGet((int)m.eventValue);
        GameData.Instance._uiMN.CloseAllPopup();
    }


    public void PlayerFameUpdate(float fameValue)
    {
        GameData.Instance._uiMN._labelList[7].text = fameValue.ToString();
    }

    /// <summary>
    /// A stored value of 0 or less counts as the first play. Otherwise the truncated TotalDays of
    /// the two tick counts is compared as a UTC day number; for example, 23:50 UTC and 00:10 UTC
    /// the next day differ by one. The stored time is updated only when true is returned.
    /// </summary>
    public bool ChkToday()
    {
        if (GameData.Instance._playerData._dailyChkTime > 0)
        {
            long savedTicks = GameData.Instance._playerData._dailyChkTime;
            TimeSpan savedTime = new TimeSpan(savedTicks);
            long nowTicks = DateTime.UtcNow.Ticks;
            TimeSpan nowTime = new TimeSpan(nowTicks);
            if ((int)savedTime.TotalDays != (int)nowTime.TotalDays)
            {
                GameData.Instance._playerData._dailyChkTime = DateTime.UtcNow.Ticks;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            Debug.Log("It's First Play");
            GameData.Instance._playerData._dailyChkTime = DateTime.UtcNow.Ticks;
            return true;
        }

    }
    /// <summary>
    /// Starts the GameData cloud-load coroutine on this component.
    /// </summary>
    public void LoadCloudSave()
    {
        StartCoroutine(GameData.Instance.LoadFromCloud());
    }

    public void LoadSceneAgain()
    {
        Application.Quit();
        GameData.Instance._backKeyMN.LoadCloudData();

    }

    public void AllInputInput()
    {
        for (int k = 0; k < _uiInputLabel.Count; k++)
        {
            _uiInputLabel[k].text = Localization.Get(_uiInputString[k]);
        }

    }

    public void ChkBazukaAds()
    {
        StartCoroutine(ChkBazukaAdsDone());
    }
    /// <summary>
    /// Waits 2 s in real time, then shows the banner and restarts its fade, unless "BazukaAds" is 1
    /// or the tutorial is running.
    /// </summary>
    public IEnumerator ChkBazukaAdsDone()
    {
        yield return new WaitForSecondsRealtime(2f);
        if (PlayerPrefs.GetInt("BazukaAds") != 1)
        {
            if(GameData.Instance._isNowTutorial == false)
            {
                _bazukaObj.SetActive(true);
                _bazukaTween.ResetToBeginning();
                _bazukaTween.enabled = true;
            }

        }
    }

    public void GoBazukaUrl()
    {
        // Hides the banner, grants 1 diamond, opens the address and writes "BazukaAds" = 1, so
        // later checks skip the banner.
        _bazukaObj.SetActive(false);
        GameData.Instance._gm.DiaGet(1);
        Application.OpenURL(_bazukaURL);       
        PlayerPrefs.SetInt("BazukaAds",1);
    }
    public void CloseBazukaUrl()
    {
        _bazukaObj.SetActive(false);
    }

}
