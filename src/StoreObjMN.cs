/*
 * Represents one selectable skin entry in the store list. Clicking it makes it the shared
 * selection in GameData.Instance._storeObjMN and asks StoreMN to show its details. PurchaseStore
 * checks the player's gold or diamonds and asks for confirmation; PurchaseStoreDone then applies
 * the skin, charges the cost once and saves. type is the key into both the loaded and the saved
 * skin dictionaries.
 */
using UnityEngine;

public class StoreObjMN : MonoBehaviour {

    //0.봉일천 1.우동 2.초시계 3.브레드 4.단쿡 5.디저트오아시스
    public int type;

    public int currentBranch;
    public bool purchasedChk;

    public GameObject _select;
    public UILabel _titleLabel;
    public UILabel _canUsingSlotCountLabel;
    public UILabel _purchaseCostLabel;

    /// <summary>
    /// When true, PurchaseStoreDone skips the charge.
    /// </summary>
    public bool notCost;
    /// <summary>
    /// When false, the next PurchaseStoreDone leaves popups open and resets this to true, so it
    /// affects only one call.
    /// </summary>
    public bool closeForce = true;
    void Start () {
    }

    public void PurchaseStore()
    {
        // Only checks the balance and opens the confirmation; the currency is taken in
        // PurchaseStoreDone. Gold is used when goldCost is positive, then diamonds, and an owned
        // or costless skin is applied at once.
        GameData.StoreLoadData _storeData = GameData.Instance._storeLoadDataDic[type];

        if (!purchasedChk)
        {
            //골드
            if (_storeData.goldCost > 0)
            {
                if (GameData.Instance._playerData.gold >= _storeData.goldCost)
                {
                    string _str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_CHANGE_CHK"), Localization.Get(_storeData.nameCode));

                    GameData.Instance._uiMN.NoticePopupOpen(1, _str, gameObject, "PurchaseStoreDone", 0);
                }
                else
                {
                    string _str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("GOLD_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(0, _str, null, "", 1);
                }
            }
            //다이아몬트
            else if (_storeData.diaCost > 0)
            {
                if (GameData.Instance._playerData.diamond >= _storeData.diaCost)
                {
                    string _str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_CHANGE_CHK"), Localization.Get(_storeData.nameCode));

                    GameData.Instance._uiMN.NoticePopupOpen(1, _str, gameObject, "PurchaseStoreDone", 0);
                }
                else
                {
                    string _str = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("DIA_LACK"));
                    GameData.Instance._uiMN.NoticePopupOpen(0, _str, null, "", 1);
                }
            }
            else
            {
                PurchaseStoreDone();
            }
        }
        else
        {
            PurchaseStoreDone();
        }
    }
    public void PurchaseStoreDone()
    {
        //스토어 컬러 변경 및 오븐 상판 변경
        if (type != GameData.Instance._playerData.currentStoreTheme)
        {
            GameData.Instance._storeMN.ChangeStoreSkin(type);
        }

        if (closeForce)
        {
            //상점 팝업 닫기
            GameData.Instance._uiMN.CloseAllPopup();
            GameData.Instance._uiMN.CloseAllNoticePopup();
        }
        else
        {
            closeForce = true;
        }

        //인덱스 번호 변경
        GameData.Instance._playerData.currentStoreTheme = type;

        // purchased is read before SaveStoreData sets it, so a skin is charged only the first
        // time; later calls find it true.
        GameData.StoreData _storeData = GameData.Instance._playerData._storeDataList[type];
        GameData.StoreLoadData _storeLoadData = GameData.Instance._storeLoadDataDic[type];

        if (!notCost)
        {
            //아직 구매 안한 놈일시 구매 처리
            if (!_storeData.purchased)
            {
                //돈 깍기
                if (_storeLoadData.goldCost > 0)
                {
                    // Same gold-before-diamond order as PurchaseStore, so the charged currency is
                    // the one whose balance was checked.
                    GameData.Instance._gm.GoldGet(-1 * _storeLoadData.goldCost, true);
                }
                else if (_storeLoadData.diaCost > 0)
                {
                    GameData.Instance._gm.DiaGet(-1 * _storeLoadData.diaCost);
                }
            }
        }
        else
        {
            notCost = true;
        }

        //밤낮 체크
        GameData.Instance._gm.MorningNightChange();

        //데이터 저장
        SaveStoreData();
    }

    //게임 시작 시 현재 인덱스의 가게의 스킨으로 둔다
    public void AutoStoreSkinPurchaseDone()
    {
        //스토어 컬러 변경 및 오븐 상판 변경
        if (type != GameData.Instance._playerData.currentStoreTheme)
        {
            GameData.Instance._storeMN.ChangeStoreSkin(type);
        }

        //인덱스 번호 변경
        GameData.Instance._playerData.currentStoreTheme = type;

        // Records this skin as purchased even though nothing was charged.
        SaveStoreData();
    }

    public void SaveStoreData()
    {
        purchasedChk = true;
        GameData.Instance._storeData = GameData.Instance._playerData._storeDataList[type];
        GameData.Instance._storeData.purchased = true;

        // StoreData is a struct, so the changed copy is written back into the dictionary.
        GameData.Instance._playerData._storeDataList[type] = GameData.Instance._storeData;

        //새로운 스토어 정보 저장
        GameData.Instance.SaveData();
    }

    public void InitStoreData()
    {
        // Only the type 0 entry claims the initial selection; others do nothing.
        if(type == 0)
        {
            if(GameData.Instance._storeObjMN != null)
            {
                GameData.Instance._storeObjMN._select.SetActive(false);
            }

            GameData.Instance._storeObjMN = this;
            ClickStoreObj();
            _select.SetActive(true);
        }
    }

    public void ClickStoreObj()
    {
        // The previous marker is hidden before the shared reference is replaced, and the reference
        // is set before ShowStoreInfo, which reads the purchase state from it.
        if (GameData.Instance._storeObjMN != null)
        {
            GameData.Instance._storeObjMN._select.SetActive(false);
        }

        GameData.Instance._storeObjMN = this;

        _select.SetActive(true);

        GameData.Instance._storeMN.ShowStoreInfo(type);
    }
}
