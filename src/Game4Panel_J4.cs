/*
 * Handles a scene with two pickups. gj0 is taken directly. gj1 can be taken only while the fork
 * tool is held, which also clears hint9; otherwise the ZM6 text is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game4Panel_J4:GamePanelBase
{
    private Transform backgroundBack;
    
    public Game4Panel_J4()
    {
    }
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game4Panel_J4";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
        ToolShowAndHide();

    }
    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        var buttons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject buttonobj = buttons.GetChild(i).gameObject;

            // Every child of EventButtons gets the same handler; a child whose name matches no
            // case does nothing when clicked.
            EventTrigger.Get(buttonobj).onClick = OnEventBtnClick;
        }
        

    }
    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "gj0":

                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "gj1" :
                // The fork is only checked here, not removed, so it stays in the tool bar after
                // gj1 is taken.
                if (VarManager.GetEventResult("fork_tool"))
                {
                    
                    UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                    VarManager.RemoveHint("hint9");
                }
                else
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM6"),0);
                }
                break;
        }
    }
}
