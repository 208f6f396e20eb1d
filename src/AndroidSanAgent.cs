/*
 * Forwards rewarded-ad and ad-wall requests from C# to a Java object over Unity's JNI bridge. Each
 * operation is one Java method call, with the placement id or the consent flag as its only
 * argument. The instance methods call through a static bridge reference that the constructor
 * taking a Java object sets. The static wrappers get the shared agent from GetDefaultAgent, which
 * on first use builds it from the current Unity player activity. Because the bridge field is
 * static, constructing any agent with a Java object redirects every agent's calls to that object.
 */
using System;
using UnityEngine;
public class AndroidSanAgent
{
    #region Shared Instance
    public static AndroidSanAgent defaultAgent;
    #endregion

    #region Init Code
    /// <summary>
    /// Shared by all instances; it stays null until a Java object is passed to the constructor
    /// below.
    /// </summary>
    static AndroidJavaObject androidBridge = null;
    public AndroidSanAgent()
    {

    }
    public AndroidSanAgent(AndroidJavaObject javaObject)
    {
        if (javaObject == null)
        {
            throw new MissingReferenceException("No javaObject specified");
        }
        androidBridge = javaObject;
    }
    #endregion

    #region Default Agent
    /// <summary>
    /// Creates the shared agent lazily from the static currentActivity field of UnityPlayer; later
    /// calls return that same instance.
    /// </summary>
    public static AndroidSanAgent GetDefaultAgent()
    {
        if (defaultAgent == null)
        {
            defaultAgent = new AndroidSanAgent(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"));
        }
        return defaultAgent;
    }
    #endregion

    public void prepareRewardedAd(string placementId)
    {
        // The Java method names differ from the C# ones (prepareRewardedOffer here), and the
        // argument array must match the Java method's parameters in order.
        androidBridge.Call("prepareRewardedOffer", new System.Object[] { placementId });
    }

    public void showRewardedAd(string placementId)
    {
        androidBridge.Call("showRewardedOffer", new System.Object[] { placementId });
    }

    public bool isRewardedAdAvailable(string placementId)
    {
        // Call<bool> converts the Java boolean return value into a C# bool.
        return androidBridge.Call<bool>("isRewardedAdAvailable", new System.Object[] { placementId });
    }

    //AppWall
    /**
     * Preloads the Offer wall, without displaying it.
     */
    public void prepareAdWall(string placementId)
    {
        androidBridge.Call("prepareAppWallOffers", new System.Object[] { placementId });
    }

    /**
     * Displays the Offer wall
     **/
    public void showAdWall(string placementId)
    {
        androidBridge.Call("showAppWall", new System.Object[] { placementId });
    }

    public bool isAdWallAvailable(string placementId)
    {
        return androidBridge.Call<bool>("isAdWallAvailable", new System.Object[] { placementId });
    }

    public void setGDPR(bool isAgree)
    {
        androidBridge.Call("setGDPR", new System.Object[] { isAgree });
    }

    //STATIC METHOD
    public static void PrepareRewardedAd(string placementId)
    {
        // Each static wrapper resolves the shared agent first, so whichever one is called first
        // also creates it.
        GetDefaultAgent().prepareRewardedAd(placementId);
    }

    public static void ShowRewardedAd(string placementId)
    {
        GetDefaultAgent().showRewardedAd(placementId);
    }

    public static bool IsRewardedAdAvailable(string placementId)
    {
        return GetDefaultAgent().isRewardedAdAvailable(placementId);
    }

    public static void PrepareAdWall(string placementId)
    {
        GetDefaultAgent().prepareAdWall(placementId);
    }

    public static void ShowAdWall(string placementId)
    {
        GetDefaultAgent().showAdWall(placementId);
    }

    public static bool IsAdWallAvailable(string placementId)
    {
        return GetDefaultAgent().isAdWallAvailable(placementId);
    }

    public static void SetGDPR(bool isAgree)
    {
        GetDefaultAgent().setGDPR(isAgree);
    }
}
