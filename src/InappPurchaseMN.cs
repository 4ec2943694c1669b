/*
 * Sells consumable store products through Unity IAP and grants them only after the server has
 * checked the receipt. InitInappPurchase registers every id in _productId, and OnInitialized keeps
 * the controller that BuyProduct needs. Each Buy method records the kind of item and its number in
 * _buyType and _buyItem, shows the loading screen and starts the store purchase. ProcessPurchase
 * then sends the receipt to one of three server routes. CallBackBuyDone grants from those two
 * fields, so only one purchase can be pending at a time.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 인앱 결제: buys through the store, has the server check the receipt, and grants what was bought
/// only when the server answers that the receipt was paid (CallBackBuyDone).
/// </summary>
public class InappPurchaseMN : MonoBehaviour, IStoreListener
{
    public enum BuyType
    {
        dia,
        diaOnePlus,
        specialPack,
        slot
    }

    public bool _oneStore;
    public bool _globalBuildChk;
    public bool _day7Chk;
    [HideInInspector]
    public bool _disOnePlusOne;
    [HideInInspector]
    public string productName = string.Empty;

    /// <summary>
    /// The product argument of every Buy method is an index into this list.
    /// </summary>
    public List<string> _productId = new List<string>();    // 상품 순서: 다이아 0~5, 슬롯 6~9, 패키지 10~13
    public List<int> _diaAmount = new List<int>();          // 다이아 상품별 개수
    public List<int> _packageGold = new List<int>();        // 패키지별 골드 (패키지 번호 - 6)
    public List<int> _packageDia = new List<int>();         // 패키지별 다이아

    IStoreController _storeController;
    BuyType _buyType;
    int _buyItem;

    void Awake()
    {
        GameData.Instance._inappPurchaseMN = this;
    }

    public void InitInappPurchase()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int i = 0; i < _productId.Count; i++)
        {
            builder.AddProduct(_productId[i], ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        _storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("결제 초기화 실패 " + error);
    }

    public void BuyDia(int product, int dia, bool newChk)
    {
        BuyProduct(product, BuyType.dia, dia);
    }

    public void BuyDiaOnePlus(int product, int dia)
    {
        BuyProduct(product, BuyType.diaOnePlus, dia);
    }

    public void BuySpecialPack(int product, int package)
    {
        BuyProduct(product, BuyType.specialPack, package);
    }

    public void BuySlot(int product, int slot)
    {
        BuyProduct(product, BuyType.slot, slot);
    }

    void BuyProduct(int product, BuyType type, int item)
    {
        // Before OnInitialized has stored the controller, and for an unknown or unavailable
        // product, only the fail notice shows and nothing is bought.
        Product p = _storeController == null ? null : _storeController.products.WithID(_productId[product]);
        if (p == null || !p.availableToPurchase)
        {
            GameData.Instance._uiMN.NoticePopupOpen(0, Localization.Get("PURCHASE_FAIL"), null, "CloseAllNoticePopup", 1);
            return;
        }
        // CallBackBuyDone grants from these two fields after the server answers. A second purchase
        // started before then overwrites them.
        _buyType = type;
        _buyItem = item;
        productName = p.definition.id;
        // The loading screen stays on until the purchase ends; OnPurchaseFailed turns it off on
        // failure.
        GameData.Instance._loadingDelay.LoadingOnOff(true);
        _storeController.InitiatePurchase(p);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string receipt = args.purchasedProduct.receipt;
        // _oneStore is checked before _globalBuildChk. With neither flag set, the receipt is
        // parsed as JSON into a PurchaseReceipt.
        if (_oneStore)
        {
            GameData.Instance._serverMN.PurchaseChkStart(receipt);
        }
        else if (_globalBuildChk)
        {
            StartCoroutine(GameData.Instance._serverMN.PostReceipt_Global(args.purchasedProduct.transactionID, receipt));
        }
        else
        {
            StartCoroutine(GameData.Instance._serverMN.PostRecipt(JsonMapper.ToObject<PurchaseReceipt>(receipt)));
        }
        // Complete tells Unity IAP that the transaction is finished now, before the server has
        // answered, so the store does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("결제 실패 " + product.definition.id + " " + failureReason);
        GameData.Instance._loadingDelay.LoadingOnOff(false);
        GameData.Instance._uiMN.NoticePopupOpen(0, Localization.Get("PURCHASE_FAIL"), null, "CloseAllNoticePopup", 1);
    }

    /// <summary>서버가 결제를 확인한 뒤에 상품을 줌</summary>
    public void CallBackBuyDone()
    {
        GameData.PlayerData pd = GameData.Instance._playerData;
        switch (_buyType)
        {
            case BuyType.dia:
                GameData.Instance._gm.DiaGet(_diaAmount[_buyItem]);
                break;
            case BuyType.diaOnePlus:
                // The one-plus-one offer doubles the item's amount, so 100 becomes 200. It then
                // turns the offer off for that item before the bank view is rebuilt.
                GameData.Instance._gm.DiaGet(_diaAmount[_buyItem] * 2);
                pd._onePlusOneDia[_buyItem] = false;
                GameData.Instance._bankMN.InitBankMN();
                break;
            case BuyType.specialPack:
                // The package number is shifted down by 6, so package 7 reads index 1 of
                // _specialPackage_New, _packageGold and _packageDia.
                int package = _buyItem - 6;
                pd._specialPackage_New[package] = false;
                GameData.Instance._gm.GoldGet(_packageGold[package]);
                GameData.Instance._gm.DiaGet(_packageDia[package]);
                GameData.Instance._bankMN.SpecialPackageBlock();
                break;
            case BuyType.slot:
                // The slot comes from _reOpenStaffGetSlotObj.index, not from _buyItem.
                pd._canGetClientSlot[GameData.Instance._reOpenStaffGetSlotObj.index] = true;
                GameData.Instance._staffMN.InitReOpenStaffSlot();
                break;
        }
        // The data is saved after every grant and before the done notice shows.
        GameData.Instance.SaveData();
        GameData.Instance._uiMN.NoticePopupOpen(0, Localization.Get("PURCHASE_DONE"), null, "CloseAllNoticePopup", 0);
    }

    public void SpecialPackageDone()
    {
        GameData.Instance._uiMN.CloseAllPopup();
        GameData.Instance._gm.ResetSpecial();
        GameData.Instance._backKeyMN.Normal();
        // Unlike UIMN's closing methods, this sets the time scale back to 1 even during the
        // tutorial.
        Time.timeScale = 1f;
    }

    public void WhiteDayPackageDone()
    {
        GameData.Instance._gm.SeasonPopupTimerSet(false);
    }

    /// <summary>뒤로가기 상태 6번(normal)</summary>
    public void Set6()
    {
        GameData.Instance._backKeyMN.Normal();
    }
}
