/*
 * Serves the title menu. InItEvent binds every child of Buttons, and the store and setting buttons
 * open delayed panels. Start plays a sound, closes this panel over one second and, 0.7 seconds
 * later, reopens the panel named in CurrentPanelName with the button bar shown. mainEnterSetting
 * tells SettingPanel to come back here on continue.
 */
using UnityEngine;

public class MainPanel : UIPanelBase
{
    public static bool mainEnterSetting = false;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "MainPanel";
        panelLayer = PanelManager.PanelLayer.Main;
        panelType = PanelManager.PanelType.UIType;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
    }

    public override void InItEvent()
    {
        Transform buttons = panel.transform.Find("Buttons");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject obj = buttons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnButtonsClick;
        }
    }

    public override void OnButtonsClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Btn_store":
                PanelManager.instance.OpenDelayPanel<StorePanel>(string.Empty, 0.3f);
                AudioManager.instance.SoundPlay("buy");
                break;
            case "Btn_setting":
                PanelManager.instance.OpenDelayPanel<SettingPanel>(string.Empty, 0.3f);
                AudioManager.instance.SoundPlay("set");
                mainEnterSetting = true;
                break;
            case "Btn_start":
                // Invoke finds StartGame by its name as a string, so renaming that method needs
                // this string changed too.
                Invoke("StartGame", 0.7f);
                AudioManager.instance.SoundPlay("start");
                Close(1f);
                break;
        }
    }

    private void StartGame()
    {
        if (CurrentPanelName == "Game1Panel_J1")
        {
            GetComponent<Game1Panel_J1>().InitStartEvent();
            // The static once flag lets the first start into Game1Panel_J1 pop PanelMemoryRight a
            // single time per run.
            if (once)
            {
                PanelMemoryRight.Pop();
                once = false;
            }
        }
        if (PanelManager.UIButtonPanelObj != null)
        {
            PanelManager.UIButtonPanelObj.SetActive(true);
        }
        PanelManager.instance.OpenPanelByName(CurrentPanelName, 0.3f, true);
        Debug.Log(PanelMemoryLeft.Count);
    }

    public static bool once = true;
}
