/// <summary>스토어 영수증: the store's receipt JSON (Store, TransactionID, Payload).</summary>
public class PurchaseReceipt
{
    public string Store;
    public string TransactionID;
    public string Payload;
}
