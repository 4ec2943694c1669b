/*
 * Holds the scene's UI references and is where the game opens and closes its panels and notices.
 * It registers itself in GameData on Awake, and other managers reach it through
 * GameData.Instance._uiMN. Panels are addressed by their index in _tweenPos. OpenPopup shows a
 * panel and replays its slide-in, and ClosePopup puts it back at its tween's start and hides it.
 * The notice popup is rewired on each open by pointing its button's UIButtonMessage at a target
 * and a method. Closing every panel or the notice lets a paused game run on unless a tutorial is
 * running. Shared labels are also reached by fixed index, in _labelList.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 화면 관리: the shared labels, the popup panels (each slides in by its TweenPosition and counts
/// as open when it rests at the origin), the notice popup, toasts and the value tweens.
/// </summary>
public class UIMN : MonoBehaviour
{
    public List<UILabel> _labelList = new List<UILabel>();
    public List<TweenAlpha> _uiTweenAlpha = new List<TweenAlpha>();
    public List<TweenAlpha> _bgTweenAlpha = new List<TweenAlpha>();
    public List<TweenPosition> _tweenPos = new List<TweenPosition>();
    /// <summary>
    /// Must share the order of _tweenPos, because the position of a button in this list is the
    /// index of the panel it opens.
    /// </summary>
    public List<GameObject> _popupBtn = new List<GameObject>();     // 메뉴 버튼, _tweenPos 순서
    public BoxCollider _entireCollider;

    //공지 팝업
    public GameObject _noticePopupGroup;
    public List<GameObject> _noticeType = new List<GameObject>();
    public List<GameObject> _noticeMode = new List<GameObject>();
    public UILabel _noticeText;
    public List<UIButtonMessage> _noticeBtn = new List<UIButtonMessage>();
    [HideInInspector]
    public bool _noticePopupState = false;
    [HideInInspector]
    public bool _popupState = false;

    //토스트
    public UILabel _toastLabel;
    public TweenAlpha _toastTween;
    public List<TweenScale> _valueChangeTween = new List<TweenScale>();

    public Transform _resultObjParent;
    public List<Transform> _resultObjPoint = new List<Transform>();
    public List<GameObject> _staffMarketSwitch = new List<GameObject>();
    public List<GameObject> _staffBottomTabBtn = new List<GameObject>();
    public List<GameObject> _staffNullIcon = new List<GameObject>();
    public GameObject _staffPosIcon;
    public List<GameObject> _taiwanObj = new List<GameObject>();
    public List<GameObject> _christMas = new List<GameObject>();
    public List<GameObject> _grilledState = new List<GameObject>();
    public GameObject _feverPopup;
    public Transform _bannerSpace;
    public List<GameObject> _socialShareTab = new List<GameObject>();
    public UILabel _ovenParameterLabel;

    //직원 대화
    public GameObject _mentAnswerGroup;
    public UIButtonMessage _mentEventBtn;

    //결과 팝업
    public UILabel _resultTitle;
    public UILabel _resultContents;
    public SpriteAnim _resultAnim;

    //단골 손님
    public int specialGuestExplainCount;
    public List<GameObject> _specialGuestExplainPage = new List<GameObject>();

    //미세먼지 측정소
    public UILabel _mdGradeText;
    public UILabel _mdMent;
    public UILabel _mdValue;
    public UILabel _mdLocal;
    public List<GameObject> _mdUse = new List<GameObject>();

    void Awake()
    {
        GameData.Instance._uiMN = this;
    }

    #region 리스트
    /// <summary>
    /// direction true turns the item at order on and the rest off; false the other way round. An
    /// order outside the list (100) reaches no item, so all go the other way.
    /// </summary>
    public void ListOrder(List<GameObject> list, int order, bool direction = true)
    {
        // With three items and order 1, direction true gives off, on, off, and direction false
        // gives on, off, on.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(i == order ? direction : !direction);
        }
    }

    public void ListOrderScale(List<GameObject> list, int order)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // The chosen item is shown 1.3 times larger in x and y; all the others go back to
            // normal size.
            list[i].transform.localScale = (i == order) ? new Vector3(1.3f, 1.3f, 1f) : new Vector3(1f, 1f, 1f);
        }
    }

    public void PopupChange(List<GameObject> list, int order)
    {
        ListOrder(list, order, true);
    }

    public void TweenAlpha(List<TweenAlpha> list, int order, bool direction)
    {
        // The tween plays from where it stands, without a reset, unlike Replay.
        list[order].enabled = true;
        if (direction)
            list[order].PlayForward();
        else
            list[order].PlayReverse();
    }
    #endregion

    #region 공지 팝업
    /// <summary>
    /// type 0 has one OK button, type 1 confirm and cancel (cancel closes). OK and confirm send
    /// method to target, whose method closes the notice when it is done; without a target they
    /// send method, or else CloseAllNoticePopup, to this UI. mode picks the icon.
    /// </summary>
    public void NoticePopupOpen(int type, string text, GameObject target = null, string method = "", int mode = 0)
    {
        _noticePopupGroup.SetActive(true);
        // type chooses both the visible layout and the button in _noticeBtn, so _noticeBtn must
        // share the order of _noticeType.
        ListOrder(_noticeType, type);
        ListOrder(_noticeMode, mode);
        _noticeText.text = text;
        UIButtonMessage btn = _noticeBtn[type];
        btn.target = (target != null) ? target : gameObject;
        // With no target and no method, this gives CloseAllNoticePopup on this UI. With no target
        // and method "X", it gives X on this UI.
        btn.functionName = (target == null && string.IsNullOrEmpty(method)) ? "CloseAllNoticePopup" : method;
        _noticePopupState = true;
        Debug.Log("Notice: " + text);
    }

    /// <summary>Closes the notice; a game paused for it (time scale 0) runs on, but in the tutorial.</summary>
    public void CloseAllNoticePopup()
    {
        _noticePopupGroup.SetActive(false);
        _noticePopupState = false;
        // Calling this with no notice open still lets a paused game run on, outside the tutorial.
        RunOn();
    }

    /// <summary>A game paused for a notice or panel runs on once it closes, but in the tutorial.</summary>
    void RunOn()
    {
        if (!GameData.Instance._isNowTutorial)
            Time.timeScale = 1f;
    }

    /// <summary>Plays a tween again from its start.</summary>
    static void Replay(UITweener tween)
    {
        // Resetting first makes the tween start over, whether it had finished or was halfway.
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    public void ToastPopup(string text)
    {
        _toastLabel.text = text;
        Replay(_toastTween);
        Debug.Log("Toast: " + text);
    }
    #endregion

    #region 팝업
    void OpenPopup(int order)
    {
        TweenPosition tp = _tweenPos[order];
        // The object is activated before the tween plays, so a hidden panel can slide in.
        tp.gameObject.SetActive(true);
        Replay(tp);
        _popupState = true;
    }

    void ClosePopup(int order)
    {
        TweenPosition tp = _tweenPos[order];
        // The tween is stopped before the panel is put back at its from position, so it cannot
        // move the panel again. The next OpenPopup replays it from there.
        tp.enabled = false;
        tp.transform.localPosition = tp.from;
        tp.gameObject.SetActive(false);
    }

    /// <summary>메뉴 버튼: opens the panel that the pressed button stands for in _popupBtn.</summary>
    public void OpenPopupBtn(GameObject btn)
    {
        int order = _popupBtn.IndexOf(btn);
        // A button that is not in _popupBtn gives -1, and no panel opens.
        if (order >= 0)
            OpenPopup(order);
    }

    /// <summary>Closes every panel; as with the notice, a paused game runs on, but in the tutorial.</summary>
    public void CloseAllPopup()
    {
        for (int i = 0; i < _tweenPos.Count; i++)
        {
            ClosePopup(i);
        }
        _popupState = false;
        RunOn();
        Debug.Log("Popups closed");
    }

    public void HomeScene()
    {
        // The notice closes first and then every panel. Both steps let time run on outside the
        // tutorial, and the back key then goes back to its normal state.
        CloseAllNoticePopup();
        CloseAllPopup();
        GameData.Instance._backKeyMN.Normal();
    }

    public void OpenRecipePopup()
    {
        CloseAllPopup();
        // Closing everything first leaves the recipe panel (1) as the only open panel.
        OpenPopup(1);
    }

    public void OpenStaffPopup()
    {
        GameData.Instance._staffMN.InitManagerInfo();
        OpenPopup(3);
    }

    /// <summary>오븐에서 직원 선택으로 갈때: the recipe popup gives way (the back key brings it back)</summary>
    public void OpenStaffPopup_Route0()
    {
        // The flag is set before the other panels close, and the staff panel (3) then opens with
        // its info refreshed.
        GameData.Instance._staffMN._canPositionStaff = true;
        CloseAllPopup();
        OpenPopup(3);
        GameData.Instance._staffMN.InitManagerInfo();
    }

    public void OpenStaffInfoPopup()
    {
        OpenPopup(3);
    }

    public void OpenInterViewResultPopup(int index, string contents)
    {
        // index keys _staffLoadDataDic. The staff entry gives both the name key and, through
        // design, the portrait texture.
        _resultTitle.text = Localization.Get(GameData.Instance._staffLoadDataDic[index].nameCode);
        _resultContents.text = contents;
        _resultAnim._texture = GameData.Instance._staffMN._characterTexture[GameData.Instance._staffLoadDataDic[index].design];
        // InitTexture runs after the texture is set, so the animation uses the new portrait.
        _resultAnim.InitTexture();
        OpenPopup(4);
    }

    public void CloseInterViewPopup()
    {
        ClosePopup(4);
        GameData.Instance._backKeyMN.Normal();
    }

    public void CloseManagerInfoPopup()
    {
        ClosePopup(10);
    }

    public void OpenInputNamePopup()
    {
        OpenPopup(5);
        GameData.Instance._backKeyMN.None();
    }

    public void CloseInputNamePopup()
    {
        ClosePopup(5);
        // ClosePopup does not clear _popupState, so this method clears it itself.
        _popupState = false;
    }

    public void ShowInputResultPopup(int type)
    {
        // The key is built from type, so type 2 reads "NAME_INPUT_RESULT_2".
        NoticePopupOpen(0, Localization.Get("NAME_INPUT_RESULT_" + type), null, "CloseAllNoticePopup", 1);
    }

    public void OpenRankList()
    {
        OpenPopup(6);
    }

    public void OpenEmptySpacePopup()
    {
        OpenPopup(0);
        GameData.Instance._backKeyMN.Normal();
    }

    public void OpenResearchCenterPopup()
    {
        OpenPopup(8);
        GameData.Instance._researchCenterMN.ResearchCenterUIApply();
    }

    public void OpenSpecialPackage()
    {
        OpenPopup(11);
        GameData.Instance._backKeyMN.SpecialPack();
    }

    public void OpenBankurupcyInfoPopup()
    {
        CloseAllPopup();
        GameData.Instance._staffMN.InitReopenStaffSlotInfo();
        GameData.Instance._staffMN.InitReOpenStaffSlot();
        OpenPopup(14);
        GameData.Instance._backKeyMN.Bankurupcy();
    }

    public void OpenStarScorePopup()
    {
        OpenPopup(15);
    }

    public void OpenFamouseLevelChangePopup()
    {
        OpenPopup(16);
    }

    public void OpenLanguageSet()
    {
        OpenPopup(17);
    }

    public void OpenBankurupcySelectPopup()
    {
        CloseAllPopup();
        OpenPopup(20);
    }

    public void OpenBankurupcyPopup()
    {
        CloseAllPopup();
        ShowTaxPaper();
        GameData.Instance._backKeyMN.Bankurupcy();
    }

    public void ShowTaxPaper()
    {
        TaxMN t = GameData.Instance._taxMN;
        // Tax paper: label 29 shows income, label 30 shows spending on fish plus ovens, and label
        // 31 shows income less spending. With 5000 income and 1200 + 800 spent, the labels read
        // 5000, 2000 and 3000.
        _labelList[29].text = t._totalIncome + "";
        _labelList[30].text = (t._purchaseFishCount + t._purchaseOven) + "";
        _labelList[31].text = (t._totalIncome - (t._purchaseFishCount + t._purchaseOven)) + "";
        OpenPopup(13);
    }

    public void OpenReopenStaffList()
    {
        OpenPopup(22);
        GameData.Instance._staffMN.ShowReopenStaffGetList(true);
        GameData.Instance._backKeyMN.Bankurupcy_Staff();
    }

    public void ShowSeasonAPopup()
    {
        OpenPopup(23);
        GameData.Instance._gm.SeasonPopupTimerSet(true);
        GameData.Instance._backKeyMN.SeasonA();
    }

    public void CloseSeasonAPopup()
    {
        ClosePopup(23);
        GameData.Instance._backKeyMN.Normal();
    }
    #endregion

    #region 단골 손님
    public void OpenSpecialGuestPopup(OrderObj target, int index, int type)
    {
        // The title key is built from index, so index 3 reads "SPECIAL_GUEST_3".
        _resultTitle.text = Localization.Get("SPECIAL_GUEST_" + index);
        _resultContents.text = string.Empty;
        for (int i = 0; i < target.orderTypeCount.Count; i++)
        {
            string fish = Localization.Get(GameData.Instance._fishLoadDataList[target.orderTypeCount[i]].nameCode);
            // Gives one line per order entry, with the fish name, its count, and the front and
            // back grilled states. A line break comes before every entry but the first.
            _resultContents.text += (i > 0 ? "\n" : "") + fish + " x" + target.orderCount[i] + ": "
                + target.GrilledStateToLabel(target._grilledState_Front[i]) + ", " + target.GrilledStateToLabel(target._grilledState_Back[i]);
        }
        _resultAnim._texture = GameData.Instance._staffMN._characterTexture[type];
        _resultAnim.InitTexture();
        // The timer is reset and the flag raised for _gm while the guest popup (18) is up;
        // SpecialGuestEnd clears both.
        GameData.Instance._gm._specialGuestPopupTimer = 0f;
        GameData.Instance._gm._specialGuestPopupChk = true;
        OpenPopup(18);
    }

    public void SpecialGuestEnd()
    {
        GameData.Instance._gm._specialGuestPopupChk = false;
        GameData.Instance._gm._specialGuestPopupTimer = 0f;
        ClosePopup(18);
    }

    public void SpecialGuestExplain()
    {
        // The counter is not reset here, so reopening the guide resumes at the page last reached.
        ListOrder(_specialGuestExplainPage, specialGuestExplainCount);
        OpenPopup(24);
        GameData.Instance._backKeyMN.SpecialExp();
    }

    /// <summary>설명 다음 장, 마지막 장이면 닫음</summary>
    public void SpecialGuestBtn()
    {
        // With three pages, presses take the counter from 0 to 1 and then to 2, showing those
        // pages. The press that reaches 3 marks the guide as seen, saves and closes.
        specialGuestExplainCount++;
        if (specialGuestExplainCount < _specialGuestExplainPage.Count)
        {
            ListOrder(_specialGuestExplainPage, specialGuestExplainCount);
        }
        else
        {
            GameData.Instance._playerData._specialGuestExplain = true;
            GameData.Instance.SaveData();
            ClosePopup(24);
            GameData.Instance._backKeyMN.Normal();
        }
    }

    /// <summary>성공하면 단골 신뢰도가 오름</summary>
    public void SpecialGuestResult(int index, bool result)
    {
        // An unknown index, or a failed result, changes no data; the result popup (25) still
        // opens.
        if (result && GameData.Instance._playerData._specialGuestData.ContainsKey(index))
        {
            GameData.SpecialGuest guest = GameData.Instance._playerData._specialGuestData[index];
            guest.trustLevel++;
            // The entry is written back after the increment, so the change holds whether
            // SpecialGuest is a struct or a class.
            GameData.Instance._playerData._specialGuestData[index] = guest;
            GameData.Instance.SaveData();
        }
        _resultTitle.text = Localization.Get("SPECIAL_GUEST_" + index);
        _resultContents.text = Localization.Get(result ? "SPECIAL_GUEST_SUCCESS" : "SPECIAL_GUEST_FAIL");
        OpenPopup(25);
    }
    #endregion

    #region 결과
    public void ShowSearchFishResult(int index)
    {
        GameData.FishLoadData fishLoadData = GameData.Instance._fishLoadDataList[index];
        GameData.FishSaveData fishSaveData = GameData.Instance._playerData._fishDataList[index];
        _resultTitle.text = Localization.Get(fishLoadData.nameCode);
        // Reads like "Lv.3 / 120": the fish's level and then its taste experience.
        _resultContents.text = "Lv." + fishSaveData.level + " / " + fishSaveData.tasteExp;
        OpenPopup(26);
    }

    /// <summary>직원(true)이나 매니저(false)의 말풍선 대화</summary>
    public void ShowStaffMent(int index, bool staff)
    {
        GameData.StaffMentData m = GameData.Instance._staffMentDataDic[index];
        // num1 and num2 are filled into the localized sentence.
        _resultContents.text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get(m.mentCode), m.num1.ToString(), m.num2.ToString());
        // 질문은 예/아니오, 이벤트는 확인 버튼이 GM의 이벤트를 부름 (1 미세먼지, 2 골드)
        bool question = m.type == 0;
        // A question (type 0) shows the answer buttons; any other type shows the single event
        // button.
        _mentAnswerGroup.SetActive(question);
        _mentEventBtn.gameObject.SetActive(!question);
        // eventType 0 sends CloseAllPopup to this UI. Types 1 and 2 send their event to the
        // GameManager object.
        _mentEventBtn.functionName = m.eventType == 1 ? "MicrodustDecreaseMentEvent" : m.eventType == 2 ? "GetGoldMentEvent" : "CloseAllPopup";
        _mentEventBtn.target = m.eventType == 0 ? gameObject : GameData.Instance._gm.gameObject;
        OpenPopup(27);
    }

    public void ChkNowGrilledState(bool grilled)
    {
        // grilled shows item 1 and hides item 0; not grilled does the reverse.
        ListOrder(_grilledState, grilled ? 1 : 0);
    }

    public void OvenParameterApply()
    {
        EmptyOvenMN e = GameData.Instance._emptyOvenMN;
        _ovenParameterLabel.text = e.ItemName() + " Lv." + e._ovenLevel;
    }
    #endregion

    #region 미세먼지 측정소
    public void PopUpMDLocal()
    {
        OpenPopup(28);
        GameData.Instance._backKeyMN.MicrodustRegion();
    }

    public void PopCloseMDLocal()
    {
        ClosePopup(28);
        GameData.Instance._backKeyMN.Normal();
    }

    public void UIApplyForMDInit()
    {
        ListOrder(_mdUse, 1);
        // A local code with no entry in _dustLocalText shows "-".
        _mdLocal.text = GameData.Instance._dustLocalText.ContainsKey(GameData.Instance._nowDustLocalCode) ? GameData.Instance._dustLocalText[GameData.Instance._nowDustLocalCode] : "-";
    }

    /// <summary>popup이면 등급이 바뀐것을 알림</summary>
    public void UIApplyForMD(bool popup, bool monitor = false)
    {
        GameData.DustGradeValue v = GameData.Instance._nowDustGradeValue;
        ListOrder(_mdUse, GameData.Instance._nowDustUse ? 1 : 0);
        _mdGradeText.text = v.gradeText;
        _mdMent.text = v.ment;
        // The number shows only for a monitor. Under the invariant culture, N0 turns 1234.6 into
        // "1,235".
        _mdValue.text = monitor ? GameData.Instance._nowDustValue.ToString("N0") : "-";
        // The grade now shown is kept as the current grade in GameData.
        GameData.Instance._nowDustGrade = v.grade;
        if (popup)
        {
            ToastPopup(v.gradeText + " " + v.ment);
        }
    }
    #endregion

    #region 값 변화
    public void UIApply()
    {
        GameData.PlayerData pd = GameData.Instance._playerData;
        // Gold goes through ChangeUnit, diamonds show as a plain number and micro dust shows with
        // one decimal.
        _labelList[4].text = GameData.Instance._unitChangeMN.ChangeUnit(pd.gold);
        _labelList[5].text = pd.diamond.ToString();
        _labelList[6].text = pd.microDust.ToString("N1");
    }

    public void ValueChangeTween(int order)
    {
        Replay(_valueChangeTween[order]);
    }

    /// <summary>
    /// Floats a value label up and out. copy leaves obj in place and floats a copy of it under
    /// parent; otherwise obj itself plays from where parent stands (from where it is without one).
    /// </summary>
    public void ShowValueChangeTweenPosAndAlpha(GameObject obj, bool copy, Transform parent = null)
    {
        GameObject show = obj;
        if (copy)
        {
            // The copy is placed under parent and given obj's local position, so it starts at the
            // same local spot under its new parent.
            show = Instantiate(obj, parent);
            show.transform.localPosition = obj.transform.localPosition;
        }
        else if (parent != null)
        {
            // Without a copy, obj moves to parent's world position.
            show.transform.position = parent.position;
        }
        show.SetActive(true);
        TweenPosition tp = show.GetComponent<TweenPosition>();
        TweenAlpha ta = show.GetComponent<TweenAlpha>();
        Replay(tp);
        Replay(ta);
        if (copy)
        {
            // The copy is destroyed once the longer of the two tweens ends. A position tween of
            // 0.2 + 1.0 s and an alpha tween of 0.5 + 0.5 s give 1.2 s. The original object is
            // never destroyed.
            Destroy(show, Mathf.Max(tp.delay + tp.duration, ta.delay + ta.duration));
        }
    }

    public void ReadyForLoadingUI()
    {
        // Before loading, fader 3 is fully shown and faders 1 and 2 are hidden; fader 0 is left
        // alone. Each fader is disabled first, so the fixed value stays until it plays again.
        _uiTweenAlpha[3].enabled = false;
        _uiTweenAlpha[3].value = 1f;
        for (int i = 1; i < 3; i++)
        {
            _uiTweenAlpha[i].enabled = false;
            _uiTweenAlpha[i].value = 0f;
        }
    }

    public void FeverPopupOnOff(bool on)
    {
        _feverPopup.SetActive(on);
    }

    /// <summary>하단 배너가 있으면 화면을 위로 올림</summary>
    public void BannerPopupUpDown(bool up)
    {
        // The banner lifts the screen by 100 local units; down puts it back at 0.
        _bannerSpace.localPosition = new Vector3(0f, up ? 100f : 0f, 0f);
    }

    public void SwitchSocialShare(int order)
    {
        ListOrder(_socialShareTab, order);
    }

    public void CopyText(string text)
    {
        // Puts the text on the system clipboard.
        GUIUtility.systemCopyBuffer = text;
    }
    #endregion
}
