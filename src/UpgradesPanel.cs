/*
 * Settings and upgrades window. The back button, any extra back buttons and the Escape key all
 * close it and report which page type closed it. When a remove-ads button is assigned, the panel
 * also runs that purchase. It keeps the button text and interactivity in step with the saved
 * ads-off flag at start, on language change, on the purchase callback and every frame, and toggles
 * the play icon view in OnEnable and OnDisable. OnDestroy removes the subscriptions made in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradesPanel : MonoBehaviour
{
    [SerializeField] Button _backButton;
    [SerializeField] Button _removeAdsButton;
    [SerializeField] Text _removeAdsText;
    [SerializeField] Button[] _additionalBackButtons;
    /// <summary>
    /// Chooses the label sent with the close report; values other than 1 or 2 send no report.
    /// </summary>
    [SerializeField] int _pageType;
    private void Start()
    {
        _backButton.onClick.AddListener(CloseWindow);
        if (_removeAdsButton != null)
        {
            // The purchase result comes back through this callback with a code, and only 0 counts
            // as success.
            FindObjectOfType<Purchaser>().onPurchaseRemoveAds += OnBuyRemoveAds; 
            _removeAdsButton.onClick.AddListener (BuyAds);
            if (PlayerSave.GetInstance().IsAdsOff)
            {
                _removeAdsText.text = Localization.GetText("purchasedbtn_text");                            
                _removeAdsButton.interactable = false;
            }
            else
            {
                _removeAdsText.text = Localization.GetText("noaddbtn_text");                             
                _removeAdsButton.interactable = true;
            }
            // The language subscription exists only when the remove-ads button does, but OnDestroy
            // unsubscribes either way.
            Localization.GetInstance().onLanguageChanged += Handle_OnLanguageChanged;
        }

        if (_additionalBackButtons != null)
        {
            foreach (Button button in _additionalBackButtons)
            {
                button.onClick.AddListener(CloseWindow);
            }
        }
    }

    private void Handle_OnLanguageChanged()
    {
        if (PlayerSave.GetInstance().IsAdsOff)
        {
            _removeAdsText.text = Localization.GetText("purchasedbtn_text");
            _removeAdsButton.interactable = false;
        }
        else
        {
            _removeAdsText.text = Localization.GetText("noaddbtn_text");
            _removeAdsButton.interactable = true;
        }
    }

    private void OnEnable()
    {
        if (_removeAdsButton != null)
        {
            // Passes true while the panel is open and false in OnDisable, and reports a page show
            // in both cases.
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ShowOrHidePlayIconView(true);
            Debug.Log("设置界面打开时，隐藏首页的playicon");
            Report.ReportManager.TGA.ReportSettingPageShow();
        }
    }

    private void OnDisable()
    {
        if (_removeAdsButton != null)
        {
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ShowOrHidePlayIconView(false);
            Debug.Log("设置页面关闭时，打开首页的playicon");
            Report.ReportManager.TGA.ReportSettingPageShow();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseWindow();
        }


        //IAP add Disable RemoveAdsButton
        if (PlayerSave.GetInstance().IsAdsOff && _removeAdsButton != null)
        {
            // Because this check runs every frame, the flag being set elsewhere still disables the
            // button, and this test makes the update happen only once.
            if (_removeAdsButton.interactable)
            {
                _removeAdsButton.interactable = false;
                _removeAdsText.text = Localization.GetText("purchasedbtn_text");                             
            }
        }

    }

    private void BuyAds()
    {
        FindObjectOfType<Purchaser>().BuyRemoveAds();
    }

    void OnBuyRemoveAds(int code)
    {
        if (code == 0)
        {           
            PlayerSave.GetInstance().IsAdsOff = true;                         
            _removeAdsText.text = Localization.GetText("purchasedbtn_text");
            _removeAdsButton.interactable = false;
            Debug.Log("IAP___remove ads success!!!");
        }
    }

    private void CloseWindow()
    {
        //0 none ,1 home,2 battle
        if (_pageType == 1)
        {
            Report.ReportManager.TGA.ReportCloseBtnClick("home");
        }
        else if (_pageType == 2)
        {
            Report.ReportManager.TGA.ReportCloseBtnClick("battle");
        }

        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        Localization.GetInstance().onLanguageChanged -= Handle_OnLanguageChanged;
        if (_removeAdsButton != null)
        {
            // Unsubscribes through the Purchaser found by object name, which must be the same
            // Purchaser found in Start for the handler to be removed.
            GameObject.Find("PurchasingInGO").GetComponent<Purchaser>().onPurchaseRemoveAds -= OnBuyRemoveAds;
        }
    }
}
