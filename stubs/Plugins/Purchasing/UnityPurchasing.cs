// Stand-in for Unity IAP (a billing service): it declines every purchase unless a test approves one.
// This file: UnityPurchasing.Initialize, the listener and controller interfaces, and the store played here.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    /// <summary>What the game implements to hear from the store.</summary>
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>The store once initialized: its products and the way to buy one.</summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    /// <summary>The store-specific parts; here only the Apple one.</summary>
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers on the next engine frame: OnInitialized with the builder's products, all for sale.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null)
            {
                throw new ArgumentNullException(nameof(listener));
            }
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }
            var products = new List<Product>();
            foreach (ConfigurationBuilder.ProductEntry entry in builder.Entries)
            {
                products.Add(new Product(new ProductDefinition(entry.Id, entry.StoreSpecificId(builder.Module.appStore))));
            }
            StandInStore.Answers.Post(() =>
            {
                var extensions = new AppleExtensions();
                var controller = new StoreController(listener, new ProductCollection(products));
                listener.OnInitialized(controller, new ExtensionProvider(extensions));
            });
        }
    }

    // Stand-in's own: the store's side of things, which the game never sees.
    public static class StandInStore
    {
        internal static readonly Advertisements.NextFrame Answers = new Advertisements.NextFrame();
        private static bool s_ApproveNext;

        // Stand-in's own: only a test calls this; the store otherwise declines every purchase.
        /// <summary>The next purchase the store takes is paid: it reaches ProcessPurchase with a receipt.
        /// The approval is used up by that purchase.</summary>
        public static void ApproveNextPurchase() => s_ApproveNext = true;

        // Stand-in's own: only a test calls this, to start fresh.
        /// <summary>Drops a pending approval; answers still on their way
        /// (initialization, purchases, restores) are dropped too.</summary>
        public static void Reset()
        {
            s_ApproveNext = false;
            Answers.Drop();
        }

        internal static bool TakeApproval()
        {
            bool approved = s_ApproveNext;
            s_ApproveNext = false;
            return approved;
        }

        /// <summary>A Google Play receipt as Unity IAP hands it over: Store, TransactionID and Payload, all strings.</summary>
        internal static string MakeReceipt(Product product, string transactionId)
        {
            string purchase = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "orderId", "GPA.STAND-IN-" + transactionId },
                { "packageName", "com.standin.game" },
                { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "purchaseState", 0 },
                { "purchaseToken", transactionId },
            });
            string payload = JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                { "json", purchase },
                { "signature", "" },
            });
            return JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                { "Store", GooglePlay.Name },
                { "TransactionID", transactionId },
                { "Payload", payload },
            });
        }
    }

    internal sealed class StoreController : IStoreController
    {
        private readonly IStoreListener m_Listener;
        private bool m_PurchaseInFlight;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        /// <summary>Answers on the next frame: declined (PaymentDeclined) unless a test approved this purchase,
        /// then ProcessPurchase. A second purchase before the first is answered fails with ExistingPurchasePending.</summary>
        public void InitiatePurchase(Product product)
        {
            if (m_PurchaseInFlight)
            {
                StandInStore.Answers.Post(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            m_PurchaseInFlight = true;
            bool approved = StandInStore.TakeApproval();
            StandInStore.Answers.Post(() =>
            {
                m_PurchaseInFlight = false;
                if (approved)
                {
                    product.receipt = StandInStore.MakeReceipt(product, Guid.NewGuid().ToString());
                    m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }
    }

    internal sealed class ExtensionProvider : IExtensionProvider
    {
        private readonly AppleExtensions m_Apple;

        internal ExtensionProvider(AppleExtensions apple) => m_Apple = apple;

        public T GetExtension<T>() => m_Apple is T extension ? extension : default;
    }
}
