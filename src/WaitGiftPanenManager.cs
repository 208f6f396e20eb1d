/*
 * Shows a spinner while an app wall is prepared, then shows either the wall or a no-ads message.
 * PreloadOrShowSenGifts starts a five-second wait and requests preparation, and FixedUpdate polls
 * the availability event until it reports or the wait ends. Every exit resets waitTime and
 * isDidPreload and hides this panel.
 */
using UnityEngine;

using UnityEngine.UI;





public class WaitGiftPanenManager : MonoBehaviour

{

	private float waitTime;
		
	SenSDKManager senSDKManager;



	bool isDidPreload;



	#region InterSpaceField

	[SerializeField]

	private GameObject _noAdsMessagePanel;

	



	[SerializeField]

	public Button _PresentButton;

	
	[SerializeField]

	private GameObject _waitIcon;

	#endregion



	private Button _closeButton;



	void Awake ()

	{

		senSDKManager = GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>();
		

		_closeButton = GetComponent<Button>();

		_closeButton.onClick.AddListener(CloseThisView);

	}



	void CloseThisView()

	{
		waitTime = 0;

		isDidPreload = false;

		gameObject.SetActive(false);
		
	}

	public void PreloadOrShowSenGifts()
	{
		// Repeated calls during a wait do nothing, so preparation is requested once per wait.
		if (isDidPreload == false)
		{
			_waitIcon.transform.rotation = Quaternion.identity;
			waitTime = 5;
			senSDKManager.PrepareSenAppWall();

			isDidPreload = true;
		}


	}




	void FixedUpdate ()

	{

		if (waitTime > 0f)
		{

			 if (BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged !=null && BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged.isAvailable == true)
			{

				senSDKManager.ShowSenAppWall();
				
				waitTime = 0;

				isDidPreload = false;

				_PresentButton.GetComponent<PresentButton>().ScheduleTimer();
				
				gameObject.SetActive(false);
			}
			else if(BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged !=null && BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged.isAvailable == false)
			{
				waitTime = 0;
				
				isDidPreload = false;

				_noAdsMessagePanel.SetActive(true);
				
				gameObject.SetActive(false);
			}

			// Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the five-second
			// wait lasts about 250 steps.
			waitTime -= Time.deltaTime;

			
			_waitIcon.transform.Rotate(new Vector3(0, 0, 1) * -5);

			if (waitTime < 0.01)
			{
				waitTime =0;
			}
		}
		else
		{
			// Runs when the wait has expired, or when the panel is active without a preload.
			waitTime = 0;

			isDidPreload = false;

			_noAdsMessagePanel.SetActive(true);
			gameObject.SetActive(false);
		}
	}

}
