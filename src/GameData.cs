/*
 * Holds the game's shared runtime state in one lazily created instance and keeps the player's
 * progress on disk. Managers reach each other and the per-session counters through the public
 * fields, while PlayerData carries everything that survives a restart. SaveData writes PlayerData
 * with BinaryFormatter into a rotation of ten slot files, and at intervals also copies it to
 * PlayerPrefs and makes a Google cloud save; LoadProcess picks the slot stamped last and falls
 * back to PlayerPrefs. Tutorial play uses its own file through SaveDataTuto and LoadTutoData. A
 * cloud restore runs ConfirmCloudData first, which caches and previews the cloud save, then
 * LoadFromCloud, which writes it as the newest slot for the next load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

public class GameData
{

    #region Singleton

    /// <summary>
    /// Created on the first read of Instance; nothing else in this class assigns it.
    /// </summary>
    static GameData instance = null;
    /// <summary>
    /// Every caller shares this one object, so the fields below act as global state for the whole
    /// game.
    /// </summary>
    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Private, so Instance is the only way to get an object.
    /// </summary>
    private GameData()
    {
    }
    #endregion

    /// <summary>
    /// Manager references shared by the whole game. Nothing in this class assigns them, yet
    /// SaveData, ConfirmCloudData and LoadFromCloud call _serverMN, _socialMN, _loadingDelay, _uiMN
    /// and _gm, so those must be set before those methods run.
    /// </summary>
    public GM _gm;
    public UIMN _uiMN;
    public OrderMN _orderMN;
    public CollectionMN _collectionMN;
    public PurchaseMN _purchaseMN;
    public KitchenMN _kitchenMN;
    public TaxMN _taxMN;
    public FamousMN _famousMN;
    public SoundMN _soundMN;
    public StaffMN _staffMN;
    public ManagerMN _managerMN;
    public StoreMN _storeMN;
    public GotChaMN _gotchaMN;
    public StaffBuffMN _staffBuffMN;
    public PartTimeJobMN _partTimeJobMN;
    public UnitChangeMN _unitChangeMN;
    public LoadingMN _loadingMN;
    public AdsManager _adsManager;
    public SocialMN _socialMN;
    public FaceBookMN _faceBookMN;
    public MicrodustMN _microdustMN;
    public BankMN _bankMN;
    public InappPurchaseMN _inappPurchaseMN;
    public LocalizationBuilder _localizationBuilder;
    public TutorialMN _tutorialMN;
    public GodBlessMN _godBlessMN;
    public FirebaseMN _firebaseMN;
    public LoadingDelay _loadingDelay;
    public BackKeyMN _backKeyMN;
    public ResearchCenterMN _researchCenterMN;
    public AchievementMN _achievementMN;
    public ServerMN _serverMN;
    public NoticeMN _noticeMN;
    public CouponMN _couponMN;
    public SpriteLoadMN _spriteLoadMN;
    public PackageMN _packageMN;
    public SolvinixSDK _solvinixSdk;
    public bool _noticeChk = false;
    public bool isLoadSocialInit = false;
    public bool _isChkDataLoad = false;
    public int _gameLoadingState = 0;
    public float _feverTimer = 1f;
    /// <summary>
    /// While true, SaveData returns without writing; tutorial progress goes through SaveDataTuto to
    /// its own file instead.
    /// </summary>
    public bool _isNowTutorial = false;
    public int _currentSelectOven = 0;
    public int _currentSelectOvenType = 0;
    public int _currentSelectOvenLevel = 0;
    public int _currentSelectClientOrder = 0;
    public int _totalNeedFishCount = 0;
    public int _nowGrilledCount = 0;
    public int _currentSellCount = 0;
    public int staffCountLimit = 20;
    public float _currentClientComeDelay = 0;
    public int _totalStepCount = 0;
    public int _currentMentIndex = 0;
    public int _tutorialDia = 0;
    public int _serverLoadState = 0;
    public float _tempGetGold = 0f;
    public float _tempGetGold_Sec = 0f;
    public float _tempLoseGold = 0f;
    public float _tempLoseGold_Sec = 0f;
    public int _index = 0; // 어댑터 리스트 인덱스위치
    public string _userNum;
    public string _presenter = string.Empty;
    public int _presenterCount = 0;
    public int _loadCount;
    public bool _iphonePause = false;
    public bool _canSaveData = true;
    /// <summary>
    /// Inserted as the first argument of the cloud-save preview text built in ConfirmCloudData.
    /// </summary>
    public string _saveFileDataLog = string.Empty;
    public string _storeName;
    #region Data

    /// <summary>
    /// The live save state. SaveData serializes this same object, and LoadProcess, LoadTutoData and
    /// the PlayerPrefs fallback replace it wholesale with the object they read.
    /// </summary>
    public PlayerData _playerData = new PlayerData();
    /// <summary>
    /// Frame time that keeps advancing while the game is paused. When Time.timeScale is 0, as
    /// LoadFromCloud sets it, Time.deltaTime is 0, so the unscaled delta is returned instead.
    /// </summary>
    static public float dT
    {
        get
        {
            float dT = Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
            return dT;
        }

        set { }
    }
    public TutorialData _tutorialData;
    public GrilledFishData _grilledFishData;
    public OvenSpaceData _ovenSpaceData;
    public CollectionData _collectionData;
    public ClientData _clientData;
    public TaxData _taxData;
    public EmptyOvenMN _emptyOvenMN;
    public StaffObjMN _staffObjMN;
    public StaffListObj _staffListObj;
    public StaffGotChaObj _staffGotChaObj;
    public StoreObjMN _storeObjMN;
    public PurchaseObj _purchaseObj;
    public PartTimeJobObjMN _partTimeJobObjMN;
    public StaffBuffObjMN _staffBuffObjMN;
    public BankLoanObjMN _bankLoanObjMN;
    public ReopenStaffGetSlotObj _reOpenStaffGetSlotObj;
    public RewardObj _rewardObj;
    [Serializable]
    public struct TutorialData
    {
        public int tutorGold;
        public int currentStoreSkin;
    }
    #endregion
    #region PlayerData
    /// <summary>
    /// Everything that survives a restart. BinaryFormatter writes the whole object graph, so every
    /// type reachable from these fields must carry [Serializable], and the field names and types
    /// form the format that LoadProcess, LoadTutoData and ConfirmCloudData read back. The initial
    /// values are those of a brand-new game.
    /// </summary>
    [Serializable]
    public class PlayerData
    {
        /// <summary>
        /// LoadFromCloud accepts a cloud save only when its value here is strictly larger than the
        /// local one.
        /// </summary>
        public double _totalPlayTime = 0f;
        public string _titleName = string.Empty;
        public string _language = string.Empty;
        /// <summary>
        /// Set to DateTime.UtcNow.Ticks by SaveData and LoadFromCloud just before writing;
        /// LoadProcess loads the slot where this value is largest.
        /// </summary>
        public long _lastPlayTime;
        public long _dailyChkTime;
        public bool _bgmOnOff = true;
        public bool _soundOnOff = true;
        /// <summary>
        /// Slot number the next SaveData call writes: even values from 0 to 18, advanced by 2 and
        /// wrapped from 20 back to 0, so saves cycle through ten files.
        /// </summary>
        public int _nowSaveNumber = 0;
        public int _bankurupcyCount;
        public int _totalFishCount = 0;
        public bool nowLoan = false;
        public int currentSelectLoan = 0;
        public int interestCount = 0;
        public float nowLoanTimer = 0f;
        public bool bottomAdsOnOff = false;
        public float bannerTimer = 0f;
        public int tutorialStep = 0;
        public int tutorialProgress = 0;
        public bool _tutorial = false;
        public bool _tutorialEasy = false;
        public bool sponserTap = false;
        public bool specialTap = false;
        public bool specialPopupChk = false;
        public bool specialPopupDone = false;
        public float specialPopupTimerLimit = 0.0f;
        public bool starScorePopupChk = false;
        public bool starScorePopupDone = false;
        public float starScorePopupTimerLimit = 0.0f;
        public int reOpenCount = 0;
        public int playerFameLevel = 0;
        public float totalFameExp = 0.0f;
        public int nowGodBless = 0;
        public int currentGodBlessType = 0;
        public float godBlessTimer = 0.0f;
        public float godBlessDelayTimer = 0.0f;
        public float godBlessDelayTimerLimit = 0.0f;
        public int gotchaCount = 0;
        public int grilledSuccessCount = 0;
        public int searchFishCount = 0;
        public int researchCount = 0;
        public bool likeChk = false;
        public int grilledFailCount = 0;
        public long maxGold = 0;
        /// <summary>
        /// Starts with four true entries, unlike the empty lists that follow.
        /// </summary>
        public List<bool> _specialPackage = new List<bool> { true, true, true, true };
        public List<bool> _specialPackage_New = new List<bool>();
        public List<bool> _onePlusOneDia = new List<bool>();
        #region 보유 재화
        /// <summary>
        /// Starting gold balance of a new game.
        /// </summary>
        public long gold = 20000;
        public long diamond = 0;
        #endregion
        public String _nickName;
        public String _uuid;
        public bool _nowAutoGrilled = true;
        public int needForSearchFishGold = 1000;
        public int needForSearchFishDia = 1;
        public long totalUsingDia = 0;
        public int creaditPoint = 1;
        public bool staffSalaryFirstInfo = false;
        public bool staffSalaryChk = false;
        public int currentBranch = 0;
        public int currentStoreTheme = 0;
        public int currentPartTimeJobIndex = 0;
        public int currentApplyBuff = 0; //근무 직원수
        public int dailyFreeAdsCount = 10;
        public int dailyFreeAdsDiaCount = 1;
        public int currentWeek = 0;
        public int currentYear = 0;
        public int currentMonth = 0;
        public int microDustLevel = 1;
        public double microDust = 0.0f;
        public double currentDiscountMicrodust = 0.0f;
        public bool facebookLogin = false;
        public bool shareFacebookLink = false;
        public bool firstEnterSocialBtn = false;
        public int firstMessageReward = 0;
        public List<int> _tutorialChk = new List<int>();
        public List<int> _reserachLevel = new List<int>();
        public bool _cloudSaveUse = false;
        public bool _cloudSaveIcon = true;
        public string _cloudSaveMsg = string.Empty;
        public bool _googleSocialChk = false;
        public bool _useMDMonitor = false;
        public int _useMDMonitorLocalCode = 0;
        public bool _enableMDMonitor = true;
        public bool _notification = true;
        public int _oneDaySelectRegionMicrodust = 0;
        public bool _seasonItemA_White = false;
        public bool _seasonItemA_Popup = false;
        public bool _seasonItemB_Taiwan = false;
        public bool _seasonItemB_Popup = false;
        public bool _seasonItemC_Jap = false;
        public bool _seasonItemC_Popup = false;
        public bool _specialGuestExplain = false;
        public bool _seasonItemD_ChristMas = false;
        public bool _seasonItemD_Popup = false;
        public bool _seasonItemE_Popup = false;
        public List<int> _reOpenClienIndex = new List<int>(){0,0,0,0,0,0,0,0};
        /// <summary>
        /// Eight entries, with only the first slot open in a new game; _reOpenClienIndex above also
        /// starts with eight zeros.
        /// </summary>
        public List<bool> _canGetClientSlot = new List<bool> { true, false, false, false, false, false, false, false };
        /// <summary>
        /// Dictionaries are serialized together with their contents, so each value type stored in
        /// them is marked [Serializable].
        /// </summary>
        public Dictionary<int, GrilledFishData> _grilledFishData = new Dictionary<int, GrilledFishData>();
        public Dictionary<int, OvenSpaceData> _ovenSpaceDataDic = new Dictionary<int, OvenSpaceData>(); //람다 데이터
        public Dictionary<int, OvenSpaceData> _ovenSpaceDataList = new Dictionary<int, OvenSpaceData>();
        public Dictionary<int, CollectionData> _collectionDataList = new Dictionary<int, CollectionData>();
        public Dictionary<int, ClientData> _clientDataList = new Dictionary<int, ClientData>();
        public Dictionary<int, TaxData> _taxDataList = new Dictionary<int, TaxData>();
        public Dictionary<int, StaffSaveData> _staffDataList = new Dictionary<int, StaffSaveData>();
        public Dictionary<int, StoreData> _storeDataList = new Dictionary<int, StoreData>();
        public Dictionary<int, FamousData> _famousDataList = new Dictionary<int, FamousData>();
        public Dictionary<int, FishSaveData> _fishDataList = new Dictionary<int, FishSaveData>();
        public Dictionary<String, AchievementSaveData> _achievementSaveData = new Dictionary<String, AchievementSaveData>();
        public Dictionary<int, NoticeData> _noticeSaveData = new Dictionary<int, NoticeData>();
        public Dictionary<int, SpecialGuest> _specialGuestData = new Dictionary<int, SpecialGuest>();
        public List<int> _noticeSaveDataList = new List<int>();
        public List<bool> _achiveRewardGet = new List<bool>();
        public List<String> _faceBookFriendList = new List<string>();
    }
    #endregion
    #region 업무기록부
    [Serializable]
    public struct TaxData // 0~8 어레이_연도
    {
        public int countMonth; // 개월 수
        public int currentSellCost; // 누적 판매 가격
        public int monthToMinute; // 분단위 => 월
        public int purchaseFishCount; // 판매 물고기수
        public int purchaseOven; // 구매업그레이드 가격
        public int ovenUpgrade; // 판매 오븐업그레이드 가격
        public int purchaseDeco; // 판매구매 장식 가격
        public int humanSalary; // 알바 인건비
        public int purchaseStore; // 장식 구입 개수
        public float currentDiscountMicrodust; // 미세먼지 할인가
        public float microDustDecreaseValue; // 미세먼지 감소량
        public int sellFish; // 판매한 금액
        public int sellOven; // 판매한 금액
        public int companyHelp;
        public int totalIncome; // 총 시간계 수입
        public int visitCount; // 게임입장 수
        public int sellLevel; // 서비스 레벨
        public float currentSpendTime; // 게임 플레이타임 => 월
        public bool isCanCharggedTax; // 세금 정산받기 가능 여부    
        public int totalUsingGold;
    }
    [Serializable]
    public struct ClientData
    {
        public int type; // 카운트 타입
        public float waitingTime; //경과 시간
        public int taste; //손님 입맛
        public int gold; // 획득 골드
        public int purhcaseCount; // 몇번째 손님인지
        public float remainWatingTime;
        public int orderTypeCount; //종류 갯수
        public int orderType_0; // 물고기 번호
        public int orderType_1; //물고기 번호
        public int orderType_2; // 물고기 번호
        public int orderCount_0; //주문수량
        public int orderCount_1; // 주문수량
        public int orderCount_2; //주문수량
    }
    [Serializable]
    public struct CollectionData
    {
        public int type; // 물고기 번호
        public int count; //잡은 수량
    }
    [Serializable]
    public struct OvenSpaceData
    {
        public int currentBranch; // 현재 지점
        public int currentStoreTheme; // 현재 스킨
        public int currentMecroFishType; // 현재 화로 타입
        public int order; // 화로 베열 순서
        public int type;
        public int level;
        public bool purchased; // 구입 여부
        public bool canClick; // 클릭 가능
    }
    [Serializable]
    public struct FamousData
    {
        public int type;
        public bool achieve;
        public bool getReward; // 보상 수령여부
    }
    public FamousData _famousData;
    #endregion 
    #region Manager
    /// <summary>
    /// Table rows such as this one are kept on GameData itself, not in PlayerData, so they are
    /// never part of a save file; StaffSaveData below is the saved counterpart held in
    /// PlayerData._staffDataList.
    /// </summary>
    [Serializable]
    public struct StaffLoadData
    {
        public int index;
        public int grade;
        public int design;
        public string designName;
        public float exp;
        public float crush;
        public float sense;
        public string name;
        public string nameCode;
        public float fatigue;
        public int skillType;
        public float skillTypeValue;
        public int managerSkill;
    }
    public StaffLoadData _staffLoadData;
    public Dictionary<int, StaffLoadData> _staffLoadDataDic = new Dictionary<int, StaffLoadData>();
    [Serializable]
    public struct StaffBuffData
    {
        public int index;
        public string buffType;
        public string buffTitle;
        public string code;
        public int needStaffCount;
        public float effect;
        public int buffTypeIndex;
        public string buffTypeName;
    }
    public StaffBuffData _staffBuffData;
    public Dictionary<int, StaffBuffData> _staffBuffDataDic = new Dictionary<int, StaffBuffData>();
    #endregion
    #region StaffData
    [Serializable]
    public struct StaffSaveData
    {
        public int index;
        public float exp;
        public float crush;
        public float sense;
        public float fatigue;
        public float currentCrushChkTimer;
        public int grilledFishCount;
        public int griiledScoreTotal;
        public int currentOrder;
        public bool purchased;
        public bool firstGet;
        public bool expMaxRewardGet;
        public int workingType;
        public bool oneMorGotchaed;
    }
    public StaffSaveData _staffSaveData;
    #endregion
    #region Store
    [Serializable]
    public struct StoreData
    {
        public int type;
        public int currentBranch;
        public bool purchased;
    }
    public StoreData _storeData;
    /// <summary>
    /// Carries no [Serializable] mark, which BinaryFormatter would require if this type were ever
    /// stored in PlayerData; it is only held on GameData.
    /// </summary>
    public struct StoreLoadData
    {
        public int index;
        public string nameCode;
        public int goldCost;
        public int diaCost;
        public int skillType;
        public int skillPoint;
        public int patternType;
        public int buildingType;
    }
    public StoreLoadData _storeLoadData;
    public Dictionary<int, StoreLoadData> _storeLoadDataDic = new Dictionary<int, StoreLoadData>();
    #endregion
    #region famousData
    [Serializable]
    public struct FameData
    {
        public int fameLevel;
        public string fameTitle;
        public string fameTitleCode;
        public long promotionPower;
        public float clientCome;
        public float sellPrice;
        public int maxOrder;
        public int maxCreadit;
        public int reopenHelpGold;
        public int reopenHelpDia;
        public int maxTypeCount;
        public float typeOrderRate;
        public int fishTypeRange;
    }
    public FameData _fameData;
    public Dictionary<int, FameData> _fameDataDic = new Dictionary<int, FameData>();
    #endregion
    #region StaffMentData
    [Serializable]
    public struct StaffMentData
    {
        public int index;
        public int type;
        public string ment; //말문
        public string mentCode;
        public int num1; // 숫자1
        public int num2; // 숫자2
        public int answer; // 정답
        public int eventType; // 이벤트 타입
        public float eventValue; // 이벤트 벨류
    }
    public StaffMentData _staffMentData;
    public Dictionary<int, StaffMentData> _staffMentDataDic = new Dictionary<int, StaffMentData>();
    #endregion
    #region FishData
    /// <summary>
    /// Table row for one fish; FishSaveData below is the per-player part kept in
    /// PlayerData._fishDataList and so written to saves.
    /// </summary>
    [Serializable]
    public struct FishLoadData
    {
        public int index;
        public string name;
        public string nameCode;
        public int level;
        public string explain;
        public string explainCode;
        public float getRate;
        public int diaCost;
        public int goldCost;
        public float tasteExp;
        public float microdust;
        public float microdustDC;
        public float fameExpUp;
        public float goldAdd;
        public float expRate;
    }
    [Serializable]
    public struct FishSaveData
    {
        public int index;
        public int level;
        public float tasteExp;
        public float microdust;
    }
    public FishLoadData _fishLoadData;
    public Dictionary<int, FishLoadData> _fishLoadDataList = new Dictionary<int, FishLoadData>();
    public FishLoadData _fishSaveData;
    #endregion
    #region 문어 손님 데이터
    [Serializable]
    public struct SpecialGuest
    {
        public int index;
        public int trustLevel;
    }
    public SpecialGuest _specialGuest;
    [Serializable]
    public struct GrilledFishData
    {
        public int type;
        public float totalScore;
        public int grilledState;
        public int price;
        public int taste;
    }
    #endregion
    #region 업적
    #region StaffData
    /// <summary>
    /// Achievement table row held on GameData; PlayerData._achievementSaveData holds the saved
    /// AchievementSaveData values, keyed by string.
    /// </summary>
    [Serializable]
    public struct AchievementData
    {
        public string index;
        public int type;
        public int order;
        public long trigger;
        public int reward;
        public string code;
        public string andCode;
    }
    public AchievementData _achieveData;
    public Dictionary<int, AchievementData> _achieveDataDic = new Dictionary<int, AchievementData>();
    [Serializable]
    public struct AchievementSaveData
    {
        public string index;
        public int type;
        public int order;
        public bool getReward;
        public bool toastChk;
    }
    public AchievementSaveData _achievementSaveData;
    /// <summary>
    /// This dictionary lives on GameData, so unlike PlayerData._achievementSaveData it is not
    /// written by SaveData.
    /// </summary>
    public Dictionary<String, AchievementSaveData> _achieveSaveData = new Dictionary<string, AchievementSaveData>();
    #endregion
    #endregion
    #region 공지사항
    /// <summary>
    /// Values of this type are stored in PlayerData._noticeSaveData under int keys, so readChk is
    /// part of the saved state.
    /// </summary>
    [Serializable]
    public struct NoticeData
    {
        public int id;
        public int notifyType;
        public int contentType;
        public String content;
        public String content2;
        public bool readChk;
    }
    public NoticeData _noticeData;
    public Dictionary<int, NoticeData> _noticeDataDic = new Dictionary<int, NoticeData>();
    public List<int> _noticeIndex = new List<int>();
    #endregion
    #region Firebase
    public Dictionary<string, string> _serverDataDic = new Dictionary<string, string>();
    #endregion
    #region 미세먼지
    /// <summary>
    /// Not [Serializable] and held only on GameData, so dust grade values are never written to a
    /// save.
    /// </summary>
    public struct DustGradeValue
    {
        public int grade;
        public string gradeText;
        public string ment;
        public float buff;
    }
    public Dictionary<int, DustGradeValue> _dustGradeValueDic = new Dictionary<int, DustGradeValue>();
    public Dictionary<int, string> _dustLocalText = new Dictionary<int, string>();
    #endregion
    /// <summary>
    /// Slot number that SaveData or LoadFromCloud last chose. LoadProcess also uses it as its loop
    /// slot and leaves it at 18 after the scan.
    /// </summary>
    public int dataNum;
    /// <summary>
    /// Result of ChkFilePath: true when slot file 0 exists or PlayerPrefs holds a non-empty save.
    /// </summary>
    public bool _fileChkPath = false;
    /// <summary>
    /// True until LoadTutoData reads a tutorial save; while it is true, SaveDataTuto writes a fresh
    /// PlayerData instead of the live one.
    /// </summary>
    public bool _firstTutoChk = true;
    public bool _filemake = false;
    /// <summary>
    /// Set by SaveDataTuto after every write attempt, failed ones included.
    /// </summary>
    public bool _fileChkDone = false;
    /// <summary>
    /// Cloud save cached by ConfirmCloudData for LoadFromCloud; it stays null until
    /// ConfirmCloudData has deserialized something.
    /// </summary>
    public PlayerData _tmpCloudData = null;
    /// <summary>
    /// True means no save was found, so the game starts fresh. LoadProcess only changes it when a
    /// slot file exists or PlayerPrefs has a save; otherwise it keeps its previous value.
    /// </summary>
    public bool _loadChkInit = true;
    public bool _firstDataSave = true;
    /// <summary>
    /// Re-entry guard: SaveData and SaveDataTuto do nothing while it is true. It is set for the
    /// length of a write and cleared in the finally block, so a serializer exception cannot leave
    /// saving blocked.
    /// </summary>
    public bool _saveChk = false;
    /// <summary>
    /// Counts successful saves made while cloud saving is on. A cloud save happens only when it is
    /// 0, which is on the first such save and then on every 50th.
    /// </summary>
    public int _cloudSaveNum = 0;
    /// <summary>
    /// Counts SaveData calls since the last PlayerPrefs copy. The copy is taken when the count has
    /// reached 20, which is on every 21st call.
    /// </summary>
    public int _playerPreSavenum = 0;
    public bool _nowDustUse = false;
    public double _nowDustValue = 0d;
    public int _nowDustGrade = 0;
    public int _nowDustLocalCode = 0;
    public DustGradeValue _nowDustGradeValue;
    /// <summary>
    /// Outcome of a cloud restore. The _errCase codes read by LoadFromCloud are 0 success, 1 local
    /// play time not older, 2 slot write failed, 3 cloud bytes empty, 4 nothing cached.
    /// </summary>
    public bool _loadSuccess = false;
    public int _errCase = 0;

    #region 타이머 컨트롤
    /// <summary>
    /// Whole minutes in a time given in seconds, truncated; for example 125.7 gives 2, and anything
    /// under a minute gives 0.
    /// </summary>
    public int TimerChangeMinute(float timer)
    {
        int minutes = 0;
        if (timer > 60)
        {
            minutes = (int)(timer / 60);
        }
        return minutes;
    }
    /// <summary>
    /// Seconds left over after the whole minutes, truncated; 125.7 gives 5. A negative timer gives
    /// a negative remainder.
    /// </summary>
    public int TimerChangeSecond(float timer)
    {
        int seconds = (int)(timer % 60);
        return seconds;
    }
    #endregion
    #region SaveLoad
    /// <summary>
    /// Writes the live PlayerData to the next rotation slot and, when the counters allow, also
    /// triggers a cloud save and a PlayerPrefs copy. It returns at once while another save holds
    /// _saveChk or while the tutorial runs. File errors are logged and sent through
    /// _serverMN.SendErrLog but not rethrown, so callers never see a failed save.
    /// </summary>
    public void SaveData()
    {
        if (!_saveChk && !_isNowTutorial)
        {
            bool dataFileSaveDone = false;
            bool dataSaveErr = false;
            if (_firstDataSave)
            {
                _firstDataSave = false;
            }
            _saveChk = true;

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // On iOS and Android this variable makes Mono's BinaryFormatter use
                // reflection-based serialization, which ahead-of-time compiled players need; it is
                // set before any formatter is created.
                System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            }
            String filepath = string.Empty;
            String path = Application.persistentDataPath;
            // The current slot is taken and the counter advanced before serializing, so the
            // written file already records the next slot. Example: with _nowSaveNumber at 18 the
            // save goes to SaveFile18.dat and the stored counter becomes 0.
            dataNum = _playerData._nowSaveNumber;
            _playerData._nowSaveNumber += 2;      
            if(_playerData._nowSaveNumber == 20)
            {
                _playerData._nowSaveNumber = 0;
            }
            filepath = string.Format("{0}{1}{2}{3}", path, "/SaveFile", dataNum, ".dat");
            // PlayerData is a class, so this is the live object itself, and the timestamp below is
            // also set on _playerData.
            PlayerData _tempSave = _playerData;

            // UTC ticks let LoadProcess tell which slot was written last, whatever the device's
            // time zone.
            _tempSave._lastPlayTime = System.DateTime.UtcNow.Ticks;
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;
            try
            {
                file = File.Open(filepath, FileMode.OpenOrCreate);
                bf.Serialize(file, _tempSave);
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
                string _errMsg = string.Format("{0} : {1}", "0)Save to SaveData.dat", ex);
                instance._serverMN.SendErrLog(_errMsg);
                dataSaveErr = true;
                _saveChk = false;
                dataFileSaveDone = false;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
                _saveChk = false;
                // This also runs after the catch block, so dataFileSaveDone ends up true only when
                // no exception was caught.
                dataFileSaveDone = !dataSaveErr;
            }
        
        // A failed write is only logged here; the error report already went out from the catch
        // block.
        if(dataSaveErr)
            {
                Debug.Log("Save game failed");
            }
            // Cloud saving is limited to one per 50 successful local saves. At _cloudSaveNum 0 the
            // Google cloud save runs, and both branches then count up and wrap at 50.
            if (instance._playerData._cloudSaveUse)
            {
                if (dataFileSaveDone)
                {
                    if (_cloudSaveNum == 0)
                    {
                        _socialMN.GoogleCloudSave();
                        _cloudSaveNum++;
                        if (_cloudSaveNum == 50)
                        {
                            _cloudSaveNum = 0;
                        }
                    }
                    else
                    {
                        _cloudSaveNum++;
                        if (_cloudSaveNum == 50)
                        {
                            _cloudSaveNum = 0;
                        }
                    }
                }
            }
            // The PlayerPrefs copy is taken even after a failed file write, because this counter
            // ignores dataFileSaveDone. That copy is the fallback LoadProcess reads when no slot
            // file can be used.
            if (_playerPreSavenum == 20)
                {
                _playerPreSavenum = 0;

                try
                {
                    SaveToPlayerPrefs();
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.ToString());
                    string _errMsg = string.Format("{0} : {1}", "1)Save to PlayerPrefs", ex);
                    instance._serverMN.SendErrLog(_errMsg);
                }
            }
            else
                {
                    _playerPreSavenum++;
                }
        }
    }

    /// <summary>
    /// Stores the live PlayerData as Base64 text under the SaveData key that ChkFilePath and
    /// LoadProcess read. It is only called from SaveData, which catches its exceptions.
    /// </summary>
    private void SaveToPlayerPrefs()
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, _playerData);
        PlayerPrefs.SetString("SaveData", Convert.ToBase64String(ms.GetBuffer()));
    }
    /// <summary>
    /// Tutorial version of SaveData. It always writes SaveFileTotu.dat, with no slot rotation,
    /// timestamp, cloud save or PlayerPrefs copy, and it runs even while _isNowTutorial is set.
    /// Like SaveData, it is skipped while _saveChk is set and reports errors through
    /// _serverMN.SendErrLog.
    /// </summary>
    public void SaveDataTuto()
    {
        if (!_saveChk)
        {

            Debug.Log("튜토 게임 저장..");
            bool dataSaveErr = false;
            if (_firstDataSave)
            {
                _firstDataSave = false;
            }
            _saveChk = true;

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            }
            String filepath = string.Empty;
            String path = Application.persistentDataPath;
            filepath = string.Format("{0}{1}", path, "/SaveFileTotu.dat");
            // Until LoadTutoData has found a tutorial save, _firstTutoChk stays true and the file
            // gets a brand-new PlayerData with new-game values instead of the live one.
            PlayerData _tempSave = new PlayerData();
            if (!_firstTutoChk)
            {
                _tempSave = _playerData;
            }
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;
            try
            {
                file = File.Open(filepath, FileMode.OpenOrCreate);
                bf.Serialize(file, _tempSave);
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
                string _errMsg = string.Format("{0} : {1}", "2)Save to totuData", ex);
                instance._serverMN.SendErrLog(_errMsg);
                dataSaveErr = true;
                _saveChk = false;
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
                _saveChk = false;
            }
            _fileChkDone = true;

            if (dataSaveErr)
            {
                Debug.Log("Save game failed");
            }
            
        }
    }
    /// <summary>
    /// Tells whether any save exists without reading it. Only slot 0's file is checked, then the
    /// PlayerPrefs text, and the answer is stored in _fileChkPath rather than returned.
    /// </summary>
    public void ChkFilePath()
    {
        _fileChkPath = false;
        String path = Application.persistentDataPath;
        String fileName0 = string.Format("{0}{1}{2}{3}", path, "/SaveFile", 0, ".dat");
        if (File.Exists(fileName0))
        {
            _fileChkPath = true;
        }
        if (!_fileChkPath)
        {
            if (PlayerPrefs.HasKey("SaveData"))
            {
                string _savedata = PlayerPrefs.GetString("SaveData");
                Debug.Log("데이터가 유효한지 체크");
                if (_savedata.Length > 0)
                {
                    _fileChkPath = true;
                }
            }
        }
    }

    /// <summary>
    /// Coroutine wrapper that waits one frame, runs LoadProcess, and turns any exception into a log
    /// entry and an error report, so the coroutine still ends with its 0.1 s realtime wait. After
    /// an exception, _playerData keeps whatever LoadProcess had assigned so far.
    /// </summary>
    public IEnumerator LoadData()
    {
        yield return null;
        try
        {
            LoadProcess();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            string _errMsg = string.Format("{0} : {1}", "3)Load from data", ex);
            instance._serverMN.SendErrLog(_errMsg);
        }
        yield return new WaitForSecondsRealtime(0.1f);
    }

    /// <summary>
    /// Finds the newest slot save and makes it _playerData, or falls back to the Base64 copy in
    /// PlayerPrefs. The first pass deserializes every slot file only to compare _lastPlayTime; the
    /// second pass opens and deserializes the winner again. Example: slots 4 and 6 stamped at ticks
    /// 500 and 700 load slot 6. Exceptions outside the per-slot read, such as a bad Base64 string,
    /// go up to LoadData.
    /// </summary>
    public void LoadProcess()
    {
        Debug.Log("일반 게임 데이터 로드..");
        long _lastTime = 0;
        int _latestSlot = 0;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream f1 = null;
        string gameDataFilePath = string.Empty;
        bool _fileExist = false;
        bool _fileDataExist = false;
        PlayerData data = null;
        PlayerData latestData = null;
        String path = Application.persistentDataPath;

        for (int i = 0; i < 10; i++)
        {
            // Slot files use even numbers, so i from 0 to 9 maps to slots 0, 2, up to 18.
            dataNum = i * 2;
            gameDataFilePath = string.Format("{0}{1}{2}{3}", path, "/SaveFile", dataNum, ".dat");
            if (File.Exists(gameDataFilePath))
            {
                _fileExist = true;
                f1 = File.Open(gameDataFilePath, FileMode.Open);
                if (f1.Length > 0 && f1 != null)
                {
                    // A broken slot is passed over, so the other slots and the PlayerPrefs copy are
                    // still tried.
                    try
                    {
                        data = (PlayerData)bf.Deserialize(f1);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.ToString());
                        data = null;
                    }
                    if (data != null)
                    {
                        _fileDataExist = true;
                        // The slot saved last wins. The total play time only grows on GM's save timer,
                        // so saves between two of its ticks would tie on it.
                        if (data._lastPlayTime >= _lastTime)
                        {
                            // Because the comparison is >= and slots are visited in ascending
                            // order, a tie goes to the higher slot number.
                            _lastTime = data._lastPlayTime;
                            _latestSlot = dataNum;
                        }
                    }
                }
                f1.Close();
                f1.Dispose();
            }
        }
        // If files exist but none deserialized, every slot was empty or unreadable; that also
        // marks the load as failed, so PlayerPrefs is tried next.
        if (_fileExist)
        {
            if (_fileDataExist)
            {
                string latestFilePath = string.Format("{0}{1}{2}{3}", path, "/SaveFile", _latestSlot, ".dat");
                Debug.Log( latestFilePath);
                f1 = File.Open(latestFilePath, FileMode.Open);
                if (f1.Length > 0 && f1 != null)
                {
                    latestData = (PlayerData)bf.Deserialize(f1);
                    f1.Close();
                    f1.Dispose();
                    // Loading a slot clears _loadChkInit, which skips the PlayerPrefs fallback
                    // below.
                    _playerData = latestData;
                    _loadChkInit = false;
 
                }
                else
                {
                    _loadChkInit = true;
                    Debug.Log("File Load failed");
                }
            }
            else
            {
                _loadChkInit = true;
                Debug.Log("File Load failed");
            }
        }

        // Reached when no slot could be used, or when no slot file exists and _loadChkInit was
        // still true from before.
        if (_loadChkInit)
        {
            if (PlayerPrefs.HasKey("SaveData"))
            {
                Debug.Log("데이터는 없지만, 플레이어 프리팹 세이브 데이터가 확인 됩니다.");
                string _savedata = PlayerPrefs.GetString("SaveData");
                Debug.Log("데이터가 유효한지 체크");
                if (_savedata.Length > 0)
                {
                    Debug.Log(" 플레이어 데이터를 플레이어 프리팹에서 로드해줌.");
                    string tmpData = PlayerPrefs.GetString("SaveData");
                    if (!string.IsNullOrEmpty(tmpData))
                    {
                        BinaryFormatter bi = new BinaryFormatter();
                        MemoryStream ms = new MemoryStream(Convert.FromBase64String(tmpData));                       
                        _playerData = (PlayerData)bi.Deserialize(ms);
                    }
                }
                // Any existing SaveData key counts as a load, even an empty one that left
                // _playerData unchanged.
                _loadChkInit = false;
            }

            // If _loadChkInit is still true here, neither source had a save, and the game treats
            // this as a first start.
            if (_loadChkInit)
            {
                _loadChkInit = true;
                Debug.Log("No data in this project, first game.");
            }
            else
            {
                Debug.Log("데이터 로드 성공.!!");
            }
        }
    }

    /// <summary>
    /// Tutorial version of LoadProcess. After a 0.1 s realtime wait it reads SaveFileTotu.dat,
    /// checks that it deserializes, then reads it again into _playerData. It clears _loadChkInit up
    /// front so the new-game path is not taken, and it sets _firstTutoChk from whether a tutorial
    /// save was found.
    /// </summary>
    public IEnumerator LoadTutoData()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        Debug.Log("튜토 게임 데이터 로드..");
        bool _fileChk = false;
        bool _dataChk = false;
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = null;
        PlayerData data = null;
        _loadChkInit = false;
        String path = Application.persistentDataPath;
        Debug.Log("튜토리얼 로드!!");
        Debug.Log(_isNowTutorial);
        
            string fileName = string.Format("{0}{1}", path, "/SaveFileTotu.dat");

            if (File.Exists(fileName))  //기존 파일이 있고
            {
                _fileChk = true;
                file = File.Open(fileName, FileMode.Open);
                if (file.Length > 0)
                {
                    data = (PlayerData)bf.Deserialize(file);
                    if (data != null)
                    {
                        _dataChk = true;
                    }
                }
                file.Close();
                file.Dispose();
            }
            if (_fileChk)
            {
                if (_dataChk)
                {
                    string gameDataFilePath = string.Format("{0}{1}", path, "/SaveFileTotu.dat");
                    file = File.Open(gameDataFilePath, FileMode.Open);
                    if (file.Length > 0 && file != null)
                    {
                        data = (PlayerData)bf.Deserialize(file);
                        file.Close();
                        file.Dispose();
                        _playerData = data;
                        // From now on SaveDataTuto writes the live data instead of a blank
                        // PlayerData.
                        _firstTutoChk = false;
                   
                    }
                    else
                    {
                        _firstTutoChk = true;
                        Debug.Log("File Load failed");
                    }
                }
                else
                {
                    _firstTutoChk = true;
                    Debug.Log("File Load failed");
                }
            }
            else
            {
                _firstTutoChk = true;
                Debug.Log("No data in this project, first game.");
            }
            yield return new WaitForSecondsRealtime(0.1f);
    }
    /// <summary>
    /// Removes the ten rotation slot files, the same even numbers 0 to 18 that SaveData writes.
    /// SaveFileTotu.dat, the PlayerPrefs copy and the in-memory _playerData are left as they are,
    /// so LoadProcess can still fall back to PlayerPrefs.
    /// </summary>
    public void DeleteData()
    {
        String path = Application.persistentDataPath;
        string gameDataFilePath = string.Empty;
        for (int i = 0; i < 20; i += 2)
        {
            gameDataFilePath = string.Format("{0}{1}{2}{3}", path, "/SaveFile", i, ".dat");

            if (File.Exists(gameDataFilePath))
            {
                File.Delete(gameDataFilePath);               
            }
        }
    }
    /// <summary>
    /// First step of a cloud restore. It deserializes the downloaded bytes, caches them in
    /// _tmpCloudData and asks the player to confirm, without touching _playerData; the popup's
    /// callback name LoadCloudSave goes to the GM object. Empty input only sets _errCase to 3.
    /// _fameDataDic must hold the cloud save's fame level, or the indexer throws.
    /// </summary>
    public void ConfirmCloudData(Byte[] _savedat)
    {
        Debug.Log(_savedat.Length);
        if (_savedat.Length > 0)
        {
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            MemoryStream fs = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            fs.Write(_savedat, 0, _savedat.Length);
            fs.Seek(0, SeekOrigin.Begin);
            object obj = bf.Deserialize(fs);
            Debug.Log("ConfirmCloudData1 " + obj);
            PlayerData _tmpData = (PlayerData)obj;
            Debug.Log("ConfirmCloudData2  " + _tmpData);
            _tmpCloudData = _tmpData;
            // Undoes the pause and the loading overlay so the player can answer the popup.
            Time.timeScale = 1f;
            Instance._loadingDelay.LoadingOnOff(false);
            String _famoTitle = Localization.Get(_fameDataDic[_tmpData.playerFameLevel].fameTitleCode);

            // UI_TITLE_351 receives, in order, _saveFileDataLog, the cloud play time with one
            // decimal (12.34 shows as 12.3), gold, the localized fame title and diamonds.
            var _notiValue = string.Format(Localization.Get("UI_TITLE_351"), _saveFileDataLog, _tmpData._totalPlayTime.ToString("N1"), _tmpData.gold.ToString(), _famoTitle,  _tmpData.diamond.ToString());
            _uiMN.NoticePopupOpen(1, _notiValue, _gm.gameObject, "LoadCloudSave", 0);
        }
        else
        {
            _loadSuccess = false;
            _errCase = 3;
        }
    }
    /// <summary>
    /// Second step of a cloud restore, run after the player confirms. It pauses the game and, if
    /// the cached cloud save has strictly more total play time than the live data, writes it into
    /// the next rotation slot stamped with the current UTC ticks. That makes it the newest slot, so
    /// LoadProcess picks it after the scene reload offered by the success popup; _playerData in
    /// memory is not replaced here.
    /// </summary>
    public IEnumerator LoadFromCloud()
    {
        yield return null;
        // A timeScale of 0 freezes scaled time, which is why the wait below uses
        // WaitForSecondsRealtime.
        Time.timeScale = 0f;
        Instance._loadingDelay.LoadingOnOff(true);
        if (_tmpCloudData != null)
        {
            if (_tmpCloudData._totalPlayTime > _playerData._totalPlayTime)
            {
                // Blocks SaveData and SaveDataTuto until the cloud copy has been written.
                _saveChk = true;
                String filepath = string.Empty;
                String path = Application.persistentDataPath;
                    // Slot choice and counter advance match SaveData, but the advanced counter
                    // stays on the local data, while the file gets the cloud save with its own
                    // counter.
                    dataNum = _playerData._nowSaveNumber;
                    _playerData._nowSaveNumber += 2;
                    if (_playerData._nowSaveNumber == 20)
                    {
                        _playerData._nowSaveNumber = 0;
                    }
                filepath = string.Format("{0}{1}{2}{3}", path, "/SaveFile", dataNum, ".dat");
                
                PlayerData _tmpSave = _tmpCloudData;
                _tmpSave._lastPlayTime = System.DateTime.UtcNow.Ticks;
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = null;
                try
                {
                    file = File.Open(filepath, FileMode.OpenOrCreate);
                    bf.Serialize(file, _tmpSave);
                    _loadSuccess = true;
                    _errCase = 0;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex);
                    string _errMsg = string.Format("{0} : {1}", "4)Load from CloudData", ex);
                    instance._serverMN.SendErrLog(_errMsg);
                    _loadSuccess = false;
                    _errCase = 2;
                }
                finally
                {
                    if (file != null)
                    {
                        file.Close();
                        file.Dispose();
                    }
                }
            }
            else
            {
                // Equal play time also keeps the local data.
                _loadSuccess = false;
                _errCase = 1;
            }
        }
        else
        {
            _loadSuccess = false;
            _errCase = 4;
        }
        _saveChk = false;
        Debug.Log("Cloud Data Changed Complete");
        // Keeps the loading overlay up for one real second before play resumes.
        yield return new WaitForSecondsRealtime(1f);
        Time.timeScale = 1f;
        Instance._loadingDelay.LoadingOnOff(false);
        if (_loadSuccess)
        {
           
            Debug.Log("로드에 성공했습니다. 게임을 새롭게 시작합니다.");
            String _valueText = Localization.Get("UI_TITLE_352");

            _uiMN.NoticePopupOpen(0, _valueText, _gm.gameObject, "LoadSceneAgain", 0);
            yield break;
        }
        else
        {
            Debug.Log("로드에 실패했습니다. 게임을 그냥 진행합니다.");
            String _valueText;
            // Cases 2 and 3 show the same UI_TITLE_354 text.
            switch (_errCase)
            {
                case 1:
                    Debug.Log("현재 데이터가 더 최신 데이터 입니다.");
                    _valueText = Localization.Get("UI_TITLE_353");

                    _uiMN.NoticePopupOpen(0, _valueText, null, "CloseAllNoticePopup", 0);
                    yield break;

                case 2:
                    Debug.Log("로드에 실패했습니다. 데이터가 유효하지 않습니다.");
                    _valueText = Localization.Get("UI_TITLE_354");

                    _uiMN.NoticePopupOpen(0, _valueText, null, "CloseAllNoticePopup", 0);
                    yield break;

                case 3:
                    Debug.Log("로드에 실패했습니다. 데이터가 유효하지 않습니다.");
                    _valueText = Localization.Get("UI_TITLE_354");

                    _uiMN.NoticePopupOpen(0, _valueText, null, "CloseAllNoticePopup", 0);
                    yield break;

                case 4:
                    Debug.Log("캐싱된 데이터가 없습니다.");
                    _valueText = Localization.Get("UI_TITLE_355");

                    _uiMN.NoticePopupOpen(0, _valueText, null, "CloseAllNoticePopup", 0);
                    yield break;                 
            }
        }
    }
    #endregion
    
    /// <summary>
    /// Converts Unix seconds to a DateTime counted from midnight of the Unix epoch; 90 gives 1
    /// minute 30 seconds past it. The result's Kind is Unspecified rather than Utc.
    /// </summary>
    public DateTime DateTimeChange(double timestamp)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(timestamp);
    }
}
