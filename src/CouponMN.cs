/*
 * Handles coupon code entry and reward delivery. ChkCoupon shows the loading overlay. It then
 * either rejects the input with error 921 or starts the server coupon check coroutine.
 * ConfirmCouponUse builds a message for the coupon type, stores the reward in couponValue and
 * opens a confirm popup whose callback name is "GetCouponReward_" plus that type, so one of
 * GetCouponReward_0 to _4 later reads couponValue. Each reward method clears the input and calls
 * Done on GameData's reward object when one is set. ErrorRespon shows a localized message for an
 * error code and hides the loading overlay.
 */
using UnityEngine;

public class CouponMN : MonoBehaviour {
    public UIInput _codeInput;
    /// <summary>
    /// Carries the reward value from ConfirmCouponUse to the later reward callback; each confirm
    /// overwrites it.
    /// </summary>
    public int couponValue;

    void Awake() {
        GameData.Instance._couponMN = this;
    }

    /// <summary>
    /// The loading overlay turned on here is turned off by ErrorRespon on either rejection path.
    /// </summary>
    public void ChkCoupon() {        
        GameData.Instance._loadingDelay.LoadingOnOff(true);
        // Only input of five or more characters goes on: "abcd" is rejected with 921.
        if (_codeInput.value.Length > 4) { //입력되어있지 않음 value.Length
            // Input still equal to the localized placeholder text counts as nothing entered.
            if (_codeInput.value == Localization.Get("COUPON_INPUT"))
                ErrorRespon(921);
            else
                StartCoroutine(GameData.Instance._serverMN.CouponChk(_codeInput.value));
        }
        else {
            ErrorRespon(921);
        }
    }

    //타입에 의해서 전체 보상시스템 구성
    public void ConfirmCouponUse(int couponType, int rewardValue, bool rewardChk = true) {
        string noticeText = string.Empty;
        switch (couponType) {
            case 0:
                noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_SUCCES_0"), Localization.Get("UI_TITLE_97"), rewardValue.ToString()); //골드
                break;
            case 1:
                noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_SUCCES_0"), Localization.Get("UI_TITLE_96"), rewardValue.ToString());
                 break;
            case 2:
                // Types 2 and 4 use rewardValue as a staff or store key. A missing key throws
                // before the popup opens.
                GameData.StaffLoadData staffLoadData = GameData.Instance._staffLoadDataDic[rewardValue];
                noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_SUCCES_1"), Localization.Get(staffLoadData.nameCode));
                break;
            case 3:
                staffLoadData = GameData.Instance._staffLoadDataDic[rewardValue];
                // For type 3, rewardValue is a staff grade from 1 to 6, shown as a letter by
                // StaffClass.
                noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_SUCCES_2"), StaffClass(rewardValue));
                break;
            case 4:
                GameData.StoreLoadData storeLoadData = GameData.Instance._storeLoadDataDic[rewardValue];
                noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_SUCCES_3"), Localization.Get(storeLoadData.nameCode));
                break;
        }
        couponValue = rewardValue; //보상된 값을 나중에 계산하기위해서 전역으로 말씀.
        GameData.Instance._uiMN.NoticePopupOpen(1, noticeText, gameObject, "GetCouponReward_" + couponType);//쿠폰 타입에 따른 보상
    }
    //보상 내용 설명        
    public string RewardExplain(int rewardType, int rewardValue) {
        string resultString = string.Empty;
        switch (rewardType) {
            case 0:
                resultString = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("REWARD_EXPLAIN_0"), Localization.Get("UI_TITLE_97"), rewardValue.ToString());
                break;
            case 1:
                resultString = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("REWARD_EXPLAIN_0"), Localization.Get("UI_TITLE_96"), rewardValue.ToString());
                break;
            case 2:
                GameData.StaffLoadData staffLoadData = GameData.Instance._staffLoadDataDic[rewardValue];
                resultString = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("REWARD_EXPLAIN_1"), Localization.Get(staffLoadData.nameCode));
                break;
            case 3:
                staffLoadData = GameData.Instance._staffLoadDataDic[rewardValue];
                resultString = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("REWARD_EXPLAIN_2"), StaffClass(rewardValue));
                break;
            case 4:
                GameData.StoreLoadData storeLoadData = GameData.Instance._storeLoadDataDic[rewardValue];
                resultString = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("REWARD_EXPLAIN_3"), Localization.Get(storeLoadData.nameCode));
                break;
        }
        return resultString;

    }

    //코인
    public void GetCouponReward_0() {
        string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_REWARD_0"), couponValue.ToString());
        GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "CloseAllNoticePopup");
        GameData.Instance._gm.GoldGet(couponValue);
        _codeInput.value = string.Empty;
        if (GameData.Instance._rewardObj != null) {
            GameData.Instance._rewardObj.Done();
        }
    }
    //다이아
    public void GetCouponReward_1() {
        string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("COUPONE_REWARD_1"), couponValue.ToString());
        GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "CloseAllNoticePopup");
        GameData.Instance._gm.DiaGet(couponValue);
        _codeInput.value = string.Empty;
        Debug.Log(GameData.Instance._rewardObj);
        if (GameData.Instance._rewardObj != null) {
            
            GameData.Instance._rewardObj.Done();
        }
    }
    //일반회원
    public void GetCouponReward_2() {
        GameData.Instance._uiMN.CloseAllNoticePopup();
        GameData.Instance._staffMN.GetStaff(couponValue);
        // Setting Time.timeScale to 0 stops scaled game time after the staff is granted, until
        // other code sets it again.
        Time.timeScale = 0;
        _codeInput.value = string.Empty;
        if (GameData.Instance._rewardObj != null) {
            GameData.Instance._rewardObj.Done();
        }
    }
    //가챠회원
    public void GetCouponReward_3() {
        GameData.Instance._uiMN.CloseAllNoticePopup();
        GameData.Instance._gotchaMN.GetStaff_Index(couponValue);
        _codeInput.value = string.Empty;
        if (GameData.Instance._rewardObj != null) {
            GameData.Instance._rewardObj.Done();
        }
    }

    public void GetCouponReward_4() {
        // couponValue is used both as an index into the store list and as a key into
        // _storeLoadDataDic; the chosen StoreObjMN is stored on GameData for the calls below.
        GameData.Instance._storeObjMN = GameData.Instance._storeMN._storeList[couponValue].GetComponent<StoreObjMN>(); //코드보정
        _codeInput.value = string.Empty;
        if (GameData.Instance._rewardObj != null) {
            GameData.Instance._rewardObj.Done();
        }
        // Both flags are set on the shared store object before PurchaseStoreDone runs, so that
        // call happens with notCost true.
        GameData.Instance._storeObjMN.closeForce = false;
        GameData.Instance._storeObjMN.notCost = true;
        GameData.Instance._storeObjMN.PurchaseStoreDone(); //구입
        GameData.StoreLoadData storeLoadData = GameData.Instance._storeLoadDataDic[couponValue];
        string noticeText = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_TITLE_257"), Localization.Get(storeLoadData.nameCode));
        GameData.Instance._uiMN.NoticePopupOpen(0, noticeText, null, "CloseAllNoticePopup");
    }

    /// <summary>
    /// Maps grades 1 to 6 to E, D, C, B, A and S; any other grade returns an empty string.
    /// </summary>
    public string StaffClass(int grade) {
        Debug.Log("직원 등급" + grade);
        string resultString = string.Empty;
        switch (grade) {
            case 1:
                resultString = "E";
                break;
            case 2:
                resultString = "D";
                break;
            case 3:
                resultString = "C";
                break;
            case 4:
                resultString = "B";
                break;
            case 5:
                resultString = "A";
                break;
            case 6:
                resultString = "S";
                break;
        }
        return resultString;
    }

    /// <summary>
    /// Codes 921 to 924 select COUPONE_RETURN_0 to _3, and any other code opens the popup with
    /// empty text; the input is always cleared and the loading overlay hidden.
    /// </summary>
    public void ErrorRespon(int type) {
        string resultString = string.Empty;
        switch (type) {
            case 921:
                resultString = Localization.Get("COUPONE_RETURN_0");
                break;
            case 922:
                resultString = Localization.Get("COUPONE_RETURN_1");
                break;
            case 923:
                resultString = Localization.Get("COUPONE_RETURN_2");
                break;
            case 924:
                resultString = Localization.Get("COUPONE_RETURN_3");
                break;
        }
        GameData.Instance._uiMN.NoticePopupOpen(0, resultString, null, string.Empty, 1);
        _codeInput.value = string.Empty;
        GameData.Instance._loadingDelay.LoadingOnOff(false);
    }

}
