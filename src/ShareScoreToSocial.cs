/*
 * Shares the player's progress through Android. A send intent carries the current stage and the
 * saved best score as plain text, and it is started from the current Unity activity.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ShareScoreToSocial : MonoBehaviour
{
    [SerializeField]
    PlayerSave _playerSave;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Share);
    }

    void Share()
    {
        string caption = "Swipe Magic";
        // The stage here is the raw current stage, so stage 0 appears as 0, unlike the on-screen
        // label that shows it as 1.
        string message = string.Format("I reached stage {0} in #SwipeMagic! My best score is {1}, can you beat me?" +
            "\nhttps://play.google.com/store/apps/details?id=com.TorveTix.SwipeMagic", Level.Instance.StageManager.CurrentStage,
                                                                                           _playerSave.BestScore);
        Debug.Log(caption + " " + message);
        // Builds an ACTION_SEND intent through the Java bridge. The caption and message go in as
        // the subject and text extras. The setters return the intent, which is why they are called
        // as Call<AndroidJavaObject>.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), caption);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);

        // The activity to start from is read from UnityPlayer's static currentActivity field.
        // These Java classes exist only when running on Android.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
