/*
 * Runs the settings screen: language cycling, sound and music toggles, store and external links,
 * and leaving for the game or the menu. curLnum indexes the parallel languages and showLanguage
 * arrays. OnShowing derives it from the saved Language preference and applies that language, and
 * the arrow buttons step it with wrap-around and save the choice. The sound and music indicators
 * mirror AudioManager flags on show and flip them on click. Continue returns to the title menu
 * when MainPanel set mainEnterSetting, and to the game otherwise.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingPanel : UIPanelBase
{
    private Text languageText;
    /// <summary>
    /// Values saved under the Language key; index 0 is never stored, because English is used
    /// whenever the key holds neither of the other two.
    /// </summary>
    private string[] languages = { "english", "chinese", "japanese" };
    private int curLnum;
    /// <summary>
    /// Display names in the same order as languages, so one index selects both.
    /// </summary>
    private string[] showLanguage = { "English", "中文", "日本語" };

    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "SettingPanel";
        panelLayer = PanelManager.PanelLayer.Main;
        panelType = PanelManager.PanelType.UIType;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        languageText = panel.transform.Find("ShowFont").GetChild(0).GetComponent<Text>();
        // Any saved value other than the two matched here falls back to English at index 0.
        if (PlayerPrefs.GetString("Language").Equals(languages[1]))
        {
            languageText.text = showLanguage[1];
            LocalizationText.SetLanguage(ZYLanguageType.LanguageType.CH);
            curLnum = 1;
        }
        else if (PlayerPrefs.GetString("Language").Equals(languages[2]))
        {
            languageText.text = showLanguage[2];
            LocalizationText.SetLanguage(ZYLanguageType.LanguageType.JS);
            curLnum = 2;
        }
        else
        {
            languageText.text = showLanguage[0];
            LocalizationText.SetLanguage(ZYLanguageType.LanguageType.EN);
            curLnum = 0;
        }
        if (AudioManager.instance.StopAudio)
        {
            // Child 0 of each audio button is the indicator shown while StopAudio or BgmPause is
            // set.
            panel.transform.Find("Buttons").Find("Btn_sound").transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            panel.transform.Find("Buttons").Find("Btn_sound").transform.GetChild(0).gameObject.SetActive(false);
        }
        if (AudioManager.instance.BgmPause)
        {
            panel.transform.Find("Buttons").Find("Btn_bgm").transform.GetChild(0).gameObject.SetActive(true);

        }
        else
        {
            panel.transform.Find("Buttons").Find("Btn_bgm").transform.GetChild(0).gameObject.SetActive(false);

        }
    }

    public override void OnButtonsClick(GameObject obj)
    {
        Debug.Log(obj.name);
        switch (obj.name)
        {
            //向左的按钮
            case "Btn_last":
                // Stepping left wraps below zero to 2, so starting from English the order runs
                // Japanese, Chinese, English.
                curLnum--;
                if (curLnum < 0)
                {
                    curLnum = 2;
                }
                languageText.text = showLanguage[curLnum];
                if (curLnum == 0)
                {
                    // English deletes the key instead of saving it, which matches the fallback in
                    // OnShowing.
                    PlayerPrefs.DeleteKey("Language");
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.EN);
                }
                else if (curLnum == 1)
                {
                    PlayerPrefs.SetString("Language", languages[1]);
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.CH);
                }
                else if (curLnum == 2)
                {
                    PlayerPrefs.SetString("Language", languages[2]);
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.JS);
                }


                break;
            //向右的按钮
            case "Btn_next":
                // Stepping right wraps past 2 to 0: English, Chinese, Japanese, then English
                // again.
                curLnum++;
                if (curLnum > 2)
                {
                    curLnum = 0;
                }
                languageText.text = showLanguage[curLnum];
                if (curLnum == 0)
                {
                    PlayerPrefs.DeleteKey("Language");
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.EN);
                }
                else if (curLnum == 1)
                {
                    PlayerPrefs.SetString("Language", languages[1]);
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.CH);
                }
                else if (curLnum == 2)
                {
                    PlayerPrefs.SetString("Language", languages[2]);
                    LocalizationText.SetLanguage(ZYLanguageType.LanguageType.JS);
                }

                break;
            //音效按钮
            case "Btn_sound":
                if (AudioManager.instance.StopAudio)
                {
                    AudioManager.instance.StopAudio = false;
                    obj.transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    AudioManager.instance.StopAudio = true;
                    obj.transform.GetChild(0).gameObject.SetActive(true);
                }
                break;
            //音乐按钮
            case "Btn_bgm":
                if (AudioManager.instance.BgmPause)
                {
                    AudioManager.instance.BgmPause = false;
                    // Unpausing clears the flag and calls BGMReplay together, so the flag and the
                    // music state stay in step.
                    AudioManager.instance.BGMReplay();
                    obj.transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    AudioManager.instance.BgmPause = true;
                    AudioManager.instance.BGMPause();
                    obj.transform.GetChild(0).gameObject.SetActive(true);
                }
                break;
            //商店按钮
            case "Btn_store":
                PanelManager.instance.OpenDelayPanel<StorePanel>(string.Empty, 0.3f);
                break;
            //好评按钮
            case "Btn_good":
                // Opens an external page through the platform.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.roomgame");
                break;
            case "Btn_more":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
                break;
            case "Btn_continue":
                Debug.Log("xxxxxxxxxxxxxx");
                // Consumes the flag set by MainPanel, so a later opening from the game returns to
                // the game rather than to the menu.
                if (MainPanel.mainEnterSetting)
                {
                    MainPanel.mainEnterSetting = false;
                    PanelManager.instance.OpenPanelByName("MainPanel", 0.3f, false);
                }
                else
                {
                    // Back in the game, the scene transition plays and the button bar is
                    // reactivated when PanelManager holds one.
                    PanelManager.instance.EnterSceneAnimation();
                    if (PanelManager.UIButtonPanelObj != null)
                    {
                        PanelManager.UIButtonPanelObj.SetActive(true);
                    }
                }
                Close(0.3f);
                break;
            case "Btn_main":
                Debug.Log(LastPanelName);
                // Going to the menu clears UIButtonPanel.SceneJ, the flag that the scene panels
                // set when they open a close-up.
                PanelManager.instance.OpenDelayPanel<MainPanel>(string.Empty, 0.3f);
                UIButtonPanel.SceneJ = false;
                Close(0.3f);
                break;
            case "Btn_reset":
                // Reset only opens the confirmation; SurePanel does the clearing.
                PanelManager.instance.OpenPanel<SurePanel>(string.Empty);
                break;
        }
    }
}
