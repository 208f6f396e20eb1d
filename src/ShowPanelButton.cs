/*
 * Opens a panel when the attached button is clicked, with two cases chosen by object name. The
 * Present object under TopRightIcons shows the SenSDKManager app wall if available. Otherwise it
 * shows a no-ads message, resets the SenUpdateAds timer and prepares the wall. A button named
 * MagicalBuffButton reports the click before its panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ShowPanelButton : MonoBehaviour
{
    [SerializeField]
    private GameObject _panel;

    protected Button _button;
    private SenSDKManager senSDKManager;

    /// <summary>
    /// Subclasses overriding Start must call base so the button and SDK manager are set.
    /// </summary>
    protected virtual void Start()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(ShowPanel);
        senSDKManager = GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>();
    }

    protected virtual void ShowPanel()
    {
        if (gameObject.name == "Present" && transform.parent.name == "TopRightIcons")
        {
            SenUpdateAds.giftBoxActive = false;

            Report.ReportManager.TGA.ReportGiftBoxClick("home");
            if (senSDKManager.IsAdWallAvailable())
            {
                senSDKManager.ShowSenAppWall();
            }
            else
            {
                Report.ReportManager.TGA.ReportGiftBoxNoAds();
                gameObject.GetComponent<PresentButton>().ShowNoAdsMessagePanel();
                senSDKManager.gameObject.GetComponent<SenUpdateAds>().ResetTime();
                senSDKManager.PrepareSenAppWall();
            }
		}
		else
		{
			if (gameObject.name == "MagicalBuffButton") {
				Report.ReportManager.TGA.ReportBuyBuffClick ();
			}
			_panel.SetActive (true);
		}
	}

}
