/*
 * Runs the level-seven scene view, where a switch toggles a set of tweened objects under
 * EventShow. On show it binds every EventButtons child, then restores the switch: if gj3 is among
 * the used tools, the switch indicator is lit and every EventShow tween plays forward. Clicking
 * the switch while the gj3_tool result is set spends the tool and plays the tweens forward.
 * Clicking again takes gj3 back and plays them backwards.
 */
using DG.Tweening;
using UnityEngine;

public class Game7Panel_Y : GamePanelBase
{
    private Transform backgroundBack;
    private Transform EventShow;
    private Transform EventButtons;

    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "Game7Panel_Y";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameY;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
        initStates();
        ToolShowAndHide();
    }

    private void initStates()
    {
        if (VarManager.GetInstance().GetUsedTools().Contains("gj3"))
        {
            // The lit indicator is the first child of the first EventButtons child, the same
            // object the switch click toggles, so the switch must sit first under EventButtons.
            EventButtons.GetChild(0).GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < EventShow.childCount; i++)
            {
                // Each EventShow child must carry a DOTweenAnimation, or GetComponent returns null
                // and this call throws.
                EventShow.GetChild(i).GetComponent<DOTweenAnimation>().DOPlayForward();
            }
        }
    }

    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        EventShow = backgroundBack.Find("EventShow");
        EventButtons = backgroundBack.Find("EventButtons");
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
            case "EventBtn_map":
                PanelManager.instance.OpenDelayPanel<Game7Panel_J1>(string.Empty, 0.3f);
                UIButtonPanel.SceneJ = true;
                break;
            case "knife":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "EventBtn_switch":
                if (VarManager.GetEventResult("gj3_tool"))
                {
                    VarManager.RemoveHint("hint10");
                    UIButtonPanel.uiButtonPanel.RemoveTool("gj3");
                    obj.transform.GetChild(0).gameObject.SetActive(true);
                    for (int i = 0; i < EventShow.childCount; i++)
                    {
                        EventShow.GetChild(i).GetComponent<DOTweenAnimation>().DOPlayForward();
                    }
                }
                else if (VarManager.GetInstance().GetUsedTools().Contains("gj3"))
                {
                    // GetToolFromScene takes the tool name here but the clicked GameObject in the
                    // knife case, so the two calls use different overloads.
                    UIButtonPanel.uiButtonPanel.GetToolFromScene("gj3");
                    obj.transform.GetChild(0).gameObject.SetActive(false);
                    for (int i = 0; i < EventShow.childCount; i++)
                    {
                        EventShow.GetChild(i).GetComponent<DOTweenAnimation>().DOPlayBackwards();
                    }
                }
                break;
        }
    }
}
