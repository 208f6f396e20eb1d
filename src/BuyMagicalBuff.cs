/*
 * Drives the button that buys the magic buff through the Purchaser. A click starts the purchase,
 * and the purchase result either locks the button and stores the bought flag or unlocks it.
 * Enabling the panel shows the state from the save. With page type 1 it also calls
 * SenSDKManager.ShowOrHidePlayIconView with true when enabled and false when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BuyMagicalBuff : MonoBehaviour {

    [SerializeField]
    private PlayerSave _playerSave;

    [SerializeField]
    private string _boughtText = "PURCHASED";

    [SerializeField]
    private Text _tip;

    //const price
    private const string Price = "$5.99";

    [SerializeField]
    private int _pageType;  //if page type is 1  . it is home page magicbuff,or is other is in battle magicbuff

    private Button _button;
    void Start () {
        // OnEnable can run before Start, so both methods fetch the button if it is still missing.
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }

        // This subscription comes before the early return, so a purchase result still reaches this
        // button after the buff is bought; OnDestroy removes it.
        FindObjectOfType<Purchaser>().onPurchaseMagicBuff += onBuyResult;

        if (_playerSave.IsMagicBuffBought)
        {
            return;
        }

        // Page type 1 is reported as home and any other value as battle.
        Report.ReportManager.TGA.ReportBuyBuffBtnShow(_pageType == 1 ? "home" : "battle");
        _button.onClick.AddListener(OnBuffBoughtClick);
    }

    private void OnEnable()
    {
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }
        if (_pageType == 1)
        {
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ShowOrHidePlayIconView(true, true);
            Debug.Log("购买buff界面 从homepage（首页）打开，则隐藏PlayIcon");
        }
        if (_playerSave.IsMagicBuffBought)
        {
            LockButton();
        }
        else
        {
            UnlockButton();
        }
    }

    private void OnDisable()
    {
        if (_pageType == 1)
        {
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ShowOrHidePlayIconView(false, true);
            Debug.Log("购买buff界面 从homepage（首页）关闭，则重新打开PlayIcon");
        }
    }

    private void OnBuffBoughtClick()
    {
        // Only page types 1 and 2 send a click report; other values go straight to the purchase.
        if (_pageType == 1)
        {
            Report.ReportManager.TGA.ReportBuyBuffBtnClick("home");
        }
        else if (_pageType == 2)
        {
            Report.ReportManager.TGA.ReportBuyBuffBtnClick("battle");
        }
            
        FindObjectOfType<Purchaser>().BuyMagicBuff();
    }

    private void LockButton()
    {
        _button.interactable = false;
        Debug.Log("MagicBuff has bought!!");
        _button.GetComponentInChildren<Text>().text = Localization.GetText("purchasedbtn_text");
    }

    private void UnlockButton()
    {
        _button.interactable = true;
        _button.GetComponentInChildren<Text>().text = Localization.GetText("buff_popupbtn_text1");
    }

    private void onBuyResult(int code)
    {
        // A code of 0 is a success: the button is locked and the bought flag saved. Any other code
        // leaves the button usable for another try.
        if (code == 0)
        {
            LockButton();
            _playerSave.IsMagicBuffBought = true;
            Report.ReportManager.TGA.ReportBuySuccess();
            Debug.Log("IAP___Buy MagicBuff success!!!");
        }
        else
        {
            UnlockButton();
        }
    }

    private void OnDestroy()
    {
        FindObjectOfType<Purchaser>().onPurchaseMagicBuff -= onBuyResult;
    }
}
