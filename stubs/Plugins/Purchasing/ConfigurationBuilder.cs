// Stand-in for Unity IAP (a billing service): it declines every purchase unless a test approves one.
// This file: the purchasing module, the configuration builder and the store IDs of each product.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum AppStore
    {
        GooglePlay,
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }

    /// <summary>A store module the builder is given.</summary>
    public interface IPurchasingModule
    {
    }

    /// <summary>The stores Unity provides; on this Android device, Google Play.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance() => s_Instance;

        public AppStore appStore => AppStore.GooglePlay;
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    /// <summary>A product's ID in each store, keyed by store name: <c>new IDs() { { "id", GooglePlay.Name } }</c>.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_ByStore = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                m_ByStore[store] = id;
            }
        }

        internal bool TryGetId(string store, out string id) => m_ByStore.TryGetValue(store, out id);

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => m_ByStore.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ConfigurationBuilder
    {
        internal sealed class ProductEntry
        {
            internal string Id;
            internal IDs StoreIds;

            /// <summary>The ID given for the store, else the product's own ID.</summary>
            internal string StoreSpecificId(AppStore store)
            {
                string name = store == AppStore.GooglePlay ? GooglePlay.Name : store.ToString();
                return StoreIds != null && StoreIds.TryGetId(name, out string id) ? id : Id;
            }
        }

        private static readonly AppleConfiguration s_AppleConfiguration = new AppleConfiguration();

        internal readonly List<ProductEntry> Entries = new List<ProductEntry>();
        internal readonly StandardPurchasingModule Module;

        private ConfigurationBuilder(StandardPurchasingModule module) => Module = module;

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            if (first == null)
            {
                throw new ArgumentNullException(nameof(first));
            }
            return new ConfigurationBuilder(first as StandardPurchasingModule ?? StandardPurchasingModule.Instance());
        }

        /// <summary>Adds a product, or replaces the one of that ID.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException("A product needs an ID.", nameof(id));
            }
            Entries.RemoveAll(e => e.Id == id);
            Entries.Add(new ProductEntry { Id = id, StoreIds = storeIDs });
            return this;
        }

        /// <summary>A store's configuration; here only the Apple one (with no app receipt).</summary>
        public T Configure<T>() => s_AppleConfiguration is T configuration ? configuration : default;
    }
}
