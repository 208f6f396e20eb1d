using Report;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.Purchasing.Security;
using LitJson;



/// <summary>
/// This is a store listener that persists across scenes. Its button is disabled at start when ads
/// are already off.
/// </summary>
[RequireComponent(typeof(Button))]
public class Purchaser : MonoBehaviour, IStoreListener
{
    
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original"; 
    private static readonly string AdsOffId = "ads";

    private static readonly string PaidHero = "paid_hero";
    private static readonly string BuyMagicBuffId = "mbuff";

    /// <summary>
    /// App Store products have their own general IDs, and HandleProductPurchaseResult maps them to
    /// the same save flags as the Google Play ones.
    /// </summary>
    private static readonly string AdsOffId_AppStore = "2001";
    private static readonly string BuyMagicBuffId_AppStore = "1001";


    const string SandboxReceiptURL = "https://sandbox.itunes.apple.com/verifyReceipt";
    const string ProductReceiptURL = "https://buy.itunes.apple.com/verifyReceipt";

    private const string publicKey = "";                              //google play public key


    // Unity IAP objects 
    private static IStoreController m_StoreController;          // Reference to the Purchasing system.
    /// <summary>
    /// The controller and extensions are static, so they outlive this object. A later Purchaser
    /// instance then skips initialization.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.
    public static string kProductIDConsumable = "consumable";   // General handle for the consumable product.
    public static string kProductIDNonConsumable = "nonconsumable";// General handle for the non-consumable product.
    public static string kProductIDSubscription = "subscription";   // General handle for the subscription product.


    [SerializeField] PlayerSave _playerSave;
    [SerializeField] GameObject _purchaseLoading;

    private bool m_IsGooglePlayStoreSelected;

    private static IAppleExtensions m_AppleExtensions;
    /// <summary>
    /// The callbacks receive 0 on success and 1 on failure.
    /// </summary>
    public delegate void OnPurchaseRemoveAds(int code);
    public delegate void OnPurchaseMagicBuff(int code);

    public OnPurchaseRemoveAds onPurchaseRemoveAds;
    public OnPurchaseMagicBuff onPurchaseMagicBuff;

    void Awake()
    {
        // The object is kept across scene loads so store callbacks that arrive after a scene
        // change still reach a live listener.
        DontDestroyOnLoad(gameObject);
        var module = StandardPurchasingModule.Instance();

        // This is true only for Android builds targeting Google Play.
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.appStore == AppStore.GooglePlay;
    }

    void Start()
    {
        var button = GetComponent<Button>();
        // The button state is set only here; a purchase made later in this scene does not change
        // it.
        if (_playerSave.IsAdsOff)
            button.interactable = false;

        Debug.Log("Start in Purchasing_______________");
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void BuyRemoveAds()
    {
        BuyProductID(AdsOffId);

        // Both reports are sent as soon as the request is made, whatever BuyProductID does and
        // before any store result.
        Report.ReportManager.TGA.ReportRemoveAddUser(_playerSave.BestStage, _playerSave.BestScore, _playerSave.Gold, (int)_playerSave.SelectedHero, "setting");
        Report.ReportManager.TGA.ReportRemoveAddClick();
    }

    public void BuyMagicBuff()
    {
        BuyProductID(BuyMagicBuffId);
    }

    public void BuyPaidHero()
    {
        BuyProductID(PaidHero);
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        Debug.Log("___________InitializePurchasing");
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[] { });

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(AdsOffId, ProductType.NonConsumable, new IDs() { { AdsOffId, GooglePlay.Name } });
        // The magic buff is consumable on Google Play but a subscription on the App Store. Both
        // set IsMagicBuffBought.
        builder.AddProduct(BuyMagicBuffId, ProductType.Consumable, new IDs() { { BuyMagicBuffId, GooglePlay.Name } });
        builder.AddProduct(PaidHero, ProductType.NonConsumable, new IDs() { { PaidHero, GooglePlay.Name } });

        builder.AddProduct(AdsOffId_AppStore, ProductType.NonConsumable, new IDs() { { AdsOffId_AppStore, AppleAppStore.Name } });
        builder.AddProduct(BuyMagicBuffId_AppStore, ProductType.Subscription, new IDs() { { BuyMagicBuffId_AppStore, AppleAppStore.Name } });

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are assigned together in OnInitialized, so a partly set state does not count
    /// as initialized.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);
    }


    /// <summary>
    /// When the store is not initialized, or the product is missing or unavailable, this only logs.
    /// The loading overlay appears only when a purchase is actually started.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                // The overlay is optional. It is hidden again in ProcessPurchase or
                // OnPurchaseFailed.
                if (_purchaseLoading)
                {
                    _purchaseLoading.SetActive(true);
                }

                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // The overlay is hidden in the restore callback whatever the result. Restored items
            // arrive separately through ProcessPurchase.
            if (_purchaseLoading)
            {
                _purchaseLoading.SetActive(true);
            }

            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                if (_purchaseLoading)
                {
                    _purchaseLoading.SetActive(false);
                }

                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                
                if (result)
                {
                    Debug.Log("restore successfully!");
                }
                else 
                {
                    Debug.Log("restore failed");
                }
            });
        }
        // Otherwise ...
        else
        {
            // ... we are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // A deferred purchase is only logged and grants nothing. Any grant comes later through
        // ProcessPurchase.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        CheckSubscribe();
    }

    public void CheckSubscribe()
    {
       
    }

    /// <summary>
    /// Reads the App Store receipt through a fresh builder and checks each auto-renewing
    /// subscription's expiry. Any exception is logged and leaves the save unchanged.
    /// </summary>
    public void CheckSubscribeReceiptIOS()
    {
        try
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance(), new IPurchasingModule[] { });

            var appleConfig = builder.Configure<IAppleConfiguration>();

            if (appleConfig == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(appleConfig.appReceipt))
            {
                return;
            }

            Debug.Log("________appReceipt:" + appleConfig.appReceipt);

            // Malformed base64 throws a FormatException, which ends in the catch below.
            byte[] receiptBytes = System.Convert.FromBase64String(appleConfig.appReceipt);

            if (receiptBytes == null)
            {
                return;
            }

            var parser = new UnityEngine.Purchasing.Security.AppleReceiptParser();

            var result = parser.Parse(receiptBytes);

            if (result == null)
            {
                return;
            }

            foreach (var receipt in result.inAppPurchaseReceipts)
            {
                // Only auto-renewing subscription entries are checked; other purchase types in the
                // receipt are skipped.
                if (receipt.productType == (int)AppleStoreProductType.AutoRenewingSubscription)
                {
                    Debug.Log("sub productid = " + receipt.productID);
                    DateTime expirationDate = receipt.subscriptionExpirationDate;
                    Debug.Log("sub ExpirationDate = " + expirationDate.ToString());

                    // Times are compared in UTC. An entry counts as active only while now is
                    // strictly before its expiration.
                    DateTime dateTime = DateTime.Now.ToUniversalTime();

                    if (DateTime.Compare(dateTime, expirationDate) < 0)
                    {
                        Debug.Log("subscribe________ is active");
                        CheckSubscribeOK();
                    }
                    else
                    {
                        // Any expired entry clears IsMagicBuffBought, and an active entry never
                        // sets it back.
                        CheckSubscribeFail();
                        Debug.Log("subscribe________ not active");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
    }
    void CheckSubscribeOK()
    {
       
    }

    void CheckSubscribeFail()
    {
        _playerSave.IsMagicBuffBought = false;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (_purchaseLoading)
        {
            _purchaseLoading.SetActive(false);
        }
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        // Failure callbacks fire only for the Google Play ad and buff IDs. Other failures are only
        // logged.
        if (string.Equals(product.definition.id,AdsOffId,StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase Ads: Fail. Product: '{0}'", product.definition.id));
            if (onPurchaseRemoveAds != null)
            {
                onPurchaseRemoveAds(1);
            }
        }
        else if (String.Equals(product.definition.id, BuyMagicBuffId, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchas MagicBuff: Fail, Product: '{0}'", product.definition.id));
            if (onPurchaseMagicBuff != null)
            {
                onPurchaseMagicBuff(1);
            }
        }
    }

    /// <summary>
    /// Returning Complete tells Unity IAP the purchase is finished, so it is not delivered again.
    /// The save is changed before returning.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log("ProcessPurchase__________result");
        if (_purchaseLoading)
        {
            _purchaseLoading.SetActive(false);
        }

        // The receipt must be JSON with string Store and Payload keys. Otherwise the lookup or
        // cast throws here, before anything is granted.
        JsonData jd = JsonMapper.ToObject(args.purchasedProduct.receipt);

        string store = (string)jd["Store"];
        string purchase = (string)jd["Payload"];

        // On Apple devices the transaction receipt is only logged; granting does not depend on it.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.tvOS)
        {
            string transactionReceipt = m_AppleExtensions.GetTransactionReceiptForProduct(args.purchasedProduct);
            Debug.Log("IAP___AppleStore___transactinoReceipt = " + transactionReceipt);
        }

        HandleProductPurchaseResult(args.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Maps each general product ID to its save change. Unknown IDs are only logged and grant
    /// nothing.
    /// </summary>
    private void HandleProductPurchaseResult(string productId)
    {
        if (string.Equals(productId, AdsOffId, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", productId));
            // Unlock the appropriate content here.

            _playerSave.IsAdsOff = true;            
            if (onPurchaseRemoveAds != null)
            {
                onPurchaseRemoveAds(0);
            }
        }
        else if (String.Equals(productId, BuyMagicBuffId, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchas: Pass, Product: '{0}'", productId));

            _playerSave.IsMagicBuffBought = true;
            if (onPurchaseMagicBuff != null)
            {
                onPurchaseMagicBuff(0);
            }
        }
        else if (String.Equals(productId, AdsOffId_AppStore, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase in appleStore: PASS. Product: '{0}'", productId));
            // Unlock the appropriate content here.

            _playerSave.IsAdsOff = true;
            if (onPurchaseRemoveAds != null)
            {
                onPurchaseRemoveAds(0);
            }
        }
        else if (String.Equals(productId, BuyMagicBuffId_AppStore, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchas in appleStore: Pass, Product: '{0}'", productId));

            _playerSave.IsMagicBuffBought = true;
            if (onPurchaseMagicBuff != null)
            {
                onPurchaseMagicBuff(0);
            }
        }
        else if (String.Equals(productId, PaidHero, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", productId));


            // The paid hero is unlocked and selected at once, and no callback is raised for it.
            _playerSave.BuyHero(HeroId.PaidHero);
            _playerSave.SelectedHero = HeroId.PaidHero;
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: Failed. Unrecognized Product: '{0}' !!!", productId));
        }
    }


    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred : itemID = " + item.definition.id);
        
    }

    /// <summary>
    /// Posts the receipt as JSON. Status 0 grants the product and status 21007 resends it to the
    /// sandbox endpoint. Any other status, or an exception, grants nothing.
    /// </summary>
    IEnumerator PostReceipt(string url, string productID, string purchaseToken)
    {
        var jsonHeader = new Dictionary<string, string>();
        jsonHeader.Add("Content-Type", "application/json");

        var postJsonData = new Dictionary<string, string>();
        postJsonData.Add("receipt-data", purchaseToken);
        postJsonData.Add("password", "YOUR_APP_SHARED_SECRET");


        string postJsonStr = JsonConvert.SerializeObject(postJsonData);

        byte[] post_data = System.Text.Encoding.UTF8.GetBytes(postJsonStr);

        // Yielding the WWW suspends the coroutine until the request finishes.
        var receiptData = new WWW(url, post_data, jsonHeader);
        // Wait until the download is done
        yield return receiptData;
        
        try
        {
            // Check for errors
            if (receiptData.error != null)
            {
                // An error is only logged and parsing still runs. A body that is not JSON then
                // lands in the catch.
                Debug.LogError("www-receiptData error: " + receiptData.error);
            }

            string json = receiptData.text;

            JsonData jd = JsonMapper.ToObject(json);

            // The status field must be present and parse as an integer, or the catch logs it.
            int resultCode = int.Parse(jd["status"].ToString());
            // 0 is success
            if (resultCode == 0)
            {
                HandleProductPurchaseResult(productID);
            }
            // 21007 is sandbox
            else if (resultCode == 21007)
            {
                // The retry runs as a new coroutine on this object, so it continues only while
                // this object stays active.
                StartCoroutine(PostReceipt(SandboxReceiptURL, productID, purchaseToken));
            }

        }
        catch (Exception ex)
        {
            Debug.LogError("Server Error:" + ex.Message);
        }
    }


    
}
