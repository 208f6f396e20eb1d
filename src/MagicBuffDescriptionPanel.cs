/*
 * Handles the magic buff description panel's buttons. One opens a terms page chosen by language,
 * one opens a privacy page, and one restores purchases through the Purchaser. Pages open through
 * CommonTools.LinkToUrl with a localized title.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagicBuffDescriptionPanel : MonoBehaviour
{
    private const string PrivacyUrl = "http://content.example/smagic/privacy.html";
    private const string ENG_Url = "http://content.example/smagic/itemsen.html";
    private const string Zh_CN_Url = "http://content.example/smagic/itemscn.html";
    private const string ZH_TW_Url = "http://content.example/smagic/itemstw.html";
    private const string RU_Url = "http://content.example/smagic/itemsru.html";


    public void STBtnClick()
    {
        string url = ENG_Url;
        int language = LanguageOptions.EN;  //0:eng，1:中文简体，2:中文繁体,3:俄文
        PlayerSave playerSave = PlayerSave.GetInstance();

        // A negative LocationID means no saved choice, so the language comes from Localization
        // instead.
        if (playerSave.LocationID < 0)
        {
            language = Localization.GetLanguageOptionID();
        }else
        {
            language = playerSave.LocationID;
        }

        // A language matching no option keeps the English page set above.
        if (language == LanguageOptions.EN)
        {
            url = ENG_Url;
        }
        else if (language == LanguageOptions.ZH_CN)
        {
            url = Zh_CN_Url;
        }
        else if (language == LanguageOptions.ZH_TW)
        {
            url = ZH_TW_Url;
        }
        else if (language == LanguageOptions.RU)
        {
            url = RU_Url;
        }

        Debug.Log("______STUrl = " + url);
        string title = Localization.GetText("STbtn_text");
        CommonTools.LinkToUrl(url,title);
    }

    public void PPBtnClick()
    {
        CommonTools.LinkToUrl(PrivacyUrl, Localization.GetText("PPbtn_text"));
    }

    public void IAPRestoreBtnClick()
    {
        FindObjectOfType<Purchaser>().RestorePurchases();
    }
}
