/*
 * Runs the kitchen staff roster. It loads staff definitions and ment lines from JSON text
 * resources and merges them with the player's saved staff records. It then builds NGUI rows for
 * the owned-staff list, the full dictionary and the re-open selection grid. Staff are hired
 * through interviews, placed on oven slots held in _staffList, or promoted to the single
 * ManagerMN, and each change is written back into GameData.Instance._playerData._staffDataList.
 * Most buttons act on GameData.Instance._staffListObj, the shared current selection. Confirmation
 * popups call back into this component by method name, so pending indexes and prices are kept in
 * fields until the player answers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson; //2015.8.28 LitJson적용
using System.Linq;

public class StaffMN : MonoBehaviour
{
    /// <summary>
    /// Resource path of the staff definition JSON that LoadStaffData reads with Resources.Load;
    /// _filename_ment below is the path of the ment JSON read the same way and parsed by
    /// GetStaffmentData.
    /// </summary>
    public string _fileName; //파일이름.
    public string _filename_ment;
    /// <summary>
    /// Parsed JSON array. GetStaffData fills it first and GetStaffmentData then reuses it, so only
    /// the latest parse is kept.
    /// </summary>
    JsonData _jsonList; //제이슨 형식.
    public List<GameObject> _stepList = new List<GameObject>();
    public GameObject _staffGotchaListObj;
	public GameObject _arrangeChangeGroup;

    public GameObject _staffGrid;
    public UISprite _levelGaze;
    public UILabel _alreadyGetStaffLabel;

    public GameObject _workingStaffConditionGroup;
    public UILabel _workingStaffInOvenTypeValue;
    public UILabel _staffConditionLabel;

    public Transform __gridParentTemp;
    /// <summary>
    /// One entry per oven slot, indexed by oven order. Each holds the StaffObjMN that a placed
    /// staff member's stats are copied into, and currentOrder values in save records index this
    /// list.
    /// </summary>
    [HideInInspector]
    public List<GameObject> _staffList = new List<GameObject>();
    public GameObject _staffGotchaObj;
    public Transform _staffGotchaParent;
    public int nowSelected;
    /// <summary>
    /// Extra reward per grade for interviewing a staff member the player already owns, indexed by
    /// grade minus one. HireStaffBtn puts the value into its notice text.
    /// </summary>
    [HideInInspector]
    public List<int> _reGotchaReward = new List<int>();

    /// <summary>
    /// Rows of owned staff under _gridParent[0]. InitManagerInfo only adds rows to this list, and
    /// TotalFireStaffDone only removes them all at once.
    /// </summary>
    public List<GameObject> _getStaffList = new List<GameObject>();
    public List<GameObject> _staffGotChaList = new List<GameObject>();

    /// <summary>
    /// One row per defined staff type under _gridParent[2], built once by InitStaffDictionary and
    /// ordered by grade.
    /// </summary>
    public List<GameObject> _staffDictonary = new List<GameObject>();
    public List<GameObject> _staffSkillIcon = new List<GameObject>();
    public List<GameObject> _gradeRibbon = new List<GameObject>();

    public GameObject _hireBtn;
    public List<GameObject> _managerHireStateBtn = new List<GameObject>();
    public List<GameObject> _staffHireStateBtn = new List<GameObject>();
	public GameObject _interviewerComming;

    public List<Texture> _characterTexture = new List<Texture>();
    /// <summary>
    /// Detail labels filled by ShowCharacterInfo. Entries 0 to 9 hold working state, name, total
    /// status, speed percent, crush, salary, exp point, skill name, skill text and fail rate, and
    /// _staffInfo_Temp mirrors them.
    /// </summary>
    public List<UILabel> _staffInfo = new List<UILabel>();
    public List<Transform> _gridParent = new List<Transform>();
    /// <summary>
    /// Animated portraits. Entry 0 shows the manager, and entries 1 and 2 show the staff in the two
    /// detail panels.
    /// </summary>
    public List<SpriteAnim> _characterPhoto = new List<SpriteAnim>();
    public List<GameObject> _workingStaffInOvenType = new List<GameObject>(); //내가 오븐에 일하는 직원 타입
    public List<GameObject> _workingStaffInOvenCondition = new List<GameObject>(); //내가 오븐에 일하는 직원의 컨디션
    public List<GameObject> _conditionListStaff = new List<GameObject>();

    public GameObject _firstStaffGetDiabtn;
    public GameObject _expmaxGetDiaBtn;

    public BoxCollider _exitBtnCollider;
    public bool _canPositionStaff; //어떤 조건을 만족하면 직원을 배치할 수 있는지...
    public UIScrollView _staffScrollView; //직원 오븐 스크롤.
    public UIScrollView _dictionaryScrollView; //직원 도감 스크롤.
    public UIScrollView _reopenStaffScrollView;
    public UIGrid _reopenStaffGrid;
    public List<GameObject> _reOpenStaffSlot = new List<GameObject>();

    /// <summary>
    /// _getStaffList_Temp holds copies of the owned rows shown in the re-open grid. The other _Temp
    /// lists mirror the detail labels, skill icons and grade ribbons of a second panel.
    /// </summary>
    public List<GameObject> _getStaffList_Temp = new List<GameObject>();
    public List<GameObject> _gridList_0_Temp = new List<GameObject>();
    public List<UILabel> _staffInfo_Temp = new List<UILabel>();
    public List<GameObject> _staffSkillIcon_Temp = new List<GameObject>();
    public List<GameObject> _gradeRibbon_Temp = new List<GameObject>();

    /// <summary>
    /// Diamond price of each re-open slot, indexed by slot order minus one, so the first slot that
    /// can be bought has order 1.
    /// </summary>
    public List<int> _diaForSlot = new List<int>();
    /// <summary>
    /// Colliders turned off while interview candidates are on screen and turned back on by
    /// InitHire.
    /// </summary>
    public List<BoxCollider> _blockInterview = new List<BoxCollider>();
    public List<GameObject> _listInterviewer = new List<GameObject>();
    public List<GameObject> _gotchaBg = new List<GameObject>();

    public List<BoxCollider> _tutorialStaffGotChaBtn = new List<BoxCollider>();
    /// <summary>
    /// Holding parent that the Arrange methods move rows under while they sort them.
    /// </summary>
    public Transform _tempList;

	public List<GameObject> _effectType = new List<GameObject>();
	/// <summary>
	/// Staff index waiting for the player to confirm replacing the worker on oven nowSelected;
	/// ChangeStaff reads it after the confirmation.
	/// </summary>
	private int pendingStaffIndex;
	/// <summary>
	/// Staff index waiting for the player to confirm replacing the current manager; ChangeManager
	/// reads it.
	/// </summary>
	private int pendingManagerIndex;
	private StaffListObj sloTemp;
    /// <summary>
    /// Burn chance per grade, indexed by grade minus one, used when fatigue is above 20 and at most
    /// 50. The two lists below cover fatigue above 50 and above 70.
    /// </summary>
    public List<float> _normalGrilledFailRate = new List<float>(); //전체 직원들 oven 작업시 빵이 탈 확률.
    public List<float> _badGrilledFailRate = new List<float>(); //전체 직원들 oven 작업시 빵이 탈 확률.
    public List<float> _veryBadGrilledFailRate = new List<float>(); //전체 직원들 oven 작업시 빵이 탈 확률.
    /// <summary>
    /// Last chosen sort of the owned list: 0 total status, 1 working type, 2 exp, 3 fatigue.
    /// InitManagerInfo reapplies it after every rebuild, and it defaults to 0.
    /// </summary>
    int arrangeType;
    public List<GameObject> _currentSelectArrayType = new List<GameObject>();
    /// <summary>
    /// Slot order remembered by BuySlot_Dia for its confirmation callback, which takes no
    /// arguments.
    /// </summary>
    int reOpenDiaOrder;
    /// <summary>
    /// Gold price quoted by FatigueClear_Dia and charged later by FatigueCleareDone.
    /// </summary>
    int fatigueClearCost;
	/// <summary>
	/// Publishes this instance through GameData.Instance so other components reach it. Doing it in
	/// Awake makes it available before Start code runs on other objects loaded with the scene.
	/// </summary>
	void Awake(){
		GameData.Instance._staffMN = this;
    }

    /// <summary>
    /// Abandons the current interview round. It only acts while candidates are on screen, and the
    /// confirmation popup calls ClearInterViewListDone.
    /// </summary>
    public void ClearInterViewList()
    {
        if (_listInterviewer.Count > 0)
        {
            // The click sound is off while the info popup opens. Afterwards it is set from the
            // player's sound setting, not restored to its previous state.
            GameData.Instance._soundMN._click.enabled = false;
            GameData.Instance._uiMN.OpenStaffInfoPopup();
            GameData.Instance._soundMN._click.enabled = GameData.Instance._playerData._soundOnOff;
            InitStaffInteview();
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_HIRE_NONE"));
            GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "ClearInterViewListDone", 0);
        }
    }
    /// <summary>
    /// Scrolls the owned-staff grid back to its top while keeping its x position. It also sets the
    /// wheel factor to zero, so the mouse wheel no longer moves this scroll view. InitManagerInfo
    /// calls it during the tutorial.
    /// </summary>
    public void InitStaffScroll()
    {
        _gridParent[0].transform.localPosition = new Vector3(_gridParent[0].transform.localPosition.x, 0, 0);
        _staffScrollView.scrollWheelFactor = 0;
        _staffScrollView.ResetPosition();
    }

    /// <summary>
    /// Confirmation callback named in ClearInterViewList. It closes notices, then InitHire rebuilds
    /// both lists and removes the candidates.
    /// </summary>
    public void ClearInterViewListDone()
    {
        GameData.Instance._uiMN.CloseAllNoticePopup();
        InitHire();
    }
    /// <summary>
    /// Starts an interview round for the given staff indexes. It switches the market popup to the
    /// interview tab, shows the arrival effect, blocks the interview buttons and spawns one
    /// candidate per index.
    /// </summary>
    public void ViewStaffList(List<int> indexList)
    {
        GameData.Instance._uiMN.PopupChange(GameData.Instance._uiMN._staffMarketSwitch, 1);
        _interviewerComming.SetActive(true);
        for (int i = 0; i < _blockInterview.Count; i++)
        {
            _blockInterview[i].enabled = false;
            // During the tutorial the exit button and tutorial buttons are disabled as well. This
            // repeats for each blocking collider, with the same result each time.
            if (GameData.Instance._isNowTutorial)
            {
                _exitBtnCollider.enabled = false;
                for (int j = 0; j < _tutorialStaffGotChaBtn.Count; j++)
                {
                    _tutorialStaffGotChaBtn[j].enabled = false;
                }
            }
        }
        // SelectStaffDictionaryFromIndex has to run first. It makes the matching dictionary row
        // GameData.Instance._staffListObj, and the candidate is then built from that selection's
        // index, grade, design and purchase flag. The loop counter is passed as the candidate's
        // position.
        for (int i = 0; i < indexList.Count; i++)
        {
            SelectStaffDictionaryFromIndex(indexList[i]);

            StaffListObj _staffListObj = GameData.Instance._staffListObj;
            GameObject spawnObj = Instantiate(_staffGotchaObj, new Vector3(0f, 0f, 0f), Quaternion.identity, _staffGotchaParent);
            spawnObj.GetComponent<StaffGotChaObj>().InitStaffGotchaObj(_staffListObj.index, _staffListObj.grade, _staffListObj.designType, _staffListObj.purchased, i);
            _listInterviewer.Add(spawnObj);
        }
    }
    /// <summary>
    /// Hires the candidate held in GameData.Instance._staffGotChaObj. gotchaCount grows on every
    /// hire, whether or not the staff is already owned.
    /// </summary>
    public void HireStaffBtn()
    {
        int index = GameData.Instance._staffGotChaObj.index;
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        GameData.Instance._playerData.gotchaCount++;
        // An already owned staff gains 10 exp, capped at 100, instead of a second copy; for
        // example 95 becomes 100, not 105. The notice quotes the _reGotchaReward entry for the
        // staff's grade, and the record is saved at once.
        if (_staffSaveData.purchased)
        {
            string nameCode = GameData.Instance._staffLoadDataDic[index].nameCode;
            int grade = GameData.Instance._staffLoadDataDic[index].grade;
            _staffSaveData.exp += 10;
            if (_staffSaveData.exp > 100)
            {
                _staffSaveData.exp = 100;
            }
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_HIRE_ALREADY"), Localization.Get(nameCode), _reGotchaReward[grade - 1].ToString());
            GameData.Instance._staffGotChaObj.purchased = true;
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "CloseAllNoticePopup", 0);
            GameData.Instance.SaveData();
        }
        else
        {
            // A new staff goes through GetStaff, which shows the result popup and saves.
            GetStaff(index);
        }
        // Both paths hide the gotcha backgrounds, play click sound 5 and end with InitHire, which
        // rebuilds the lists and destroys the candidates.
        GameData.Instance._uiMN.ListOrder(_gotchaBg, 100, true);
        GameData.Instance._soundMN.ClickSound(5);
        InitHire();
    }
    /// <summary>
    /// Ends an interview round. Unless isInterVieweForceQuit is true, StaffPopup rebuilds the lists
    /// first. In either case the candidates are destroyed, the hire button is hidden and the
    /// blocking colliders return.
    /// </summary>
    public void InitHire(bool isInterVieweForceQuit = false)
    {
        if (!isInterVieweForceQuit)
        {
            StaffPopup();
        }
        for (int i = 0; i < _listInterviewer.Count; i++)
        {
            Destroy(_listInterviewer[i]);
        }
        _listInterviewer.Clear();
		_hireBtn.SetActive(false);
        for (int i = 0; i < _blockInterview.Count; i++)
        {
            _blockInterview[i].enabled = true;
        }
        if (GameData.Instance._isNowTutorial)
        {
            for (int i = 0; i < _tutorialStaffGotChaBtn.Count; i++)
            {
                _tutorialStaffGotChaBtn[i].enabled = true;
            }
        }

    }
    /// <summary>
    /// Asks to dismiss the selected staff. Nothing happens when no staff is owned, and the
    /// confirmation calls TotalFireStaffDone.
    /// </summary>
    public void TotalFireStaff()
    {
        if (_getStaffList.Count > 0)
        {
            int index = GameData.Instance._staffListObj.index;
            GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_FIRE_CHK"), Localization.Get(_staffLoadData.nameCode));
            GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "TotalFireStaffDone", 0);
        }

    }

    /// <summary>
    /// Dismisses the selected staff only while it is idle (workingType 0). A staff on an oven or
    /// working as manager gets the STAFF_FIRE_ERR0 notice and has to be released first.
    /// </summary>
    public void TotalFireStaffDone()
    {
        int index = GameData.Instance._staffListObj.index;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
        if (_staffSaveData.workingType == 0)
        {
            _staffSaveData.workingType = 0;
            // Clearing purchased leaves the record's exp, crush, sense and fatigue in the save
            // data.
            _staffSaveData.purchased = false;
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            // Every owned row is destroyed because InitManagerInfo only adds rows for purchased
            // staff missing from the list. StaffPopup below rebuilds rows for the staff still
            // owned. Destroy takes effect at frame end, but the list is cleared right away.
            for (int i = 0; i < _getStaffList.Count; i++)
            {
                Destroy(_getStaffList[i]);
            }
            _getStaffList.Clear();
            // The first re-open slot that holds this staff is reset to 0, which frees it for
            // another choice.
            for (int i = 0; i < GameData.Instance._playerData._reOpenClienIndex.Count; i++)
            {
                if (GameData.Instance._playerData._reOpenClienIndex[i] == index)
                {
                    GameData.Instance._playerData._reOpenClienIndex[i] = 0;
                    break;
                }
            }
            _gridParent[0].GetComponent<UIGrid>().Reposition();
            _gridParent[0].GetComponent<UIGrid>().enabled = true;
            GameData.Instance.SaveData();

            StaffPopup();
            // After the rebuild the selection moves to the first owned row, or is cleared when no
            // staff is left.
            if (_getStaffList.Count == 0)
            {
                GameData.Instance._staffListObj = null;
            }
            else
            {
                SelectStaffListObjFromIndex(_getStaffList[0].GetComponent<StaffListObj>().index);
            }
            GameData.Instance._uiMN.CloseAllNoticePopup();
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_FIRE_ERR0"), Localization.Get(_staffLoadData.nameCode));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }
    //내가 가진 직원을 고용했을시에 패널을 호출.
    public void GetStaff(int index)
    {
        // Shows the hire result popup for staff index, then marks the save record owned. The
        // dictionary is refreshed first so its row reflects the purchase.
        int design = GameData.Instance._staffLoadDataDic[index].design;
        string nameCode = GameData.Instance._staffLoadDataDic[index].nameCode;
        string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_HIRE_COMPLETE"), Localization.Get(nameCode));
        GameData.Instance._uiMN.OpenInterViewResultPopup(index, sentenceContents);
        // The dictionary is grouped by grade, so the hired staff's row is found by its index.
        for (int i = 0; i < _staffDictonary.Count; i++)
        {
            if (_staffDictonary[i].GetComponent<StaffListObj>().index == index)
                _staffDictonary[i].GetComponent<StaffListObj>().InitStaffInfo();
        }
        if (GameData.Instance._staffGotChaObj != null)
        {
            GameData.Instance._staffGotChaObj.purchased = true;
        }
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        // On a first hire the staff starts idle with fatigue 0, and the already-owned label stays
        // empty.
        if (!_staffSaveData.purchased)
        {
            _alreadyGetStaffLabel.text = string.Empty;
            //상저가 아닌경우.
            _staffSaveData.workingType = 0;
            //현재 피로
            _staffSaveData.fatigue = 0;
        }
        else
        {
            // For an owned staff, the +10 exp goes to the save record and to the live object using
            // it: ManagerMN.exp for the manager, or the oven slot's workingExp. This keeps the
            // in-play value in step. Only the save value is capped at 100.
            _alreadyGetStaffLabel.text = Localization.Get("UI_TITLE_240");
            if (_staffSaveData.workingType == 2)
            {
                _staffSaveData.exp += 10;
                GameData.Instance._managerMN.exp += 10;
            }
            else if (_staffSaveData.workingType == 1)
            {
                _staffSaveData.exp += 10;
                _staffList[_staffSaveData.currentOrder].GetComponent<StaffObjMN>().workingExp += 10;
            }
            else
            {
                _staffSaveData.exp += 10;
                _staffSaveData.workingType = 0;
            }
            if (_staffSaveData.exp > 100)
            {
                _staffSaveData.exp = 100;
            }
        }
        // purchased and oneMorGotchaed are set on every path. oneMorGotchaed lets GetDiaFirstStaff
        // pay the first-hire reward even after a dismissal.
        _staffSaveData.purchased = true;
        _staffSaveData.oneMorGotchaed = true;
        GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
        GameData.Instance.SaveData();
        // The selection only changes if the owned list already has a row for index. On a first
        // hire that row appears when InitHire runs StaffPopup, and InitManagerInfo then shows the
        // newly added row.
        SelectStaffListObjFromIndex(index);
        GameData.Instance._achievementMN.SetStaffCount();
    }
    /// <summary>
    /// Releases everyone. The manager is fired first. Then each owned row whose workingType is 1
    /// becomes the selection so FireDone can take it off its oven. workingType is read from the
    /// row, which copied it from save data when the row was built.
    /// </summary>
    public void AllStaffFree()
    {
        FireManager();
        for(int i=0;i<_getStaffList.Count;i++)
        {
            StaffListObj _staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
            if (_staffListObj.workingType == 1)
            {
                GameData.Instance._staffListObj = _staffListObj;
                FireDone();
            }
        }
    }
    /// <summary>
    /// Variant of GetStaff without popups, UI refresh or SaveData. A new staff is just marked
    /// purchased. An owned staff gains 10 exp on its save record and on the manager or oven slot it
    /// works on, chosen by workingType.
    /// </summary>
    public void AutoGetStaff(int index)
    {
        
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        if (!_staffSaveData.purchased)
        {
            _staffSaveData.purchased = true;
        }
        else
        {
            switch (_staffSaveData.workingType)
            {
                case 0:
                    _staffSaveData.exp += 10;
                    _staffSaveData.workingType = 0;
                    break;
                case 1:
                    _staffSaveData.exp += 10;
                    _staffList[_staffSaveData.currentOrder].GetComponent<StaffObjMN>().workingExp += 10;
                    break;
                case 2:
                    _staffSaveData.exp += 10;
                    GameData.Instance._managerMN.exp+=10;
                    break;
            }
        }
        GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
        GameData.Instance._achievementMN.SetStaffCount();

    }
    /// <summary>
    /// Places the selected staff on the selected oven. The checks run in order: the oven type is
    /// above 0 and below 100, a staff is selected, it is purchased and idle, and it is on no oven
    /// (currentOrder -1). A selection that is not purchased falls through without any message.
    /// </summary>
    public void StepType_Hire()
    {
        if (GameData.Instance._emptyOvenMN._typeOven>0 && GameData.Instance._emptyOvenMN._typeOven < 100)
        {
            if (GameData.Instance._staffListObj != null)
            {
                int index = GameData.Instance._staffListObj.index;
                if (GameData.Instance._playerData._staffDataList[index].purchased)
                {
                    if (GameData.Instance._playerData._staffDataList[index].workingType == 0)
                    {
                        if (GameData.Instance._playerData._staffDataList[index].currentOrder == -1)
                        {
                            bool isEmpty = true;
                            //오븐이 비었는지를 체크.


                            nowSelected = GameData.Instance._emptyOvenMN._btnOrder;
                            // The oven counts as occupied when its slot type is nonzero. AddStep
                            // stores the worker's staff index in type, and staff indexes start at
                            // 1.
                            if(GameData.Instance._emptyOvenMN._ovenItem._staffObjMN.type!=0)
                            {
                                isEmpty = false;
                            }
                            if(isEmpty)
                            {
                                AddStep(index);
                                GameData.Instance._uiMN.HomeScene();
                            }
                            else
                            {
                                // For an occupied oven, the confirmation names both staff and the
                                // 1-based oven number nowSelected+1. pendingStaffIndex is read
                                // only after the player confirms, so storing it after the popup
                                // opens is still in time.
                                string nameCode = GameData.Instance._staffLoadDataDic[GameData.Instance._emptyOvenMN._ovenItem._staffObjMN.type].nameCode;
                                string changeToNewNameCode = GameData.Instance._staffLoadDataDic[index].nameCode;
                                string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_WORK_ALREADY"),Localization.Get(nameCode),Localization.Get(changeToNewNameCode),(nowSelected+1).ToString());
                                GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "FireOldStaffHireNewStaff", 0);
                                pendingStaffIndex = index;
                            }
                        }
                        else
                        {
                            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_WORK_NOW"));
                            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
                        }
                    }
                    else
                    {
                        string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_WORK_NOW"));
                        GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
                    }
                }
            }
            else
            {
                string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_POSITION_NONE"));
                GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
            }
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_POSITION_ERR0"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }
    /// <summary>
    /// Confirmation callback from StepType_Hire. The swap runs as a coroutine so the old worker is
    /// removed a moment before the new one is added.
    /// </summary>
    public void FireOldStaffHireNewStaff()
    {
        StartCoroutine(ChangeStaff());
    }
    /// <summary>
    /// Removes the worker on oven nowSelected, then waits 0.1 seconds of real time, which
    /// Time.timeScale does not affect. It then places pendingStaffIndex there through AddStep,
    /// which reads nowSelected again, so nowSelected must not change during the wait. The step
    /// count goes down here and back up in AddStep.
    /// </summary>
    public IEnumerator ChangeStaff()
    {
        int index = nowSelected;
        GameData.Instance._totalStepCount--;
        StaffObjMN stepObj = GameData.Instance._staffMN._staffList[index].GetComponent<StaffObjMN>();
        stepObj.RemoveToOven(false);
        GameData.Instance._uiMN.HomeScene();
        yield return new WaitForSecondsRealtime(0.1f);
        AddStep(pendingStaffIndex);
        if (GameData.Instance._staffListObj != null)
        {
            GameData.Instance._staffListObj.InitStaffInfo();
            GameData.Instance._staffListObj.ShowCharacterInfo();
        }
        StaffPopup();
    }
    /// <summary>
    /// Confirmation callback from Manager_Hire. It closes the notice and starts ChangeManager.
    /// </summary>
    public void FireOldManagerHireNewManager()
    {
        GameData.Instance._uiMN.CloseAllNoticePopup();
        StartCoroutine(ChangeManager());
    }
    /// <summary>
    /// Fires the current manager, then hires pendingManagerIndex. Unity treats a yielded bool as a
    /// plain value, so this step only waits one frame before AddManager runs. Afterwards every
    /// owned row is refreshed, and the new manager's details are shown.
    /// </summary>
    public IEnumerator ChangeManager()
    {
        FireManager();
        yield return !GameData.Instance._managerMN.isManagerHire;
        AddManager(pendingManagerIndex);
        for(int i=0;i<_getStaffList.Count;i++)
        {
            StaffListObj sLO = _getStaffList[i].GetComponent<StaffListObj>();
            sLO.InitStaffInfo();
            if(sLO.index==pendingManagerIndex)
            {
                sLO.ShowCharacterInfo();
            }
        }
    }
    /// <summary>
    /// Promotes the selected staff to manager. The staff must be selected, purchased and idle. If a
    /// manager is already hired, the player confirms the swap and pendingManagerIndex keeps the
    /// choice for FireOldManagerHireNewManager.
    /// </summary>
    public void Manager_Hire()
    {
        if (GameData.Instance._staffListObj != null)
        {
            int index = GameData.Instance._staffListObj.index;
            if (GameData.Instance._playerData._staffDataList[index].purchased)
            {
                if (GameData.Instance._playerData._staffDataList[index].workingType == 0)
                {
                    if (GameData.Instance._managerMN.isManagerHire)
                    {
                        GameData.StaffLoadData dataManager = GameData.Instance._staffLoadDataDic[GameData.Instance._managerMN.index];
                        GameData.StaffLoadData dataStaff = GameData.Instance._staffLoadDataDic[index];
                        string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_MANAGER_ALREADY"), Localization.Get(dataManager.nameCode), Localization.Get(dataStaff.nameCode));
                        GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "FireOldManagerHireNewManager", 0);
                        pendingManagerIndex = index;
                    }
                    else
                    {
                        AddManager(index);
                        GameData.Instance._uiMN.HomeScene();
                    }
                }
                else
                {
                    string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_WORK_NOW"));
                    GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
                }
            }
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_POSITION_NONE"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }
    //지정한 라인에게 후라이팬을 할당 한다.
    public void AddStep(int type )
    {
        // Copies staff type's saved stats and definition skill onto oven slot nowSelected and
        // marks it working. Nothing happens unless that slot's oven type is above 0 and below 100.
        // _totalStepCount counts filled slots and is lowered again by FireDone and ChangeStaff.
        // The toast reads the selected oven's _btnOrder, which equals nowSelected in the
        // StepType_Hire path.
        int currentOrder = nowSelected;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[type];
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[type];
        StaffObjMN stepObj = GameData.Instance._staffMN._staffList[currentOrder].GetComponent<StaffObjMN>();
        if (stepObj._ovenItemMN._emptyOvenMN._typeOven < 100 && stepObj._ovenItemMN._emptyOvenMN._typeOven > 0)
        {
            stepObj.type = _staffSaveData.index;
            stepObj.grilledFishCount = _staffSaveData.grilledFishCount;
            stepObj.grilledScoreTotal = _staffSaveData.griiledScoreTotal;
            stepObj.sense = _staffSaveData.sense;
            stepObj.crush = _staffSaveData.crush;
            stepObj.workingExp = _staffSaveData.exp;
            stepObj.skillType = _staffLoadData.skillType;
            stepObj.skillValue = _staffLoadData.skillTypeValue;
            GameData.Instance._totalStepCount++;
            stepObj.purchased = true;
            //current라인에 foodinfo값을 전달한다.
            stepObj.currentOrder = currentOrder;
            //직원정보(탈 확률, 빵 갯수) 를 전달한다.
            //현재 일을 알려준다.
            stepObj.workingType = 1;
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_POSITION"), Localization.Get(_staffLoadData.nameCode),(GameData.Instance._emptyOvenMN._btnOrder+1).ToString());
            GameData.Instance._uiMN.ToastPopup(sentenceContents);
            stepObj.InitStepObj();
        }
    }
    /// <summary>
    /// Same as AddStep, but for an explicit oven order that needs no selection. The toast shows
    /// ovenOrder+1.
    /// </summary>
    public void AutoAddStaff(int type, int ovenOrder)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[type];
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[type];
        StaffObjMN stepObj = GameData.Instance._staffMN._staffList[ovenOrder].GetComponent<StaffObjMN>();
        if (stepObj._ovenItemMN._emptyOvenMN._typeOven < 100 && stepObj._ovenItemMN._emptyOvenMN._typeOven > 0)
        {
            stepObj.type = _staffSaveData.index;
            stepObj.grilledFishCount = _staffSaveData.grilledFishCount;
            stepObj.grilledScoreTotal = _staffSaveData.griiledScoreTotal;
            stepObj.sense = _staffSaveData.sense;
            stepObj.crush = _staffSaveData.crush;
            stepObj.workingExp = _staffSaveData.exp;
            stepObj.skillType = _staffLoadData.skillType;
            stepObj.skillValue = _staffLoadData.skillTypeValue;
            GameData.Instance._totalStepCount++;
            stepObj.purchased = true;
            //current라인에 foodinfo값을 전달한다.
            stepObj.currentOrder = ovenOrder;
            //직원정보(탈 확률, 빵 갯수) 를 전달한다.
            //현재 일을 알려준다.
            stepObj.workingType = 1;
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_POSITION"), Localization.Get(_staffLoadData.nameCode), (ovenOrder + 1).ToString());
            GameData.Instance._uiMN.ToastPopup(sentenceContents);
            stepObj.InitStepObj();
        }
    }
    /// <summary>
    /// Makes staff type the manager. It copies saved stats and definition skills to ManagerMN, adds
    /// the skill buff, shows the condition, portrait and auto label, and sets the delay by grade.
    /// It then scales the kitchen rare timers by fatigue, resets the fatigue timers and saves the
    /// manager.
    /// </summary>
    public void AddManager(int type)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[type];
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[type];
        ManagerMN managerObj = GameData.Instance._managerMN;
        managerObj.index = type;
        managerObj.isManagerHire = true;

        managerObj.staffSkillType = _staffLoadData.skillType;
        managerObj.managerSkillValue = _staffLoadData.skillTypeValue;
        managerObj.managerSkillType = _staffLoadData.managerSkill;
        managerObj.managerName = Localization.Get(_staffLoadData.nameCode);
        managerObj.exp = _staffSaveData.exp;
        managerObj.crush = _staffSaveData.crush;
        managerObj.sense = _staffSaveData.sense;
        managerObj.fatigue = _staffSaveData.fatigue;
        managerObj.crushIncreaseTimer = _staffSaveData.currentCrushChkTimer;
        managerObj.workingType = 2;
        managerObj.autoGrilledChk = GameData.Instance._playerData._nowAutoGrilled;
        //해당부분에서 매니저에 대한 버프 value값을 계산해준다.
        GameData.Instance._staffBuffMN.AddCount(_staffLoadData.skillType, (int)_staffLoadData.skillTypeValue);
        TiredState(managerObj.index, _workingStaffInOvenCondition);
        _workingStaffConditionGroup.SetActive(true);
        float totalStatus = GameData.Instance._staffMN.CalculateTotalStatus(_staffSaveData.sense, _staffSaveData.exp, _staffSaveData.crush, _staffSaveData.fatigue);

        _characterPhoto[0]._texture = _characterTexture[_staffLoadData.design];
        _characterPhoto[0].InitTexture();
        _characterPhoto[0].InitAnimation(1);
        KitchenMN kitchenMN = GameData.Instance._kitchenMN;
        bool autoGrilled = GameData.Instance._playerData._nowAutoGrilled;
        GameData.Instance._staffBuffMN._autoChk.text = (autoGrilled) ? Localization.Get("UI_TITLE_45") : Localization.Get("UI_TITLE_48");
		GameData.Instance._uiMN.ListOrder (_effectType, 100);
		// Delay by grade: 1 gives 2, 2 gives 1, 3 gives 0.5, 4 gives 0.2, 5 gives 0.1 and 6 gives
		// 0.04. Grades 5 and 6 also pick effect 0 or 1 after the call above passed 100 for the
		// effect list. Any other grade leaves delayTime as it was.
		switch (_staffLoadData.grade) {
		case 1:
			managerObj.delayTime = 2;
			break;
		case 2:
			managerObj.delayTime = 1;
			break;
		case 3:
			managerObj.delayTime = 0.5f;
			break;
		case 4:
			managerObj.delayTime = 0.2f;
			break;
		case 5:
			managerObj.delayTime = 0.1f;
			GameData.Instance._uiMN.ListOrder (_effectType, 0);
			break;
		case 6:
			managerObj.delayTime = 0.04f;
			GameData.Instance._uiMN.ListOrder (_effectType, 1);
			break;
		}
        //피로도 증가율 적용 하고 적용 값 X원본값.
        if (_staffSaveData.fatigue <= 50)
        {
            // Up to fatigue 50 the factor falls as status rises. For example, status 62.1 at
            // fatigue 20 gives 1 − 0.004 × 62.1 × 0.92 ≈ 0.77. Above 50 it grows by 0.02 per
            // point, so fatigue 70 gives 1.4 and each rare timer becomes 1.4 times its base value.
            totalStatus = 1f - (0.004f * totalStatus * (1f - (0.004f * _staffSaveData.fatigue)));
        }
        else
        {
            totalStatus = 1f + (_staffSaveData.fatigue - 50f) * 0.02f;
        }

        for(int i=0;i<kitchenMN._rareTimer.Count;i++)
        {
            // Scaling from the _tempRareTimer base values instead of the current _rareTimer keeps
            // repeated calls, here and in TiredState, from compounding. FireManager copies the
            // base values back.
            kitchenMN._rareTimer[i] = kitchenMN._tempRareTimer[i] * totalStatus;
        }

        // Label 34 shows the grade's grill speed text, and FireManager resets it to "-".
        GameData.Instance._uiMN._labelList[34].text = Localization.Get("GRILL_SPEED_" + _staffLoadData.grade);


        //피로도타이머 초기화
        GameData.Instance._gm._fatigueTimer = GameData.Instance._gm._fatigueTimerLimit;
        GameData.Instance._gm._fatigueDCTimer = GameData.Instance._gm._fatigueDCTimerLimit;
        managerObj.SaveManager();
    }
    /// <summary>
    /// Releases the manager if one is hired. It clears the portrait, removes the buff, blanks the
    /// detail labels, saves the manager with the true flag and hides the condition group. Rare
    /// timers return to their base values, every oven whose type is above 0 has its timer
    /// reinitialized, and the selection is redrawn.
    /// </summary>
    public void FireManager()
    {
        ManagerMN managerObj = GameData.Instance._managerMN;
        if (managerObj.isManagerHire)
        {
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[managerObj.index];
            _characterPhoto[0]._texture = null;
            _characterPhoto[0].InitTexture();
            _characterPhoto[0].InitAnimation(6);
            managerObj.workingType = 0;
            GameData.Instance._staffBuffMN.RemoveCount();
            ClearManagerInfo();
            managerObj.SaveManager(true);
            _workingStaffConditionGroup.SetActive(false);
            KitchenMN kitchenMN = GameData.Instance._kitchenMN;
            for (int i = 0;i < kitchenMN._rareTimer.Count; i++)
            {
                kitchenMN._rareTimer[i] = kitchenMN._tempRareTimer[i];
            }

            for (int i = 0; i < kitchenMN._ovenSpace.Count; i++)
            {
                if (kitchenMN._ovenSpace[i].GetComponent<EmptyOvenMN>()._typeOven > 0)
                {
                    kitchenMN._ovenSpace[i].GetComponent<EmptyOvenMN>()._ovenItem.OvenTimerInit();
                }
            }

            if(GameData.Instance._staffListObj!=null)
            {
                GameData.Instance._staffListObj.InitStaffInfo();
                GameData.Instance._staffListObj.ShowCharacterInfo();
            }

            GameData.Instance._uiMN._labelList[34].text = "-";
        }
    }
    /// <summary>
    /// Tutorial reset of the manager portrait, buff and detail labels only. Unlike FireManager, it
    /// leaves ManagerMN's working type, the kitchen timers and the saved manager untouched.
    /// </summary>
    public void FireManagerForTotu()
    {
        _characterPhoto[0]._texture = null;
        _characterPhoto[0].InitTexture();
        _characterPhoto[0].InitAnimation(6);
        GameData.Instance._staffBuffMN.RemoveCount();
        ClearManagerInfo();
    }
    /// <summary>
    /// Asks to take the selected staff off its oven; the confirmation calls FireDone on this
    /// component.
    /// </summary>
    public void FireStep()
    {
        string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_WORK_RELEASE"));
        GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, GameData.Instance._staffMN.gameObject, "FireDone", 0);
    }
    /// <summary>
    /// Takes the selected staff off the oven at its saved currentOrder, lowers the step count,
    /// returns to the home scene and redraws the selection. Callers set
    /// GameData.Instance._staffListObj first, as AllStaffFree does.
    /// </summary>
    public void FireDone()
    {
        int index = GameData.Instance._staffListObj.index;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        int currentOrder = _staffSaveData.currentOrder;
        GameData.Instance._totalStepCount--;
        StaffObjMN stepObj = GameData.Instance._staffMN._staffList[currentOrder].GetComponent<StaffObjMN>();
        stepObj.RemoveToOven(false);
        GameData.Instance._uiMN.HomeScene();
        if(GameData.Instance._staffListObj!=null)
        {
            GameData.Instance._staffListObj.InitStaffInfo();
            GameData.Instance._staffListObj.ShowCharacterInfo();
        }
    }
    /**
        * Staff 캐릭터 등급 데이터
	    */
    public IEnumerator LoadStaffData()
    {
        // Resources.Load is synchronous, and yielding the asset just waits a frame. The steps
        // depend on this order. Definitions fill _staffLoadDataDic, and missing save records are
        // created from them when the counts differ. ApplySavedata puts workers back on ovens and
        // restores the manager. Then the ment lines load, and finally the lists are built and the
        // manager state is initialized.
        TextAsset staffText = (TextAsset)Resources.Load(_fileName, typeof(TextAsset));
        yield return staffText;
        yield return StartCoroutine(GetStaffData(staffText.text));
        if(GameData.Instance._playerData._staffDataList.Count != GameData.Instance._staffLoadDataDic.Count)
        {
            yield return StartCoroutine(SetSaveStaffData());
        }
        yield return StartCoroutine(ApplySavedata());
        TextAsset mentText = (TextAsset)Resources.Load(_filename_ment, typeof(TextAsset));
        yield return mentText;
        yield return StartCoroutine(GetStaffmentData(mentText.text));

        StaffPopup();

        GameData.Instance._staffBuffMN.InitManagerState();
    }
    public IEnumerator GetStaffmentData(string jsonString)
    {
        // Each entry's fields are written into the shared GameData.Instance._staffMentData, and
        // that value is added under its "no" key; a repeated number keeps the first entry.
        // Integers go through ToString and Convert.ToInt32, so numeric and quoted JSON values both
        // parse.
        _jsonList = JsonMapper.ToObject(jsonString); //요청된 문자열을 JSON화한다.

        for (int index = 0; index < _jsonList.Count; index++)
        {

            GameData.Instance._staffMentData.index = System.Convert.ToInt32(_jsonList[index]["no"].ToString());
            GameData.Instance._staffMentData.type = System.Convert.ToInt32(_jsonList[index]["type"].ToString());
            GameData.Instance._staffMentData.ment = (string)_jsonList[index]["ment"];
            GameData.Instance._staffMentData.mentCode = (string)_jsonList[index]["mentCode"];
            GameData.Instance._staffMentData.num1 = System.Convert.ToInt32(_jsonList[index]["num1"].ToString());
            GameData.Instance._staffMentData.num2 = System.Convert.ToInt32(_jsonList[index]["num2"].ToString());
            GameData.Instance._staffMentData.answer = System.Convert.ToInt32(_jsonList[index]["answer"].ToString());
            GameData.Instance._staffMentData.eventType = System.Convert.ToInt32(_jsonList[index]["eventType"].ToString());
            GameData.Instance._staffMentData.eventValue = float.Parse(_jsonList[index]["eventValue"].ToString());

            if (!GameData.Instance._staffMentDataDic.ContainsKey(GameData.Instance._staffMentData.index))
            {
                GameData.Instance._staffMentDataDic.Add(GameData.Instance._staffMentData.index, GameData.Instance._staffMentData);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds the dictionary, then the owned list. InitManagerInfo switches the market popup to
    /// tab 0 last, so the popup ends on the owned-staff tab.
    /// </summary>
    public void StaffPopup()
    {
        InitStaffDictionary();
        InitManagerInfo();
    }

    IEnumerator GetStaffData(string jsonString)
    {
        // Same pattern for staff definitions, keyed by "index". Later code looks up keys 1 to
        // Count directly, so definition indexes are expected to run from 1 without gaps.
        _jsonList = JsonMapper.ToObject(jsonString); //요청된 문자열을 JSON화한다.

        for (int index = 0; index < _jsonList.Count; index++)
        {

            GameData.Instance._staffLoadData.index = System.Convert.ToInt32(_jsonList[index]["index"].ToString());
            GameData.Instance._staffLoadData.grade = System.Convert.ToInt32(_jsonList[index]["grade"].ToString());
            GameData.Instance._staffLoadData.design = System.Convert.ToInt32(_jsonList[index]["design"].ToString());
            GameData.Instance._staffLoadData.designName = (string)_jsonList[index]["designName"];
            // Exp
            GameData.Instance._staffLoadData.exp = float.Parse(_jsonList[index]["exp"].ToString());
            //Crush
            GameData.Instance._staffLoadData.crush = float.Parse(_jsonList[index]["crush"].ToString());
            GameData.Instance._staffLoadData.sense = float.Parse(_jsonList[index]["sense"].ToString()); //감각.
            GameData.Instance._staffLoadData.name = (string)_jsonList[index]["name"];
            GameData.Instance._staffLoadData.nameCode = (string)_jsonList[index]["nameCode"];
            GameData.Instance._staffLoadData.fatigue = float.Parse(_jsonList[index]["fatigue"].ToString());
            GameData.Instance._staffLoadData.skillType = System.Convert.ToInt32(_jsonList[index]["skillType"].ToString());
            GameData.Instance._staffLoadData.skillTypeValue = float.Parse(_jsonList[index]["skillTypeValue"].ToString());
            GameData.Instance._staffLoadData.managerSkill = System.Convert.ToInt32(_jsonList[index]["managerSkill"].ToString());

            //StaffLoad
            if (!GameData.Instance._staffLoadDataDic.ContainsKey(GameData.Instance._staffLoadData.index))
            {
                GameData.Instance._staffLoadDataDic.Add(GameData.Instance._staffLoadData.index, GameData.Instance._staffLoadData);
            }
        }

        yield return null;
    }

    IEnumerator SetSaveStaffData()
    {
        // Creates a default save record for each defined staff that has none. It copies the
        // definition's exp, crush, sense and fatigue, and sets the staff unowned, idle, on no oven
        // (-1), with firstGet true. Definitions are read as _staffLoadDataDic[i] for i from 1 to
        // Count, so a gap in the indexes throws KeyNotFoundException.
        for(int i = 1; i < GameData.Instance._staffLoadDataDic.Count +1; i++)
        {
            GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[i];
            GameData.StaffSaveData _staffSaveData = new GameData.StaffSaveData();
            int staffIndex = _staffLoadData.index;
            if(!GameData.Instance._playerData._staffDataList.ContainsKey(staffIndex))
            {
                _staffSaveData.index = staffIndex;
                _staffSaveData.exp = _staffLoadData.exp;
                _staffSaveData.crush = _staffLoadData.crush;
                _staffSaveData.sense = _staffLoadData.sense;
                _staffSaveData.fatigue = _staffLoadData.fatigue;
               
                //직원에 설정되는 대그릴된 생선 갯수.
                _staffSaveData.grilledFishCount = 0;
                //직원에 설정되는 대그릴된 생선 점수.
                _staffSaveData.griiledScoreTotal = 0;
                //직원에 설정되는 대 배정되어있는 현재 그리들 번호.
                _staffSaveData.currentOrder = -1;
                //직원에 설정되는 대 현재 어떤 타입의 일을 하고 있는지.
                _staffSaveData.workingType = 0;
                //직원에 설정되는 대 어떠한 조건에 충족되었을 때 받을수 있는지.(일단 false)
                _staffSaveData.purchased = false;
                _staffSaveData.firstGet = true;
                // expMaxRewardGet is set false only when the starting exp is below 100. Otherwise
                // it keeps the new record's default.
                if (_staffSaveData.exp < 100)
                {
                    _staffSaveData.expMaxRewardGet = false;
                }
                GameData.Instance._playerData._staffDataList.Add(staffIndex, _staffSaveData);
            }

        }
        yield return null;
    }
    List<int> _indexChk = new List<int>();
    List<int> _posChk = new List<int>();
    bool chk = true;
    /// <summary>
    /// Returns false when currentOrder is already listed in _posChk, and true when it is not or the
    /// list is empty. When chk is false and the list is not empty, the record is also reset to idle
    /// and the step count lowered. ApplySavedata clears _posChk before its first call.
    /// </summary>
    public bool OvenPositionChk(int index, int currentOrder)
    {
        bool posChk = true;
        if (_posChk.Count > 0)
        {
            for (int i = 0; i < _posChk.Count; i++)
            {
                if (currentOrder == _posChk[i])
                {
                    posChk = false;
                    break;
                }
            }
            if (!chk)
            {
                GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
                _staffSaveData.workingType = 0;
                _staffSaveData.currentOrder = -1;
                GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
                GameData.Instance._totalStepCount--;
            }
        }
        else
        {
            posChk = true;
        }
        return posChk;
    }

    /// <summary>
    /// Restores saved assignments at load for each purchased record with key 1 to Count. Oven
    /// workers are copied into slot currentOrder and managers go through AddManager. Every other
    /// purchased record becomes idle with currentOrder -1. Purchased records are flagged
    /// oneMorGotchaed, and any crush above 100 is clamped to 100.
    /// </summary>
    IEnumerator ApplySavedata()
    {
        _posChk.Clear();
        _indexChk.Clear();
        List<int> _takenOrders = new List<int>();
        //직원 데이터.
        for (int i = 1; i < GameData.Instance._playerData._staffDataList.Count + 1; i++)
        {
            if (GameData.Instance._playerData._staffDataList.ContainsKey(i))
            {
                GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[i];
                GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[i];
                //구매한 직원 데이터라인에서만 진행.
                if (_staffSaveData.purchased)
                {
                    //직원 데이터가 현재 조리중일때 (workingType = 1)
                    if (_staffSaveData.workingType == 1)
                    {
                        if (OvenPositionChk(i, _staffSaveData.currentOrder))
                        {
                            // _takenOrders lets only the first staff saved on an oven order take
                            // it. If staff 3 and 7 both saved order 2, staff 3 is placed and staff
                            // 7 becomes idle. The exp clamp below changes the local copy, which is
                            // written back after the branch.
                            if (!_takenOrders.Contains(_staffSaveData.currentOrder))
                            {
                                _takenOrders.Add(_staffSaveData.currentOrder);
                                StaffObjMN stepObj = GameData.Instance._staffMN._staffList[_staffSaveData.currentOrder].GetComponent<StaffObjMN>();
                                stepObj.type = _staffSaveData.index;
                                stepObj.currentOrder = _staffSaveData.currentOrder;
                                if(_staffSaveData.exp > 100)
                                {
                                    _staffSaveData.exp = 100;
                                }
                                stepObj.workingExp = _staffSaveData.exp;
                                stepObj.crush = _staffSaveData.crush;
                                stepObj.sense = _staffSaveData.sense; //감각.
                                stepObj.purchased = _staffSaveData.purchased;
                                stepObj.design = _staffLoadData.design;
                                stepObj.fatigue = _staffSaveData.fatigue;
                                stepObj.workingType = 1;
                                stepObj.skillType = _staffLoadData.skillType;
                                stepObj.skillValue = _staffLoadData.skillTypeValue;

                                stepObj.grilledFishCount = _staffSaveData.grilledFishCount;
                                stepObj.grilledScoreTotal = _staffSaveData.griiledScoreTotal;


                                // The slot resumes its grilling timer from the saved
                                // currentCrushChkTimer.
                                stepObj._spendGrilledTimer = _staffSaveData.currentCrushChkTimer;


                                stepObj.InitStepObj();
                                // Each restored worker raises _totalStepCount, the same way
                                // AddStep does.
                                GameData.Instance._totalStepCount++;
                                OvenPositionChk(i, _staffSaveData.currentOrder);
                            }
                            else
                            {

                                _staffSaveData.currentOrder = -1;
                                _staffSaveData.workingType = 0;
                            }
                        }
                        else
                        {
                            _staffSaveData.currentOrder = -1;
                            _staffSaveData.workingType = 0;
                        }
                    }
                    else if (_staffSaveData.workingType == 2)
                    {
                        // AddManager reads the save record on its own, before this loop writes the
                        // record back.
                        AddManager(_staffSaveData.index);
                    }
                    else
                    {
                        _staffSaveData.currentOrder = -1;
                        _staffSaveData.workingType = 0;
                    }
                    _staffSaveData.oneMorGotchaed = true;
                    GameData.Instance._playerData._staffDataList[i] = _staffSaveData;
                }
                else
                {
                    GameData.Instance._playerData._staffDataList[i] = _staffSaveData;
                }
                if(_staffSaveData.crush > 100)
                {
                    _staffSaveData.crush = 100;
                    GameData.Instance._playerData._staffDataList[i] = _staffSaveData;
                }
            }

        }

        yield return null;
    }

    /// <summary>
    /// Blanks the detail labels, empties the exp gauge and clears portrait 1 with animation 6, the
    /// same pair used wherever no staff is shown.
    /// </summary>
    public void ClearStaffInfo()
    {
        for (int i = 0; i < _staffInfo.Count; i++)
        {
            _staffInfo[i].text = "-";
        }
        _levelGaze.fillAmount = 0f;
        _characterPhoto[1]._texture = null;
        _characterPhoto[1].InitTexture();
        _characterPhoto[1].InitAnimation(6);
    }
    /// <summary>
    /// Adds a row under _gridParent[0] for each purchased staff without one, decides whose details
    /// to show, sets the empty-list icons and re-sorts by the last arrangeType. Existing rows are
    /// never removed here, and records are visited by keys 1 to Count.
    /// </summary>
    public void InitManagerInfo()
    {
        if (GameData.Instance._isNowTutorial)
        {
            InitStaffScroll();
        }
        bool newItem = false;
        GameData.Instance._uiMN.PopupChange(GameData.Instance._uiMN._staffMarketSwitch, 0);
        GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffBottomTabBtn, 0);

        for (int i = 1; i < GameData.Instance._playerData._staffDataList.Count + 1; i++)
        {
            if (GameData.Instance._playerData._staffDataList.ContainsKey(i))
            {
                GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[i];
                GameData.StaffLoadData staffData = GameData.Instance._staffLoadDataDic[i];
                //직원을 고용 했을 경우
                if (saveData.purchased)
                {
                    // IsGetStaff returns one entry whose key is true when no row exists yet; an
                    // existing row is refreshed by that call instead.
                    List<bool> _isNew = new List<bool>(IsGetStaff(saveData.index).Keys);
                    if (_isNew[0])
                    {
                        GameObject spawnObj = Instantiate(_staffGotchaListObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
                        spawnObj.transform.parent = _gridParent[0].transform;
                        spawnObj.transform.localScale = new Vector3(1f, 1f, 1f);
                        StaffListObj _sLO = spawnObj.GetComponent<StaffListObj>();
                        // When nothing is selected, the first row created becomes the selection.
                        if (GameData.Instance._staffListObj == null)
                        {
                            GameData.Instance._staffListObj = _sLO;
                        }
                        _sLO.index = saveData.index;
                        _sLO.workingType = saveData.workingType;
                        _sLO.staffName = Localization.Get(staffData.nameCode);
                        _sLO.grade = staffData.grade;
                        _sLO.designType = staffData.design;
                        _sLO.skillType = staffData.skillType;
                        _sLO.totalStatus = (int)CalculateTotalStatus(saveData.sense, saveData.exp, saveData.crush, saveData.fatigue);
                        _sLO.purchased = true;
                        _sLO.firstGetDia = true;
                        if (saveData.purchased)
                        {
                            _sLO._characterTexture = _characterTexture[staffData.design];
                        }
                        _sLO.InitStaffInfo();
                        _getStaffList.Add(spawnObj);
                        newItem = true;
                    }
                }
            }
        }
        if (_getStaffList.Count > 0)
        {
            // When rows were added, the last one added is shown, for example the staff just hired.
            // Otherwise the current selection is kept while it is still purchased, and the first
            // row is shown when it is not.
            if (!newItem)
            {
                if (GameData.Instance._staffListObj == null)
                {
                    _getStaffList[0].GetComponent<StaffListObj>().ShowCharacterInfo();
                }
                else if (!GameData.Instance._staffListObj.purchased)
                {
                    _getStaffList[0].GetComponent<StaffListObj>().ShowCharacterInfo();
                }
                else
                {
                    SelectStaffListObjFromIndex(GameData.Instance._staffListObj.index);
                }
            }
            else
            {
                _getStaffList[_getStaffList.Count-1].GetComponent<StaffListObj>().ShowCharacterInfo();
            }
        }
        else
        {
            ClearStaffInfo();
        }
        _gridParent[0].GetComponent<UIGrid>().Reposition();
        if (GameData.Instance._staffMN._getStaffList.Count > 0)
        {
            GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffNullIcon, 100, true);
        }
        else
        {
            GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffNullIcon, 100, false);
        }
        // arrangeType starts at 0, so the first build sorts by total status.
        switch (arrangeType)
        {
            case 0:
                ArrangeTotalStatus();
                break;
            case 1:
                ArrangeWorkingType();
                break;
            case 2:
                ArrangeExp();
                break;
            case 3:
                ArrangeFatigue();
                break;
        }
    }

    /// <summary>
    /// Regroups the owned rows by grade, lowest first, reparenting each one under _gridParent[0] in
    /// that order. Each pass moves the rows of currentGrade, and a pass that moves none raises
    /// currentGrade.
    /// </summary>
    public void ListReArrange(int listNum)
    {
        List<int> grade = new List<int>();
        List<GameObject> _sceneObjlist = new List<GameObject>();
        switch (listNum)
        {
            case 0:
                for (int i = 0; i < _getStaffList.Count; i++)
                {
                    _sceneObjlist.Add(_getStaffList[i]);
                }
                _getStaffList.Clear();
                break;
            case 1:
                break;
        }
        int remainingCount = grade.Count;
        int currentGrade = 1;
        while (_sceneObjlist.Count > 0)
        {
            for (int i = 0; i < _sceneObjlist.Count; i++)
            {
                if (_sceneObjlist[i].GetComponent<StaffListObj>().grade == currentGrade)
                {
                    switch (listNum)
                    {
                        case 0:
                            _getStaffList.Add(_sceneObjlist[i]);
                            _getStaffList[_getStaffList.Count - 1].transform.parent = _gridParent[0].transform;
                            _getStaffList[_getStaffList.Count - 1].transform.localPosition = new Vector3(0f, 0f, 0f);
                            break;
                        case 1:
                            break;
                    }
                    _sceneObjlist.Remove(_sceneObjlist[i]);
                }
            }
            // remainingCount starts at 0 because the grade list is empty. The first pass that
            // moves nothing only records the count, and the next one raises the grade.
            if (remainingCount == _sceneObjlist.Count)
            {
                currentGrade++;
            }
            else
            {
                remainingCount = _sceneObjlist.Count;
            }
        }
    }

    //스텝의 정보 중에서 직원정보가 있을때 true, 없으면 false, staffList에 스태프 데이터 순번 저장 (get가지고있으면 true, '55레벨 오븐진입제한')
    public Dictionary<bool, StaffListObj> IsGetStaff(int index)
    {
        // Looks for the owned row of staff index. The result always holds one entry: key true with
        // null when there is no row, or key false with the row after InitStaffInfo has refreshed
        // it.
        Dictionary<bool, StaffListObj> dataList = new Dictionary<bool, StaffListObj>();
        bool isNew = true;
        StaffListObj staffListObj = null;
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            if (_getStaffList[i].GetComponent<StaffListObj>().index == index)
            {
                staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
                staffListObj.InitStaffInfo();
                isNew = false;
                break;
            }
        }
        dataList.Add(isNew, staffListObj);
        return dataList;
    }
    /// <summary>
    /// Switches the market popup to the interview tab after clearing the detail panel, and selects
    /// bottom tab 2.
    /// </summary>
    public void InitStaffInteview()
    {
        ClearStaffInfo();
        GameData.Instance._uiMN.PopupChange(GameData.Instance._uiMN._staffMarketSwitch, 1);
        GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffBottomTabBtn, 2);
        GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffNullIcon, 100, true);
    }
    /// <summary>
    /// Refreshes every dictionary row and reselects the current staff. On the first call it builds
    /// the rows, ordered by grade, instead.
    /// </summary>
    public void InitStaffDictionary()
    {
        GameData.Instance._uiMN.PopupChange(GameData.Instance._uiMN._staffMarketSwitch, 2);
        GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffBottomTabBtn, 1);
        GameData.Instance._uiMN.ListOrder(GameData.Instance._uiMN._staffNullIcon, 100, true);
        int selectedIndex = 0;
        if(_getStaffList.Count>0)
        {
            // The current selection is read only when owned staff exist; otherwise selectedIndex
            // stays 0.
            selectedIndex = GameData.Instance._staffListObj.index;
        }
        //이미 생성되서 있을경우 초기화
        if (_staffDictonary.Count > 0)
        {
            for (int i = 0; i < _staffDictonary.Count; i++)
            {
                _staffDictonary[i].GetComponent<StaffListObj>().InitStaffInfo();
            }
            SelectStaffDictionaryFromIndex(selectedIndex);
        }
        else
        {
            //직원의 종류 갯수
            int staffTypeCount = GameData.Instance._staffLoadDataDic.Count;
            int currentGrade = 1;
            int dictionaryCount = _staffDictonary.Count;
            List<int> staffIndexList = new List<int>();
            for (int i = 1; i < GameData.Instance._staffLoadDataDic.Count + 1; i++)
            {
                staffIndexList.Add(GameData.Instance._staffLoadDataDic[i].index);
            }
            // Each pass adds the first remaining staff of currentGrade and restarts, and a pass
            // adding nothing raises the grade. For indexes 1, 2 and 3 with grades 2, 1 and 1, the
            // order becomes 2, 3, 1.
            while (staffIndexList.Count > 0)
            {

                for (int i = 0; i < staffIndexList.Count; i++)
                {
                    if (GameData.Instance._playerData._staffDataList.ContainsKey(staffIndexList[i]))
                    {
                        GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[staffIndexList[i]];
                        GameData.StaffLoadData staffData = GameData.Instance._staffLoadDataDic[staffIndexList[i]];
                        if (staffData.grade == currentGrade)
                        {
                            GameObject spawnObj = Instantiate(_staffGotchaListObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
                            spawnObj.transform.parent = _gridParent[2].transform;
                            spawnObj.transform.localScale = new Vector3(1f, 1f, 1f);
                            StaffListObj _sLO = spawnObj.GetComponent<StaffListObj>();
                            _sLO.index = saveData.index;
                            _sLO.purchased = saveData.purchased;
                            _sLO.workingType = saveData.workingType;
                            _sLO.staffName = Localization.Get(staffData.nameCode);
                            _sLO.grade = staffData.grade;
                            _sLO.designType = staffData.design;
                            _sLO.skillType = staffData.skillType;
                            _sLO.totalStatus = (int)CalculateTotalStatus(saveData.sense, saveData.exp, saveData.crush, saveData.fatigue);
                            _sLO.firstGetDia = saveData.firstGet;
                            if (saveData.purchased)
                            {
                                _sLO._characterTexture = _characterTexture[staffData.design];
                            }
                            _sLO.InitStaffInfo();
                            _staffDictonary.Add(spawnObj);
                            // Removing from staffIndexList while iterating is safe only because
                            // the loop breaks immediately afterward.
                            staffIndexList.Remove(staffIndexList[i]);
                            break;
                        }
                    }
                }
                if (dictionaryCount == _staffDictonary.Count)
                {
                    currentGrade++;
                }
                else
                {
                    dictionaryCount = _staffDictonary.Count;
                }
            }
        }
        _gridParent[2].GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Hides the selection icon on every dictionary row.
    /// </summary>
    public void AllStaffListSelectClear()
    {
        for(int i=0;i<_staffDictonary.Count;i++)
        {
            StaffListObj staffListObj = _staffDictonary[i].GetComponent<StaffListObj>();
            staffListObj._selectIcon.SetActive(false);
        }
    }
    /// <summary>
    /// Total salary of purchased staff working on an oven (1) or as manager (2); idle staff add
    /// nothing. Records are visited by keys 1 to Count.
    /// </summary>
    public float CalculateStaffSalary()
    {
        float returnSalary = 0f;
        for (int i = 1; i < GameData.Instance._playerData._staffDataList.Count + 1; i++)
        {
            if (GameData.Instance._playerData._staffDataList.ContainsKey(i))
            {
                GameData.StaffSaveData saveData = GameData.Instance._playerData._staffDataList[i];
                if (saveData.purchased)
                {
                    if (saveData.workingType == 2 || saveData.workingType == 1)
                    {
                        returnSalary += CaluculateStaffSalary(saveData.sense, saveData.exp, saveData.crush, saveData.fatigue);
                    }
                }
            }
        }
        return returnSalary;
    }
    /// <summary>
    /// If the selected oven has an active worker, selects that staff in the owned list through the
    /// staff index stored in the slot's type.
    /// </summary>
    public void SelectCurrentOvenStaff()
    {
        if (GameData.Instance._emptyOvenMN._ovenItem._staffObjMN.workingType == 1)
        {
            int index = GameData.Instance._emptyOvenMN._ovenItem._staffObjMN.type;
            SelectStaffListObjFromIndex(index);

        }

    }
    //입력된 4가지 값으로 총합점수를 계산한다
    public float CalculateTotalStatus(float sense, float exp, float crush, float fatigue)
    {

        // Weighted sum of 70% sense, 20% exp and 10% crush, lowered by 0.5% per fatigue point. For
        // example, sense 80, exp 50, crush 30 and fatigue 20 give (56 + 10 + 3) × 0.9 = 62.1. With
        // all three at 100 and no fatigue the result is 100, and fatigue 100 halves it.
        float totalStatus = (((sense) * 0.7f) + (exp * 0.2f) + (crush * 0.1f)) * (1f - 0.005f * fatigue);
        return totalStatus;
    }
    public float CaluculateStaffSalary(float sense, float exp, float crush, float fatigue)
    {
        // Salary is 300 × (weighted sum / 100)^6, and fatigue does not enter it. A sum of 69 gives
        // 300 × 0.69^6 ≈ 32.4, while 100 gives 300, so pay climbs steeply near the top.
        float returnSalary = 300 * Mathf.Pow(((((sense) * 0.7f) + (exp * 0.2f) + (crush * 0.1f)) * 0.01f), 6);
        return returnSalary;
    }

    /// <summary>
    /// Spawns a grid under _gridParent[parentOrder] whenever order is a multiple of childCount,
    /// then returns grid floor(order × 0.2), that is order / 5. With childCount 5, order 7 returns
    /// the second grid (index 1), which was created at order 5.
    /// </summary>
    Transform CreateGrid(int childCount, int order, int parentOrder, List<GameObject> _gridList)
    {
        if (order % childCount == 0)
        {
            GameObject spawnObj = Instantiate(_staffGrid, new Vector3(0f, 0f, 0f), Quaternion.identity, _gridParent[parentOrder]);
            _gridList.Add(spawnObj);
        }
        int gridIndex = (int)Mathf.Floor((order * 0.2f));
        return _gridList[gridIndex].transform;
    }
    /// <summary>
    /// Fills the detail panel for staff index from its save and load data, then updates the reward
    /// buttons, skill and grade icons, hire buttons, condition icons and exp gauge.
    /// </summary>
    public void ShowCharacter(int index)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
        float sense = _staffSaveData.sense;
        float crush = _staffSaveData.crush;
        float exp = _staffSaveData.exp;
        float fatigue = _staffSaveData.fatigue;
        float timerFactor = CalculateTotalStatus(sense, exp, crush, fatigue);
        float speedUpPercent = 0f;
        float needPoint = 0f;
        //피로도 증가율 적용 하고 적용 값 X원본값.
        if (fatigue <= 50)
        {
            // Same timer factor as AddManager. The shown speed-up is 100 × (1 − factor), so a
            // factor of 0.77 shows 23% and fatigue 70 shows −40%.
            timerFactor = 1f - (0.004f * timerFactor * (1f - (0.004f * fatigue)));
        }
        else
        {
            timerFactor = 1f + (fatigue - 50f) * 0.02f;
        }
        speedUpPercent = 100 * (1f - (timerFactor));
        // The exp point shown is exp + 1 below 98, 99 from 98 up to 100, and 100 at 100 or more.
        // ShowCharacterInfo formats it with no decimals, so 45.3 appears as "46".
        if(exp<98)
        {
            needPoint = exp + 1;
        }
        else if(exp>=98 && exp<100)
        {
            needPoint = 99;
        }
        else
        {
            needPoint = 100;
        }
        // The skill value in the explanation is scaled by the buff manager's _pointPerValue for
        // that skill type.
        ShowCharacterInfo(WorkingType(index), Localization.Get(_staffLoadData.nameCode), CalculateTotalStatus(sense, exp, crush, fatigue), speedUpPercent, crush, CaluculateStaffSalary(sense, exp, crush, fatigue), needPoint, SkillType(_staffLoadData.skillType) + _staffLoadData.skillTypeValue, SkillExplain(_staffLoadData.skillType, _staffLoadData.skillTypeValue * GameData.Instance._staffBuffMN._pointPerValue[_staffLoadData.skillType]), CurrentRateString(fatigue,_staffLoadData.grade), _staffLoadData.design);
        BtnInit(_staffSaveData.purchased, _staffSaveData.expMaxRewardGet, _staffSaveData.firstGet, _staffSaveData.exp);
        SwitchSkillIcon(_staffLoadData.skillType);
        SwitchGradeIcon(_staffLoadData.grade);
        SwitchBtn(index);
        TiredState(index, _conditionListStaff, true);
        ExpGaze(exp, _staffSaveData.purchased);
    }

    /// <summary>
    /// The gauge shows progress toward the next whole exp, so 45.3 gives 0.3, while a whole value
    /// above 1 such as 45 fills it. From 98 to 99 it fills the first half and from 99 to 100 the
    /// second, so 99.4 gives 0.7. At 100 or more it is full, and for an unowned staff it is empty.
    /// </summary>
    public void ExpGaze(float exp, bool purchased)
    {
        if (purchased)
        {
            float gaugeExp = (exp > 1f) ? exp - (Mathf.CeilToInt(exp)-1) : exp;
            if (exp < 98)
            {
                _levelGaze.fillAmount = gaugeExp;

            }
            else if (exp >= 98 && exp < 99)
            {
                _levelGaze.fillAmount = gaugeExp * 0.5f;
            }
            else if (exp >= 99 && exp < 100)
            {
                _levelGaze.fillAmount = (gaugeExp * 0.5f) + (0.5f);
            }
            else
            {
                GameData.Instance._staffMN._levelGaze.fillAmount = 1f;
            }
        }
        else
        {
            _levelGaze.fillAmount = 0f;
        }
    }

    /// <summary>
    /// Sets the two reward buttons. When firstGet is true, the first-hire button shows opaque and
    /// the exp-max button is hidden. Otherwise the exp-max button shows while its reward is
    /// untaken, half transparent below 100 exp and opaque at 100.
    /// </summary>
    public void BtnInit(bool purchased, bool expMaxRewardGet, bool firstGet, float exp)
    {
        bool purchasedChk = true;
        _firstStaffGetDiabtn.SetActive(true);
        UISprite _expMaxBtn = _expmaxGetDiaBtn.GetComponent<UISprite>();
        UISprite _firstGetBtn = _firstStaffGetDiabtn.GetComponent<UISprite>();
        _expMaxBtn.alpha = 0f;
        _firstGetBtn.alpha = 1f;
        if (!purchased)
        {
            if (!expMaxRewardGet)
            {
                _expmaxGetDiaBtn.SetActive(true);
                if(exp < 100)
                {
                    _expMaxBtn.alpha = 0.5f;
                }
                else
                {
                    _expMaxBtn.alpha = 1f;
                }
            }
            else
            {
                _expmaxGetDiaBtn.SetActive(false);
            }

            if (!firstGet)
            {
                _firstStaffGetDiabtn.SetActive(false);
            }
            else
            {
                _firstStaffGetDiabtn.SetActive(true);
                if (firstGet)
                {
                    _firstGetBtn.alpha = 1f;
                }
                else
                {
                    _firstGetBtn.alpha = 0.5f;
                }
                _expmaxGetDiaBtn.SetActive(false);
            }

        }
        else if (purchased == purchasedChk)
        {
            if (!expMaxRewardGet)
            {
                _expmaxGetDiaBtn.SetActive(true);
                if (exp < 100)
                {
                    _expMaxBtn.alpha = 0.5f;
                }
                else
                {
                    _expMaxBtn.alpha = 1f;
                }
            }
            else
            {
                _expmaxGetDiaBtn.SetActive(false);
            }
            if (firstGet)
            {
                _firstStaffGetDiabtn.SetActive(true);
                _firstGetBtn.alpha = 1f;
                _expmaxGetDiaBtn.SetActive(false);
            }
            else
            {
                _firstStaffGetDiabtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Writes each value to both _staffInfo and _staffInfo_Temp so the two panels match. Total
    /// status and salary get one decimal, the speed-up two decimals plus "%", and exp none.
    /// Portraits 1 and 2 take the design texture and animation 1.
    /// </summary>
    public void ShowCharacterInfo(string workingType, string name, float totalStatus, float totalStatusFatigue, float crush, float salary, float exp, string skillType, string skillExplain, string grilledFailRate, int designIndex)
    {
        _staffInfo[0].text = workingType;
        _staffInfo_Temp[0].text = workingType;
        _staffInfo[1].text = name;
        _staffInfo_Temp[1].text = name;
        _staffInfo[2].text = totalStatus.ToString("N1");
        _staffInfo_Temp[2].text = totalStatus.ToString("N1");
        _staffInfo[3].text = totalStatusFatigue.ToString("N2") + "%";
        _staffInfo_Temp[3].text = totalStatusFatigue.ToString("N2") + "%";
        _staffInfo[4].text = crush.ToString();
        _staffInfo_Temp[4].text = crush.ToString();
        _staffInfo[5].text = salary.ToString("N1");
        _staffInfo_Temp[5].text = salary.ToString("N1");
        _staffInfo[6].text = exp.ToString("N0");
        _staffInfo_Temp[6].text = exp.ToString("N0");
        _staffInfo[7].text = skillType;
        _staffInfo_Temp[7].text = skillType;
        _staffInfo[8].text = skillExplain;
        _staffInfo_Temp[8].text = skillExplain;
        _staffInfo[9].text = grilledFailRate;
        _staffInfo_Temp[9].text = grilledFailRate;
        _characterPhoto[1]._texture = _characterTexture[designIndex];
        _characterPhoto[1].InitTexture();
        _characterPhoto[1].InitAnimation(1);
        _characterPhoto[2]._texture = _characterTexture[designIndex];
        _characterPhoto[2].InitTexture();
        _characterPhoto[2].InitAnimation(1);
    }

    /// <summary>
    /// Working text: 0 gives "-", 1 gives the oven text with the 1-based order, and 2 gives the
    /// manager title; any other value gives an empty string.
    /// </summary>
    public string WorkingType(int index)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        string workingTypeText = string.Empty;
        switch (_staffSaveData.workingType)
        {
            case 0:
                workingTypeText = "-";
                break;
            case 1:
                workingTypeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_152"),(_staffSaveData.currentOrder+1).ToString());
                break;
            case 2:
                workingTypeText = Localization.Get("UI_TITLE_121");
                break;
        }
        return workingTypeText;
    }

    /// <summary>
    /// Pays 1 diamond once for the selected staff while it is owned or was hired before
    /// (oneMorGotchaed) and firstGet is still true. Clearing firstGet on the record and on the row
    /// stops a second payment. This method does not call SaveData.
    /// </summary>
    public void GetDiaFirstStaff()
    {
        int index = GameData.Instance._staffListObj.index;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        if ((_staffSaveData.purchased || _staffSaveData.oneMorGotchaed) && _staffSaveData.firstGet)
        {
            _staffSaveData.firstGet = false;
            GameData.Instance._staffListObj.firstGetDia = false;
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            _firstStaffGetDiabtn.SetActive(false);
            GameData.Instance._gm.DiaGet(1);
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_FIRST_DIA"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "CloseAllNoticePopup", 0);

            GameData.Instance._staffListObj.ShowCharacterInfo();
        }
        else
        {
            //만족하지 못했습니다.
            string sentenceContents = Localization.Get("STAFF_NOT_PURCHSASED");
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "CloseAllNoticePopup", 0);
        }

    }
    /// <summary>
    /// Pays 10 diamonds when the selected staff's exp has reached 100, and records expMaxRewardGet
    /// so that BtnInit hides the button afterwards.
    /// </summary>
    public void GetDiaExpMaxStaff()
    {
        int index = GameData.Instance._staffListObj.index;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        if (_staffSaveData.exp >= 100)
        {
            _staffSaveData.expMaxRewardGet = true;
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            _expmaxGetDiaBtn.SetActive(false);
            GameData.Instance._gm.DiaGet(10);
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_EXPMAX_DIA"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "CloseAllNoticePopup", 0);
        }
        else
        {
            //만족하지 못했습니다.
            string sentenceContents = Localization.Get("STAFF_NOT_MAX_EXP");
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "CloseAllNoticePopup", 0);
        }
    }
    /// <summary>
    /// Sets the selected staff's exp straight to 100 in the save data and redraws its details;
    /// nothing else changes and nothing is saved.
    /// </summary>
    public void Expup()
    {
        int index = GameData.Instance._staffListObj.index;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        _staffSaveData.exp = 100;
        GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
        GameData.Instance._staffListObj.ShowCharacterInfo();
    }

    /// <summary>
    /// Blanks the labels and gauge; grade 100 passes index 99 to ListOrder for both ribbon lists.
    /// </summary>
    public void ClearManagerInfo()
    {
        for (int i = 0; i < _staffInfo.Count; i++)
        {
            _staffInfo[i].text = "-";
        }
        _levelGaze.fillAmount = 0f;
        SwitchGradeIcon(100);
    }
    public void StaffExpShow()
    {
    }
    /// <summary>
    /// The skill type is used directly as the icon index in both icon lists.
    /// </summary>
    public void SwitchSkillIcon(int skillType)
    {
        GameData.Instance._uiMN.ListOrder(_staffSkillIcon, skillType, true);
        GameData.Instance._uiMN.ListOrder(_staffSkillIcon_Temp, skillType, true);
    }
    /// <summary>
    /// Ribbons are indexed by grade minus one, so grade 3 picks entry 2.
    /// </summary>
    public void SwitchGradeIcon(int grade)
    {
        GameData.Instance._uiMN.ListOrder(_gradeRibbon, grade - 1, true);
        GameData.Instance._uiMN.ListOrder(_gradeRibbon_Temp, grade - 1, true);
    }
    /// <summary>
    /// Idle sets both button lists to state 0, an oven worker sets the staff buttons to 1, and the
    /// manager sets the manager buttons to 1. Other values leave the buttons as they were.
    /// </summary>
    public void SwitchBtn(int _index)
    {
        switch(GameData.Instance._playerData._staffDataList[_index].workingType)
        {
            case 0:
                GameData.Instance._uiMN.ListOrder(_managerHireStateBtn, 0, true);
                GameData.Instance._uiMN.ListOrder(_staffHireStateBtn, 0, true);
                break;
            case 1:
                GameData.Instance._uiMN.ListOrder(_managerHireStateBtn, 0, true);
                GameData.Instance._uiMN.ListOrder(_staffHireStateBtn, 1, true);
                break;
            case 2:
                GameData.Instance._uiMN.ListOrder(_managerHireStateBtn, 1, true);
                GameData.Instance._uiMN.ListOrder(_staffHireStateBtn, 0, true);
                break;
        }
    }

    /// <summary>
    /// Shows the worker of the selected oven in portrait 1 with its grade ribbon, skill icon and
    /// "+" skill value. An oven without an active worker gets a blank portrait, index 100 for both
    /// icon lists and "-".
    /// </summary>
    public void SetWorkingStaffInOvenInfo()
    {
        StaffObjMN sOM = GameData.Instance._emptyOvenMN._ovenItem._staffObjMN;
        if(sOM.workingType==1)
        {
            UIMN uIMN = GameData.Instance._uiMN;
            int index = sOM.type;
            GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
            _characterPhoto[1]._texture = _characterTexture[_staffLoadData.design];
            _characterPhoto[1].InitTexture();
            _characterPhoto[1].InitAnimation(1);
            uIMN.ListOrder(_gradeRibbon, _staffLoadData.grade - 1, true);
            uIMN.ListOrder(_workingStaffInOvenType, _staffLoadData.skillType, true);
            _workingStaffInOvenTypeValue.text = "+"+_staffLoadData.skillTypeValue;
        }
        else
        {
            _characterPhoto[1]._texture = null;
            _characterPhoto[1].InitTexture();
            _characterPhoto[1].InitAnimation(6);
            UIMN uIMN = GameData.Instance._uiMN;
            uIMN.ListOrder(_gradeRibbon, 100, true);
            uIMN.ListOrder(_workingStaffInOvenType, 100, true);
            _workingStaffInOvenTypeValue.text = "-";
        }
    }

    /// <summary>
    /// Ends a ment exchange. It acts on GameData.Instance._staffObjMN when set, otherwise on the
    /// manager: it hides the dialog, calls CrushChange(1, false), returns to showingWait and closes
    /// all popups.
    /// </summary>
    public void ResetStaffObjMNMentTimer()
    {
        if(GameData.Instance._staffObjMN != null)
        {
            GameData.Instance._staffObjMN.SwitchMentDialog(false);
            GameData.Instance._staffObjMN.CrushChange(1, false);
            GameData.Instance._staffObjMN._mentState = StaffObjMN.MentState.showingWait;
        }
        else
        {
            GameData.Instance._managerMN.SwitchMentDialog(false, false);
            GameData.Instance._managerMN.CrushChange(1, false);
            GameData.Instance._managerMN._mentState = ManagerMN.MentState.showingWait;
        }
        GameData.Instance._uiMN.CloseAllPopup();
    }
    /// <summary>
    /// Reports answer 1 to the same target as the reset below, then resets it; MentAnswerNo reports
    /// 2.
    /// </summary>
    public void MentAnswerYes()
    {
        if (GameData.Instance._staffObjMN != null)
        {
            GameData.Instance._staffObjMN.ChkAnswer(1);
        }
        else
        {
            GameData.Instance._managerMN.ChkAnswer(1);
        }
        ResetStaffObjMNMentTimer();
    }

    public void MentAnswerNo()
    {
        if (GameData.Instance._staffObjMN != null)
        {
            GameData.Instance._staffObjMN.ChkAnswer(2);
        }
        else
        {
            GameData.Instance._managerMN.ChkAnswer(2);
        }
        ResetStaffObjMNMentTimer();
    }

    /// <summary>
    /// Makes the row with a matching index the selection and shows its details, and hides the
    /// select icon on every other row. If no row matches, the selection stays as it was.
    /// </summary>
    public void SelectStaffListObjFromIndex(int index)
    {
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            if (_getStaffList[i].GetComponent<StaffListObj>().index == index)
            {
                GameData.Instance._staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
                GameData.Instance._staffListObj.ShowCharacterInfo();
                continue;
            }
            else
            {
                _getStaffList[i].GetComponent<StaffListObj>()._selectIcon.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same selection rule for dictionary rows, and it also scrolls the dictionary to the chosen
    /// row.
    /// </summary>
    public void SelectStaffDictionaryFromIndex(int index)
    {
        for (int i = 0; i < _staffDictonary.Count; i++)
        {
            if (_staffDictonary[i].GetComponent<StaffListObj>().index == index)
            {

                GameData.Instance._staffListObj = _staffDictonary[i].GetComponent<StaffListObj>();
                GameData.Instance._staffListObj.ShowCharacterInfo();
                // The row is i / 5 rounded to nearest by the "N0" format, so i 7 gives 1.4 and row
                // 1, and i 8 gives 1.6 and row 2. From row 2 on, one extra step is added before
                // multiplying by 0.0385, so row 2 drags to 0.1155.
                int row = System.Convert.ToInt32((i * 0.2f).ToString("N0"));
                float value = (row < 2 ? row : row + 1) * 0.0385f;
                _dictionaryScrollView.SetDragAmount(0f, value, false);
                continue;
            }
            else
            {
                _staffDictonary[i].GetComponent<StaffListObj>()._selectIcon.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Periodic fatigue tick. With direction true, idle staff recover 2 points, floored at 0. With
    /// direction false, oven and manager staff gain 1, capped at 100, and earn 0.1 exp while the
    /// new fatigue is at most 50. For example 49 → 50 still earns exp, but 50 → 51 does not. Every
    /// record's exp is capped at 100.
    /// </summary>
    public void WorkingStaffFatigue(bool direction)
    {
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            StaffListObj _staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
            int index = _staffListObj.index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            if (_staffSaveData.workingType == 0 && direction)
            {
                if (_staffSaveData.fatigue > 0)
                {
                    _staffSaveData.fatigue -= 2;
                }
                if (_staffSaveData.fatigue <= 0)
                {
                    _staffSaveData.fatigue = 0;
                }

            }
            else if (_staffSaveData.workingType == 1 || _staffSaveData.workingType == 2)
            {
                if (!direction)
                {
                    if (_staffSaveData.fatigue < 100)
                    {
                        _staffSaveData.fatigue += 1;
                    }
                    else if (_staffSaveData.fatigue >= 100)
                    {
                        _staffSaveData.fatigue = 100;
                    }
                    if (_staffSaveData.fatigue <= 50)
                    {
                        if (_staffSaveData.workingType == 2)
                        {
                            GameData.Instance._managerMN.exp += 0.1f;
                        }
                        else
                        {
                            // The same 0.1 exp goes to the live manager or oven slot so the
                            // in-play value stays in step with the save record.
                            _staffList[_staffSaveData.currentOrder].GetComponent<StaffObjMN>().workingExp += 0.1f;
                        }
                        _staffSaveData.exp += 0.1f;
                    }
                }
            }
            if (_staffSaveData.exp > 100)
            {
                _staffSaveData.exp = 100;
            }
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
        }
        // Afterwards every active oven slot redraws its condition icons from the updated records.
        for (int i = 0; i < _staffList.Count; i++)
        {
            StaffObjMN _staffObjMN = _staffList[i].GetComponent<StaffObjMN>();
            if (_staffObjMN.workingType == 1)
            {
                TiredState(_staffObjMN.type, _staffObjMN._conditionShow);
            }
        }
        ManagerMN _managerMN = GameData.Instance._managerMN;
        if (_managerMN.isManagerHire)
        {
            // For the manager, TiredState also rescales the kitchen rare timers, so the timer
            // factor follows the new fatigue.
            TiredState(_managerMN.index, _workingStaffInOvenCondition);
            _workingStaffConditionGroup.SetActive(true);
        }
    }

    /// <summary>
    /// Lowers fatigue by 1 for every owned staff, idle or working, then redraws the condition icons
    /// on active ovens and for the manager.
    /// </summary>
    public void StaffFatigueRecovery()
    {
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            StaffListObj _staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
            int index = _staffListObj.index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            if (_staffSaveData.fatigue > 0)
            {
                _staffSaveData.fatigue -= 1;
            }
            else if (_staffSaveData.fatigue < 0)
            {
                _staffSaveData.fatigue = 0;
            }
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
        }
        for (int i = 0; i < _staffList.Count; i++)
        {
            StaffObjMN _staffObjMN = _staffList[i].GetComponent<StaffObjMN>();
            if (_staffObjMN.workingType == 1)
            {
                TiredState(_staffObjMN.type,_staffObjMN._conditionShow);
            }
        }
        ManagerMN _managerMN = GameData.Instance._managerMN;
        if (_managerMN.isManagerHire)
        {
            TiredState(_managerMN.index, _workingStaffInOvenCondition);
            _workingStaffConditionGroup.SetActive(true);
        }
    }

    public void InitReOpenStaffSlot()
    {
        for (int i = 0; i < _reOpenStaffSlot.Count; i++)
        {
            _reOpenStaffSlot[i].GetComponent<ReopenStaffGetSlotObj>().InitReopenStaffGetSlotObj();
        }
    }
    /// <summary>
    /// Seeds _canGetClientSlot from each slot's own canGetClientSlot value only while the list is
    /// empty, so values already in player data are kept. Its order matches _reOpenStaffSlot.
    /// </summary>
    public void InitReopenStaffSlotInfo()
    {
        if(GameData.Instance._playerData._canGetClientSlot.Count==0)
        {
            for(int i=0;i<_reOpenStaffSlot.Count;i++)
            {
                GameData.Instance._playerData._canGetClientSlot.Add(_reOpenStaffSlot[i].GetComponent<ReopenStaffGetSlotObj>().canGetClientSlot);
            }
        }

    }
    /// <summary>
    /// Fills the re-open grid with copies of the owned rows. Copies are rebuilt when init is true
    /// or the counts differ; otherwise the existing ones are reused and only their selection marks
    /// are redrawn. Working type and status come from the save record.
    /// </summary>
    public void ShowReopenStaffGetList(bool init = false)
    {
        if (init)
        {
            for (int i = 0; i < _getStaffList_Temp.Count; i++)
            {
                Destroy(_getStaffList_Temp[i]);
            }
            _getStaffList_Temp.Clear();
        }
        if(_getStaffList.Count!= _getStaffList_Temp.Count)
        {
            for (int i = 0; i < _getStaffList_Temp.Count; i++)
            {
                Destroy(_getStaffList_Temp[i]);
            }
            _getStaffList_Temp.Clear();
            for (int i = 0; i < _getStaffList.Count; i++)
            {
                StaffListObj _staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
                GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[_staffListObj.index];
                GameObject spawnObj = Instantiate(_staffGotchaListObj, new Vector3(0f, 0f, 0f), Quaternion.identity);
                spawnObj.transform.parent = _reopenStaffGrid.transform;
                spawnObj.transform.localScale = new Vector3(1f, 1f, 1f);
                spawnObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                StaffListObj _sLO = spawnObj.GetComponent<StaffListObj>();
                _sLO.index = _staffSaveData.index;
                _sLO.workingType = _staffSaveData.workingType;
                _sLO.staffName = _staffListObj.staffName;
                _sLO.grade = _staffListObj.grade;
                _sLO.designType = _staffListObj.designType;
                _sLO.skillType = _staffListObj.skillType;
                _sLO.totalStatus = (int)GameData.Instance._staffMN.CalculateTotalStatus(_staffSaveData.sense, _staffSaveData.exp, _staffSaveData.crush, _staffSaveData.fatigue);
                _sLO.purchased = true;
                _sLO.firstGetDia = true;
                _sLO._reopenStaffSelect.SetActive(ChkSelectStaff(_sLO.index));
                if (_staffSaveData.purchased)
                {
                    _sLO._characterTexture = _characterTexture[_staffListObj.designType];
                }
                _sLO.InitStaffInfo();
                _getStaffList_Temp.Add(spawnObj);
            }
        }
        InitReopenStaffGetSList();
        _reopenStaffGrid.enabled = true;
        _reopenStaffScrollView.ResetPosition();
    }
    public void InitReopenStaffGetSList()
    {
        if (_getStaffList_Temp.Count > 0)
        {
            for (int i = 0; i < _getStaffList_Temp.Count; i++)
            {
                StaffListObj _staffListObj = _getStaffList_Temp[i].GetComponent<StaffListObj>();
                _staffListObj._reopenStaffSelect.SetActive(ChkSelectStaff(_staffListObj.index));
            }
        }
    }
    /// <summary>
    /// True when index sits in any re-open slot entry of _reOpenClienIndex.
    /// </summary>
    public bool ChkSelectStaff(int index)
    {
        bool selected = false;
        GameData.PlayerData _playerData = GameData.Instance._playerData;
        for (int i = 0; i < _playerData._reOpenClienIndex.Count; i++)
        {
            if (index == _playerData._reOpenClienIndex[i])
            {
                selected = true;
                break;
            }
        }
        return selected;
    }
    /// <summary>
    /// Puts the selected staff into the re-open slot held in
    /// GameData.Instance._reOpenStaffGetSlotObj, showing its portrait there and saving. A staff
    /// already in a slot is refused with a notice. TotalFireStaffDone resets a slot entry to 0 when
    /// its staff is dismissed.
    /// </summary>
    public void ChoiceReOpenStaffGet()
    {
        if (ReopenStaffListChk())
        {
            int order = GameData.Instance._reOpenStaffGetSlotObj.index;
            ReopenStaffGetSlotObj slotObj = _reOpenStaffSlot[order].GetComponent<ReopenStaffGetSlotObj>();
            slotObj._anim.gameObject.SetActive(true);
            slotObj._anim._texture = _characterTexture[GameData.Instance._staffListObj.designType];
            slotObj._anim.InitTexture();
            slotObj._anim.InitAnimation(1);
            GameData.Instance._playerData._reOpenClienIndex[slotObj.index] = GameData.Instance._staffListObj.index;
            GameData.Instance.SaveData();
            GameData.Instance._uiMN.OpenBankurupcyInfoPopup();
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_REOPEN_CHOICE"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }

    /// <summary>
    /// True when the selected staff is in no re-open slot, which is the case ChoiceReOpenStaffGet
    /// accepts.
    /// </summary>
    public bool ReopenStaffListChk()
    {
        bool notChosen = true;
        for (int i = 0; i < GameData.Instance._playerData._reOpenClienIndex.Count; i++)
        {
            if (GameData.Instance._staffListObj.index == GameData.Instance._playerData._reOpenClienIndex[i])
            {
                notChosen = false;
                break;
            }
        }
        return notChosen;
    }

    /// <summary>
    /// Quotes slot order at price _diaForSlot[order − 1] and names it by order + 1. For example,
    /// order 2 costs _diaForSlot[1] and is shown as slot 3.
    /// </summary>
    public void BuySlot_Dia(int order)
    {
        reOpenDiaOrder = order;
        string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_SLOT_DIA"), _diaForSlot[order - 1].ToString(), (order + 1).ToString());
        GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "BuySlot_Dia_Done", 0);

    }
    /// <summary>
    /// With enough diamonds, logs an event named by the 1-based slot, unlocks
    /// _canGetClientSlot[order], charges through DiaGet with a negative amount and redraws the
    /// slots. With too few diamonds it only shows the DIA_LACK notice.
    /// </summary>
    public void BuySlot_Dia_Done()
    {
        if (GameData.Instance._playerData.diamond >= _diaForSlot[reOpenDiaOrder - 1])
        {
            GameData.Instance._firebaseMN.LogEvent("bankruptcySlot" + (reOpenDiaOrder+1), string.Empty);
            GameData.Instance._playerData._canGetClientSlot[reOpenDiaOrder] = true;
            GameData.Instance._gm.DiaGet(_diaForSlot[reOpenDiaOrder - 1] * -1);
            InitReOpenStaffSlot();
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("INAPP_REOPEN_SLOT"), (reOpenDiaOrder + 1).ToString());
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 0);
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }

    }

    /// <summary>
    /// Maps fatigue to a condition level: above 70 gives 4, above 50 gives 3, above 20 gives 2,
    /// above 10 gives 1, otherwise 0; 35 gives 2. The label is always updated. The icon list is
    /// only touched when the staff works or listChk is true, which lets FatigueCleareDone pass null
    /// for an idle staff. A manager record also rescales the rare timers with AddManager's formula.
    /// </summary>
    public void TiredState(int index, List<GameObject> _conditionGroup, bool listChk = false)
    {
        int _fatigueState = 0;
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        float fatigue = _staffSaveData.fatigue;
        if (fatigue > 70)
        {
            _fatigueState = 4;
        }
        else if (fatigue > 50)
        {
            _fatigueState = 3;
        }
        else if (fatigue > 20)
        {
            _fatigueState = 2;
        }
        else if (fatigue > 10)
        {
            _fatigueState = 1;
        }
        else
        {
            _fatigueState = 0;
        }
        if (_staffSaveData.workingType == 2)
        {
            float totalStatus = GameData.Instance._staffMN.CalculateTotalStatus(_staffSaveData.sense, _staffSaveData.exp, _staffSaveData.crush, _staffSaveData.fatigue);
            //피로도 증가율 적용 하고 적용 값 X원본값.
            if (_staffSaveData.fatigue <= 50)
            {
                totalStatus = 1f - (0.004f * totalStatus * (1f - (0.004f * _staffSaveData.fatigue)));
            }
            else
            {
                totalStatus = 1f + (_staffSaveData.fatigue - 50f) * 0.02f;
            }
            KitchenMN kitchenMN = GameData.Instance._kitchenMN;
            for (int i = 0; i < kitchenMN._rareTimer.Count; i++)
            {
                kitchenMN._rareTimer[i] = kitchenMN._tempRareTimer[i] * totalStatus;
            }
        }
        _staffConditionLabel.text = Localization.Get("STAFF_CONDITION_" + _fatigueState);
        if (_staffSaveData.workingType != 0 || listChk)
        {
            GameData.Instance._uiMN.ListOrder(_conditionGroup, _fatigueState, true);
        }
    }

    /// <summary>
    /// Skill types 0 to 3 map to title texts; any other type gives an empty string.
    /// </summary>
    public string SkillType(int skillType)
    {
        string returnStr = string.Empty;
        switch (skillType)
        {
            case 0:
                returnStr = Localization.Get("UI_TITLE_92");
                break;
            case 1:
                returnStr = Localization.Get("UI_TITLE_93");
                break;
            case 2:
                returnStr = Localization.Get("UI_TITLE_94");
                break;
            case 3:
                returnStr = Localization.Get("UI_TITLE_95");
                break;
        }
        return returnStr;
    }

    /// <summary>
    /// Types 0 to 2 show skillValue as a whole percentage, so 0.15 gives "15", and type 3 shows the
    /// value rounded to a whole number. The text goes into the BUFF_MENT key for that type; other
    /// types insert an empty string.
    /// </summary>
    public string SkillExplain(int index, float skillValue)
    {
        string returnStr = string.Empty;
        string sentenceContents = string.Empty;
        switch (index)
        {
            case 0:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 1:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 2:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 3:
                sentenceContents = (skillValue).ToString("N0");
                break;
        }
        returnStr = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("BUFF_MENT"+index), sentenceContents);
        return returnStr;
    }
    /// <summary>
    /// Same formatting as SkillExplain, but built from the STORE_BUFF_MENT keys.
    /// </summary>
    public string StoreSkillExplain(int index, float skillValue)
    {
        string returnStr = string.Empty;
        string sentenceContents = string.Empty;
        switch (index)
        {
            case 0:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 1:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 2:
                sentenceContents = (skillValue * 100).ToString("N0");
                break;
            case 3:
                sentenceContents = (skillValue).ToString("N0");
                break;
        }
        returnStr = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_BUFF_MENT" + index), sentenceContents);
        return returnStr;
    }
    /// <summary>
    /// Quotes gold for clearing the selected staff's fatigue: 50 × fatigue × (fame level + 1) × (1
    /// + 0.1 × grade), truncated to int and floored at 0. Fatigue 30, fame 4 and grade 3 give 50 ×
    /// 30 × 5 × 1.3 = 9750. The price is kept in fatigueClearCost because the callback gets no
    /// arguments.
    /// </summary>
    public void FatigueClear_Dia()
    {
        if (_getStaffList.Count > 0)
        {
            if (GameData.Instance._staffListObj != null)
            {
                int index = GameData.Instance._staffListObj.index;
                GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
                GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[index];
                int goldCost = (int)(50f * _staffSaveData.fatigue * (GameData.Instance._playerData.playerFameLevel + 1) * (1f + (_staffLoadData.grade * 0.1f)));
                if (goldCost < 0)
                {
                    goldCost = 0;
                }
                string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STAFF_FATIGUE_CLEAR"), string.Format("{0:n0}", goldCost), Localization.Get(_staffLoadData.nameCode));
                GameData.Instance._uiMN.NoticePopupOpen(1, sentenceContents, gameObject, "FatigueCleareDone", 0);
                fatigueClearCost = goldCost;
            }
            else
            {
                string sentenceContents = Localization.Get("STAFF_NONE");
                GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
            }
        }
        else
        {
            // With no owned staff, the selection is cleared along with the STAFF_NONE notice.
            GameData.Instance._staffListObj = null;
            string sentenceContents = Localization.Get("STAFF_NONE");
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }
    /// <summary>
    /// Charges the quoted price if the player has enough gold. Fatigue drops to 0, the condition is
    /// redrawn where the staff is shown (oven slot, manager group, or label only), gold is taken
    /// through a negative GoldGet, and the row is refreshed. The price is not recomputed, so it
    /// reflects fatigue when it was quoted.
    /// </summary>
    public void FatigueCleareDone()
    {
        if (GameData.Instance._playerData.gold >= fatigueClearCost)
        {
            GameData.Instance._uiMN.CloseAllNoticePopup();
            int index = GameData.Instance._staffListObj.index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            _staffSaveData.fatigue = 0;
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            if (_staffSaveData.workingType == 1)
            {
                StaffObjMN staffObjMN = _staffList[_staffSaveData.currentOrder].GetComponent<StaffObjMN>();
                TiredState(staffObjMN.type, staffObjMN._conditionShow);
            }
            else if (_staffSaveData.workingType == 2)
            {
                ManagerMN managerMN = GameData.Instance._managerMN;
                if (managerMN.isManagerHire)
                {
                    TiredState(managerMN.index,_workingStaffInOvenCondition);
                    _workingStaffConditionGroup.SetActive(true);
                }
            }
            else
            {
                TiredState(index, null);
            }
            GameData.Instance._gm.GoldGet(fatigueClearCost * -1);
            GameData.Instance._staffListObj.ShowCharacterInfo();
            for (int i = 0; i < _getStaffList.Count; i++)
            {
                if (_getStaffList[i].GetComponent<StaffListObj>().index == index)
                {
                    _getStaffList[i].GetComponent<StaffListObj>().InitStaffInfo();
                    break;
                }
            }
        }
        else
        {
            string sentenceContents = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
            GameData.Instance._uiMN.NoticePopupOpen(0, sentenceContents, null, "", 1);
        }
    }
    /// <summary>
    /// Zeroes fatigue for every owned staff and refreshes each row. WorkingStaffFatigue(true) then
    /// redraws the condition icons and, for the manager, the timer factor.
    /// </summary>
    public void ClearFatigue()
    {
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            StaffListObj _staffListObj = _getStaffList[i].GetComponent<StaffListObj>();
            int index = _staffListObj.index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            _staffSaveData.fatigue = 0;
            GameData.Instance._playerData._staffDataList[index] = _staffSaveData;
            _staffListObj.InitStaffInfo();
        }
        WorkingStaffFatigue(true);
    }

    /// <summary>
    /// Burn chance for staff type from its fatigue and grade; fatigue of 20 or less gives 0. Grade
    /// 2 at fatigue 60 reads _badGrilledFailRate[1].
    /// </summary>
    public float CurrentRate(int type)
    {
        GameData.StaffLoadData _staffLoadData = GameData.Instance._staffLoadDataDic[type];
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[type];
        float currentFatigue = _staffSaveData.fatigue;
        float rate = 0f;
        if (currentFatigue > 70)
        {
            rate = _veryBadGrilledFailRate[_staffLoadData.grade - 1];
        }
        else if (currentFatigue > 50)
        {
            rate = _badGrilledFailRate[_staffLoadData.grade - 1];
        }
        else if (currentFatigue > 20)
        {
            rate = _normalGrilledFailRate[_staffLoadData.grade - 1];

        }
        else
        {
            rate = 0f;
        }
        return rate;
    }
    /// <summary>
    /// Same thresholds for a given fatigue and grade, returned as percent text, so a rate of 0.25
    /// gives "25%".
    /// </summary>
    public string CurrentRateString(float fatigue, int grade)
    {
        float _rate;
        if (fatigue > 70)
        {
            _rate = _veryBadGrilledFailRate[grade - 1];
        }
        else if (fatigue > 50)
        {
            _rate = _badGrilledFailRate[grade - 1];
        }
        else if (fatigue > 20)
        {
            _rate = _normalGrilledFailRate[grade - 1];

        }
        else
        {
            _rate = 0f;
        }
        string rate = ((_rate) * 100).ToString() + "%";
        return rate;
    }
    public float CalculateTotalStatusFromIndex(int index)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        return CalculateTotalStatus(_staffSaveData.sense, _staffSaveData.exp, _staffSaveData.crush, _staffSaveData.fatigue);
    }
    /// <summary>
    /// Sort key for the working-type order. The manager gets 2000, an oven worker gets 1000 − order
    /// (order 0 gives 1000, order 3 gives 997), and idle staff get their total status, at most 100
    /// while stats stay at or below 100. Sorted highest first, this lists the manager, then ovens
    /// by order, then idle staff by status.
    /// </summary>
    public int CalcurateWorkingType(int index)
    {
        GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
        int sortKey = 0;
        if(_staffSaveData.workingType==0)
        {
            sortKey = (int)CalculateTotalStatus(_staffSaveData.sense, _staffSaveData.exp, _staffSaveData.crush, _staffSaveData.fatigue);
        }
        else if(_staffSaveData.workingType ==1)
        {
            sortKey = 1000 - _staffSaveData.currentOrder;
        }
        else
        {
            sortKey = _staffSaveData.workingType * 1000;
        }
        return sortKey;
    }
    /// <summary>
    /// Sorts owned rows by total status, highest first, by repeated adjacent swaps applied to keys
    /// and rows together; [40, 75, 60] becomes [75, 60, 40]. Rows go under _tempList and back
    /// because setting parent puts each child last, so sibling order follows the sorted list.
    /// arrangeType records the choice.
    /// </summary>
    public void ArrangeTotalStatus()
    {
        List<float> sortKeys = new List<float>();
        for(int i=0;i<_getStaffList.Count;i++)
        {
            _getStaffList[i].transform.parent = _tempList;
            sortKeys.Add(CalculateTotalStatusFromIndex(_getStaffList[i].GetComponent<StaffListObj>().index));
        }
        float swapKey = 0;
        GameObject swapRow;
        for (int i = 0; i < sortKeys.Count; i++)
        {
            for (int j = 0; j < sortKeys.Count - 1; j++)
            {
                if (sortKeys[j] < sortKeys[j + 1])
                {
                    swapKey = sortKeys[j];
                    sortKeys[j] = sortKeys[j + 1];
                    sortKeys[j + 1] = swapKey;
                    swapRow = _getStaffList[j];
                    _getStaffList[j] = _getStaffList[j + 1];
                    _getStaffList[j + 1] = swapRow;
                }
            }
        }
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _gridParent[0].transform;
            _getStaffList[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        _gridParent[0].GetComponent<UIGrid>().enabled = true;
        arrangeType = 0;
        GameData.Instance._uiMN.ListOrder(_currentSelectArrayType, 0,true);
    }
    /// <summary>
    /// Same sort and reparenting as ArrangeTotalStatus, keyed by CalcurateWorkingType.
    /// </summary>
    public void ArrangeWorkingType()
    {
        List<int> sortKeys = new List<int>();

        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _tempList;
            sortKeys.Add(CalcurateWorkingType(_getStaffList[i].GetComponent<StaffListObj>().index));
        }
        int swapKey = 0;
        GameObject swapRow;
        for (int i = 0; i < sortKeys.Count; i++)
        {
            for (int j = 0; j < sortKeys.Count - 1; j++)
            {
                if (sortKeys[j] < sortKeys[j + 1])
                {
                    swapKey = sortKeys[j];
                    sortKeys[j] = sortKeys[j + 1];
                    sortKeys[j + 1] = swapKey;
                    swapRow = _getStaffList[j];
                    _getStaffList[j] = _getStaffList[j + 1];
                    _getStaffList[j + 1] = swapRow;
                }
            }
        }
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _gridParent[0].transform;
            _getStaffList[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        _gridParent[0].GetComponent<UIGrid>().enabled = true;
        arrangeType = 1;
        GameData.Instance._uiMN.ListOrder(_currentSelectArrayType, 1, true);
    }
    /// <summary>
    /// Same sort and reparenting, keyed by saved exp, highest first.
    /// </summary>
    public void ArrangeExp()
    {
        List<float> sortKeys = new List<float>();
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _tempList;
            int index = _getStaffList[i].GetComponent<StaffListObj>().index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            sortKeys.Add(_staffSaveData.exp);
        }
        float swapKey = 0;
        GameObject swapRow;
        for (int i = 0; i < sortKeys.Count; i++)
        {
            for (int j = 0; j < sortKeys.Count - 1; j++)
            {
                if (sortKeys[j] < sortKeys[j + 1])
                {
                    swapKey = sortKeys[j];
                    sortKeys[j] = sortKeys[j + 1];
                    sortKeys[j + 1] = swapKey;
                    swapRow = _getStaffList[j];
                    _getStaffList[j] = _getStaffList[j + 1];
                    _getStaffList[j + 1] = swapRow;
                }
            }
        }
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _gridParent[0].transform;
            _getStaffList[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        _gridParent[0].GetComponent<UIGrid>().enabled = true;
        arrangeType = 2;
        GameData.Instance._uiMN.ListOrder(_currentSelectArrayType, 2, true);
    }
    /// <summary>
    /// Sorts by fatigue, least tired first, by comparing each position with every later one and
    /// swapping; [30, 10, 20] becomes [10, 30, 20] and then [10, 20, 30].
    /// </summary>
    public void ArrangeFatigue()
    {
        List<float> sortKeys = new List<float>();
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _tempList;
            int index = _getStaffList[i].GetComponent<StaffListObj>().index;
            GameData.StaffSaveData _staffSaveData = GameData.Instance._playerData._staffDataList[index];
            sortKeys.Add(_staffSaveData.fatigue);
        }
        float swapKey = 0;
        GameObject swapRow;
        for (int i = 0; i < sortKeys.Count; i++)
        {
            for (int j = i+1; j < sortKeys.Count; j++)
            {
                if (sortKeys[i] > sortKeys[j])
                {
                    swapKey = sortKeys[i];
                    sortKeys[i] = sortKeys[j];
                    sortKeys[j] = swapKey;
                    swapRow = _getStaffList[i];
                    _getStaffList[i] = _getStaffList[j];
                    _getStaffList[j] = swapRow;
                }
            }
        }
        for (int i = 0; i < _getStaffList.Count; i++)
        {
            _getStaffList[i].transform.parent = _gridParent[0].transform;
            _getStaffList[i].transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        _gridParent[0].GetComponent<UIGrid>().enabled = true;
        arrangeType = 3;
        GameData.Instance._uiMN.ListOrder(_currentSelectArrayType, 3, true);
    }
}
