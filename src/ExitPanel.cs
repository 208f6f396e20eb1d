/*
 * Shows an exit confirmation panel when Escape is pressed and no object tagged with
 * _hidePanelsWithTag is active, by making its CanvasGroup visible and raycast-blocking. Yes closes
 * the play icon and quits. Opening calls ShowOrHidePlayIconView with true, and No hides the panel
 * and calls it with false.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ExitPanel : MonoBehaviour {

    [SerializeField]
    private Button _yesButton;
    [SerializeField]
    private Button _noButton;
    [SerializeField]
    private string _hidePanelsWithTag = "PanelOver";

    private CanvasGroup _canvasGroup;

    SenSDKManager senSDKManager;

    void Start () {
        _canvasGroup = GetComponent<CanvasGroup>();
        // Alpha 0 with raycasts off keeps the panel invisible and unclickable while its object
        // stays active, so Update still listens for Escape.
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;

        _yesButton.onClick.AddListener(YesClicked);
        _noButton.onClick.AddListener(NoClicked);

        senSDKManager = GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>();
    }

    private void YesClicked()
    {
        senSDKManager.ClosePlayicon(true);
        Debug.Log("退出游戏 关闭首页PlayIcon");
        Application.Quit();
    }

    private void NoClicked()
    {
        _canvasGroup.alpha = 0;
        _canvasGroup.blocksRaycasts = false;
        senSDKManager.ShowOrHidePlayIconView(false, true);
        Debug.Log("退出界面 从homepage（首页）关闭，则重新打开PlayIcon");
    }

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			//if another panel is opened, the pressing event goes to that panel
			foreach (var panel in GameObject.FindGameObjectsWithTag(_hidePanelsWithTag))
			{
				if (panel.activeInHierarchy)
				{
					return;
				}
			}
            _canvasGroup.alpha = 1;
            _canvasGroup.blocksRaycasts = true;
            senSDKManager.ShowOrHidePlayIconView(true, true);
            Debug.Log("退出界面 从homepage（首页）打开，则关闭PlayIcon");
		}
    }
}
