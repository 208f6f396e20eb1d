using UnityEngine;

/// <summary>
/// JsonUtility fills these classes by matching public field names to the JSON keys, so renaming a
/// field breaks parsing.
/// </summary>
public class SenCallbackEvent
{

    public class SanReceive
    {
        public string functionName;
        /// <summary>
        /// Holds a nested JSON string that is parsed again into the specific callback type.
        /// </summary>
        public string data;
    }

    public class SENError
    {
        public string mErrorMsg;
        public int mErrorCode;
    }

    //=======================================
    public class onInitSuccess
    {
    }

    public class onInitFailed
    {
        public SENError senError;
    }
    
    public class onStillInProgressAfter15Secs
    {
    }

    ////////////////////////////////////////////////////

    public class OnAdWallAvailabilityChanged
    {
        public string placementId;
        public bool isAvailable;
    }

    /// <summary>
    /// Occurs when an application screen is presented/shown to the user.
    /// </summary>
    public class OnAdWallOpened
    {
        public string placementId;
    }

    /// <summary>
    /// Occurs when an application screen fails to show.
    /// </summary>
    public class OnAdWallShowFailed
    {
        public string placementId;
    }

    /// <summary>
    /// Occurs when an application screen is dismissed and control is returned to the app.
    /// </summary>
    public class OnAdWallClosed
    {
        public string placementId;
    }

    public class OnRewardedAdOpened
    {
        public string placementId;
    }

    public class OnRewardedAdClosed
    {
        public string placementId;
    }

    public class OnRewardedAdAvailabilityChanged
    {
        public string placementId;
        public bool isAvailable;
    }

    /// <summary>
    /// Occurs when Ad Video completed, then preload next video ad.
    /// </summary>
    public class OnRewardedAdRewarded
    {
        public string placementId;
        /// <summary>
        /// The amount arrives as text and is converted with int.Parse by the reward handler.
        /// </summary>
        public string amount;
        public string unit;
        public string adId;
    }

    public class OnRewardedAdShowFailed
    {
        public string placementId;
    }

    /// <summary>
    /// Occurs when a rewarded video screen is clicked.
    /// </summary>
    public class OnRewardedAdClicked
    {
        public string placementId;
        public string adId;
    }
    public class RotatingScreen
    {
        /// <summary>
        /// 1 means portrait and 2 means landscape-left. Other values are ignored.
        /// </summary>
        public int rotateCode;
    }

}
