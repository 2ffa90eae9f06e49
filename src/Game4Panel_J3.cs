/*
 * Handles a scene with three clickable objects. The screwdriver and pipe are taken straight into
 * the tool bar. The switch needs the key tool: it then clears hint2, takes the sprite named after
 * itself and stops catching clicks, and without the key the ZM2 text is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game4Panel_J3:GamePanelBase
{
    private Transform backgroundBack;

    public Game4Panel_J3()
    {
    }


    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game4Panel_J3";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;

    }

    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
        // Unlike Game4Panel_J1, ToolShowAndHide runs here after the click handlers are hooked.
        ToolShowAndHide();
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

            case "screwdriver":

              
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "pipe":
             
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;

            case "switch":
                if (VarManager.GetEventResult("key_tool"))
                {
                    VarManager.RemoveHint("hint2");
                    // Turning off raycastTarget makes the switch a one-time action; the key tool
                    // is checked but not removed.
                    obj.GetComponent<Image>().raycastTarget = false;
                    obj.GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName(obj.name);
                }
                else
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM2"), 0);
                }
                break;
        }
    }
}
