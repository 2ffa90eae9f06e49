using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: scene 0 through the stand-in, clicks by name, the game
/// clock. The game keeps its state in statics, so each start puts them back first.
/// </summary>
static class Play
{
    public static StringWriter Output;

    /// <summary>Starts at the main menu with only the given PlayerPrefs: a tool held, a "toolused", or a flag set to 100.</summary>
    public static void Start(params string[] prefs)
    {
        VarManager.GetInstance().ClearVar();
        PlayerPrefs.DeleteAll();
        UIButtonPanel.SceneJ2 = false;
        MainPanel.mainEnterSetting = false;
        Game4Panel_J2.OpenWater = false;
        Game6Panel_Y.Enter6J1 = false;
        LocalizationText.SetLanguage(ZYLanguageType.LanguageType.EN);
        foreach (string pref in prefs)
        {
            string tool = pref.EndsWith("used") ? pref.Substring(0, pref.Length - 4) : pref;
            if (Array.IndexOf(VarManager.GetInstance().toolNames, tool) >= 0)
            {
                PlayerPrefs.SetString(pref, tool);
            }
            else
            {
                PlayerPrefs.SetInt(pref, 100);
            }
        }
        Output = new StringWriter();
        Console.SetOut(Output);
        Host.Start();
        Host.Wait(0.1f);
    }

    /// <summary>Starts after the intro was seen and enters the game: Game1Panel_J1 with the tool bar.</summary>
    public static void Enter(params string[] prefs)
    {
        Start(prefs);
        PlayerPrefs.SetInt(VarManager.ONE_START, 100);
        Click("Btn_start", 1.5f);
    }

    /// <summary>Enters the game and goes on to Game3Panel_Y, the room with the glass door.</summary>
    public static void EnterGame3(params string[] prefs)
    {
        Enter(prefs);
        Click("Btn_nextscene", 1f);
        Click("Btn_nextscene", 1f);
    }

    /// <summary>Clicks, then runs the clock that long.</summary>
    public static void Click(string path, float wait = 0f)
    {
        Assert.Null(Host.Click(path));
        Host.Wait(wait);
    }

    public static Transform Find(string panel, string path)
    {
        return PanelManager.instance.Paneldict[panel].panel.transform.Find(path);
    }

    public static bool Shown(string panel, string path)
    {
        return Find(panel, path).gameObject.activeInHierarchy;
    }

    /// <summary>The view on top of the Panel layer.</summary>
    public static string Top
    {
        get
        {
            Transform layer = PanelManager.instance.transform.Find("Panel");
            return layer.GetChild(layer.childCount - 1).name.Replace("(Clone)", string.Empty);
        }
    }

    public static bool Open(string panel)
    {
        return PanelManager.instance.Paneldict.ContainsKey(panel);
    }

    /// <summary>The tool that the bar shows.</summary>
    public static string Bar
    {
        get { return PanelManager.UIButtonPanelObj.transform.Find("Buttons/Btn_tools").GetComponent<Image>().sprite.name; }
    }

    public static string Tip
    {
        get { return PanelManager.UITextPanelText.text; }
    }
}
