using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dropdown language chooser; option order must be English, Simplified Chinese, Traditional
/// Chinese, Russian to match the index mapping.
/// </summary>
public class LocalizationOptions : MonoBehaviour {

    private Dropdown _dropdown;
	// Use this for initialization
	void Start () {
        _dropdown = GetComponent<Dropdown>();
        // The listener is added before the value is set, so the dropdown shows the saved choice and
        // applies it again; with no saved choice it sets 1, Simplified Chinese. An unchanged value
        // fires no event.
        _dropdown.onValueChanged.AddListener(OnOptionsChanged);
        _dropdown.value = PlayerSave.GetInstance().LocationID < 0 ? 1 : PlayerSave.GetInstance().LocationID;
    }
	
	// Update is called once per frame
	void Update () {
        // The opened dropdown list spawns its own Canvas child, so each frame its sorting layer is
        // forced to "UI" to keep it drawn above the scene.
        Canvas canvas = GetComponentInChildren<Canvas>();
        if (canvas != null && canvas.sortingLayerName != "UI")
        {
            canvas.sortingLayerName = "UI";
        }
    }

    public void OnOptionsChanged(int value)
    {
        Debug.Log("LanguageOptionsChanged______" + value);
        if (value == 0)
        {
            Localization.ManualSetLanguage(SystemLanguage.English);
        }
        else if (value == 1)
        {
            Localization.ManualSetLanguage(SystemLanguage.ChineseSimplified);
        }
        else if (value == 2)
        {
            Localization.ManualSetLanguage(SystemLanguage.ChineseTraditional);
        }
        else if (value == 3)
        {
            Localization.ManualSetLanguage(SystemLanguage.Russian);
        }
        PlayerSave.GetInstance().LocationID = value;
    }

}
