/*
 * On a button click, tells the SDK manager object to close its icon, resets the time scale and
 * loads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ExitToMenuOnClick : MonoBehaviour
{
    [SerializeField]
    private string _sceneName = "Menu";

    void Start()
    {
       GetComponent<Button>().onClick.AddListener(ExitToMenu);
    }

    private void ExitToMenu()
    {
        var senEvent = GameObject.Find("SenSDKEventPrefab");         //跳转到MenuScene之前，销毁playicon     
        senEvent.GetComponent<SenSDKManager>().ClosePlayicon(false);
        // Time.timeScale persists across scene loads, so it is restored here because the pause
        // button sets it to zero.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(_sceneName);
    }
}
