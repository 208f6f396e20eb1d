/*
 * Opens a fixed store page address through Application.OpenURL when the attached button is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class OpenPlayStore : MonoBehaviour 
{
    void Start ()
    {
        GetComponent<Button>().onClick.AddListener(OpenPlayStoreOnClick);
    }

    private void OpenPlayStoreOnClick()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.cysafen.smagic");
    }
}
