// Stand-in for UnityEngine.Purchasing (the store's billing): it answers unpaid, so every purchase
// fails as declined. Only a test's own call to StandInBilling.PayForTests makes purchases go
// through; a paid purchase gets a receipt that the server stand-in can check.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it depends on the store having returned metadata
        /// for the product.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> m_Products = new List<Product>();
        public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.Add(new ProductDefinition { id = id });
            return this;
        }
    }

    /// <summary>
    /// A paid purchase's receipt: the store's JSON (Store, TransactionID, Payload) whose Payload, a
    /// JSON text itself, says the purchase was paid; the server stand-in accepts each one once.
    /// </summary>
    static class PaidReceipt
    {
        public static string Make(string productId, string transactionId)
        {
            string payload = JsonSerializer.Serialize(new Dictionary<string, object> { { "productId", productId }, { "TransactionID", transactionId }, { "Paid", true } });
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", transactionId }, { "Payload", payload } });
        }
    }

    /// <summary>The test switch of the billing stand-in: unpaid unless a test sets it.</summary>
    public static class StandInBilling
    {
        public static bool PayForTests;
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialization finishes synchronously inside this call, with null extensions, and
            // OnInitializeFailed is never called. Unity IAP reports back later, once the store has
            // answered, and passes a real extension provider.
            var controller = new StoreController(listener);
            foreach (var d in builder.m_Products) controller.products.m_Products.Add(new Product { definition = d });
            listener.OnInitialized(controller, null);
        }

        sealed class StoreController : IStoreController, IExtensionProvider
        {
            readonly IStoreListener m_Listener;
            readonly ProductCollection m_Products = new ProductCollection();
            public StoreController(IStoreListener listener) { m_Listener = listener; }
            public ProductCollection products { get { return m_Products; } }

            public void InitiatePurchase(Product product)
            {
                if (!StandInBilling.PayForTests)
                {
                    Debug.Log("Billing: " + product.definition.id + " declined (unpaid)");
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = "GPA." + Guid.NewGuid().ToString("N");
                product.receipt = PaidReceipt.Make(product.definition.id, product.transactionID);
                Debug.Log("Billing: " + product.definition.id + " paid, " + product.transactionID);
                // The returned result is ignored, so a Pending answer is neither kept nor
                // delivered again. Unity IAP redelivers pending purchases until they are
                // confirmed.
                m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}
