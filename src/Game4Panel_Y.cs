/*
 * Acts as a hub for the four Game4 sub-panels, each opened with a delay by one EventButtons child,
 * but only while UIButtonPanel.SceneJ is set. Game3Panel_Y sets that flag on its door and exit
 * clicks. The washbasin, ventilator and cs buttons also require the "writecolor" or "violetcolor"
 * event result, and otherwise show ZM1. Every successful open sets SceneJ2 and stores
 * "Game4Panel_Y" in TempPanelName.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Game4Panel_Y : GamePanelBase
{
    private Transform backgroundBack;

    public Game4Panel_Y()
    {
    }


    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game4Panel_Y";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;

    }

    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
    }

    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        var buttons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject buttonobj = buttons.GetChild(i).gameObject;

            EventTrigger.Get(buttonobj).onClick = OnEventBtnClick;
        }




    }
    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "EventBtn_window":
                // The window has no colour check. When SceneJ is unset, the click does nothing and
                // shows no message.
                if (UIButtonPanel.SceneJ)
                {
                    PanelManager.instance.OpenDelayPanel<Game4Panel_J1>();
                    UIButtonPanel.SceneJ2 = true;
                    Debug.Log(ToString());
                    TempPanelName = "Game4Panel_Y";
                }

                break;
            case "EventBtn_washbasin":
                
                // The colour gate is checked before SceneJ, so ZM1 appears even when SceneJ is
                // unset, while a passed gate with SceneJ unset stays silent.
                if (!VarManager.GetEventResult("writecolor")&&!VarManager.GetEventResult("violetcolor"))
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM1"),0);
                }
                else
                {
                    if (UIButtonPanel.SceneJ)
                    {
                        PanelManager.instance.OpenDelayPanel<Game4Panel_J2>();
                        UIButtonPanel.SceneJ2 = true;
                        // Game4Panel_J2 starts its water loop only from its own switch click, so
                        // the tap state saved in its static OpenWater is replayed here when that
                        // panel is opened with the tap still on.
                        if (Game4Panel_J2.OpenWater)

                        {
                            AudioManager.instance.SoundPlay("water",1,true);
                        }
                        Debug.Log(ToString());
                        TempPanelName = "Game4Panel_Y";
                    }
                }
                break;
            case "EventBtn_ventilator":
                // Uses the same colour gate and SceneJ check as the washbasin, leading to
                // Game4Panel_J3.
                if (!VarManager.GetEventResult("writecolor")&&!VarManager.GetEventResult("violetcolor"))
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM1"),0);
                }
                else

                {
                    if (UIButtonPanel.SceneJ)
                    {
                        PanelManager.instance.OpenDelayPanel<Game4Panel_J3>();
                        UIButtonPanel.SceneJ2 = true;
                        Debug.Log(ToString());
                        TempPanelName = "Game4Panel_Y";
                    }
                }
               
                break;
            case "EventBtn_cs":
                // Uses the same colour gate and SceneJ check as the washbasin, leading to
                // Game4Panel_J4.
                if (!VarManager.GetEventResult("writecolor")&&!VarManager.GetEventResult("violetcolor"))
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM1"),0);
                }
                else

                {
                    if (UIButtonPanel.SceneJ)
                    {
                        PanelManager.instance.OpenDelayPanel<Game4Panel_J4>();
                        UIButtonPanel.SceneJ2 = true;
                        Debug.Log(ToString());
                        TempPanelName = "Game4Panel_Y";
                    }
                }
               
                break;
        }
    }
}
