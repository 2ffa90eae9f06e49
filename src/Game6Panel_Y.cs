/*
 * Drives the scene view for level six. On each show it binds a click handler to every child of the
 * EventButtons container. Each recognized button name then either opens one of three close-up
 * panels after a 0.3 second delay, marking the UI button bar as being in a close-up, or moves on
 * to the next scene.
 */
using DG.Tweening;
using UnityEngine;

public class Game6Panel_Y : GamePanelBase
{
    private Transform backgroundBack;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        // Appends the prefab name to the prefix panelPath already holds after base.Init.
        panelPath = panelPath + "Game6Panel_Y";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameY;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
    }

    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        Transform eventButtons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            GameObject obj = eventButtons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnEventBtnClick;
        }
    }

    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "EventBtn_rice":
                PanelManager.instance.OpenDelayPanel<Game6Panel_J1>(string.Empty, 0.3f);
                UIButtonPanel.SceneJ = true;
                // Enter6J1 is static, so it stays true across panel instances once the rice
                // close-up has been opened; nothing in this class resets it.
                Enter6J1 = true;
                break;
            case "EventBtn_clothleft":
                PanelManager.instance.OpenDelayPanel<Game6Panel_J3>(string.Empty, 0.3f);
                UIButtonPanel.SceneJ = true;
                break;
            case "EventBtn_clothright":
                PanelManager.instance.OpenDelayPanel<Game6Panel_J2>(string.Empty, 0.3f);
                UIButtonPanel.SceneJ = true;
                break;
            case "door":
                UIButtonPanel.uiButtonPanel.NextScene();
                break;
        }
    }

    public static bool Enter6J1 = false;
}
