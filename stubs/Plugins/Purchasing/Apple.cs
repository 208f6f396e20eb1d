// Stand-in for Unity IAP (a billing service): it declines every purchase unless a test approves one.
// This file: the Apple App Store's extension and configuration. This is an Android device, so there is
// nothing to restore and no receipt.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        /// <summary>Answers on the next frame with false: no purchases are restored here.</summary>
        void RestoreTransactions(Action<bool> callback);

        /// <summary>No purchase is ever deferred here, so the callback is never called.</summary>
        void RegisterPurchaseDeferredListener(Action<Product> callback);

        /// <summary>Always "": there is no App Store receipt here.</summary>
        string GetTransactionReceiptForProduct(Product product);
    }

    public interface IAppleConfiguration
    {
        /// <summary>Always "": there is no App Store receipt here.</summary>
        string appReceipt { get; }
    }

    internal sealed class AppleExtensions : IAppleExtensions
    {
        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null)
            {
                StandInStore.Answers.Post(() => callback(false));
            }
        }

        public void RegisterPurchaseDeferredListener(Action<Product> callback)
        {
        }

        public string GetTransactionReceiptForProduct(Product product) => "";
    }

    internal sealed class AppleConfiguration : IAppleConfiguration
    {
        public string appReceipt => "";
    }
}
