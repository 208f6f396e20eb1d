/*
 * Runs a language menu: a toggle opens and closes the list, and each item button's object name is
 * its index into the language names. The saved choice shows in green. Picking an item recolors the
 * list, closes it, sets the language through Localization and saves the index as LocationID.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationMenuList : MonoBehaviour
{
    public Toggle toggle;
    public GameObject menuList;
    [SerializeField]
    private Button[] _menuItems;
    private string[] localizationList = new string[] {"English", "简体中文", "繁体中文", "русский",};
    // Start is called before the first frame update
    void Start()
    {
        foreach (Button btn in _menuItems)
        {
            // btn is captured per iteration, so each listener passes its own item.
            btn.onClick.AddListener(()=> OnSelectMenuClick(btn.gameObject));
           
            // Each object name is parsed as an integer index into localizationList, and the saved
            // LocationID is compared with it as text.
            if (btn.gameObject.name == PlayerSave.GetInstance().LocationID.ToString())
            {
                btn.GetComponent<Text>().text = "<color=#4df351>" + localizationList[int.Parse(btn.gameObject.name)] + "</color>";
            }
            else
            {
                btn.GetComponent<Text>().text = localizationList[int.Parse(btn.gameObject.name)];
            }
        }

        toggle.onValueChanged.AddListener(OnToggleClick);
    }

    void OnEnable()
    {
    }

    public void OnSelectMenuClick(GameObject selectedItem)
    {
        Debug.Log("OnSelectMenuClick_____" + selectedItem.name);
        foreach (Button btn in _menuItems)
        {
            if (btn.gameObject == selectedItem)
            {
                btn.GetComponent<Text>().text = "<color=#4df351>" + localizationList[int.Parse(btn.gameObject.name)] + "</color>";
            }
            else
            {
                btn.GetComponent<Text>().text = localizationList[int.Parse(btn.gameObject.name)];
            }
        }

        menuList.SetActive(false);
        toggle.isOn = false;

        // An index matching none of the LanguageOptions constants leaves the language unchanged
        // but is still saved.
        int currentLocation = int.Parse(selectedItem.name);
        if (currentLocation == LanguageOptions.EN)
        {
            Localization.ManualSetLanguage(SystemLanguage.English);
        }
        else if (currentLocation == LanguageOptions.ZH_CN)
        {
            Localization.ManualSetLanguage(SystemLanguage.ChineseSimplified);
        }
        else if (currentLocation == LanguageOptions.ZH_TW)
        {
            Localization.ManualSetLanguage(SystemLanguage.ChineseTraditional);
        }
        else if (currentLocation == LanguageOptions.RU)
        {
            Localization.ManualSetLanguage(SystemLanguage.Russian);
        }

        PlayerSave.GetInstance().LocationID = currentLocation;

    }

    public void OnToggleClick(bool isOn)
    {
        if (toggle.isOn)
        {
            menuList.SetActive(true);
        }
        else
        {
            menuList.SetActive(false);
        }

    }

    private void updateMenuList()
    {
       
    }
}
