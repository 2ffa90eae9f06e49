/*
 * Handles a scene with a tap switch, a pool and a flame, dispatching clicks on EventButtons
 * children by name. The switch toggles the running-water button and a looping water sound. The
 * water button, reachable only while the tap runs, swaps the cup tool for water. The pool first
 * takes the smoke tool with the tap off, then the lighter to start a fire, which a later switch
 * click puts out. Three private flags track these steps per instance, while static OpenWater
 * exposes the tap state to Game4Panel_Y.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game4Panel_J2 : GamePanelBase
{
    public static bool Fire;
    private Transform backgroundBack;
    /// <summary>
    /// True while the tap is on; Game4Panel_Y reads it when opening this panel to restart the
    /// looping water sound.
    /// </summary>
    public static bool OpenWater = false;
    /// <summary>
    /// True from placing the smoke until lighting it; while true, the switch refuses to toggle.
    /// </summary>
    private bool pool;
    /// <summary>
    /// True while the tap is off, which is the starting state.
    /// </summary>
    private bool show = true;
    /// <summary>
    /// Set after lighting; from then on, every switch click also puts the fire out.
    /// </summary>
    private bool water;

    public Game4Panel_J2()
    {
    }

    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game4Panel_J2";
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

        // On reopening, the fourth child of EventButtons is shown again under the same rule the
        // pool case uses: smoke used, and gj3 neither held nor used.
        if (VarManager.GetInstance().GetUsedTools().Contains("smoke") &&
            !VarManager.GetInstance().GetTools().Contains("gj3") &&
            !VarManager.GetInstance().GetUsedTools().Contains("gj3"))
            backgroundBack.Find("EventButtons")
                .GetChild(3)
                .gameObject.SetActive(true);
    }

    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "EventBtn_switch":
                // While unlit smoke sits in the pool, the tap cannot be used: ZM8 is shown and
                // nothing toggles.
                if (pool)
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM8"), 0);
                    return;
                }
                if (show)
                {
                    show = false;
                    backgroundBack.Find("EventButtons")
                        .Find("EventBtn_water")
                        .gameObject.SetActive(true);
                    obj.transform.GetChild(1).GetComponent<DOTweenAnimation>().DOPlayForward();
                    AudioManager.instance.SoundPlay("water", 1f, true);
                    OpenWater = true;
                }
                else
                {
                    show = true;
                    backgroundBack.Find("EventButtons")
                        .Find("EventBtn_water")
                        .gameObject.SetActive(false);
                    obj.transform.GetChild(1).GetComponent<DOTweenAnimation>().DOPlayBackwards();
                    AudioManager.instance.SoundStop("water");
                    OpenWater = false;
                }
                //条件1 加上有水
                if (water)
                {
                    //关掉火
                    backgroundBack.Find("EventShow").gameObject.SetActive(false);
                    // After lighting, the switch click in either direction hides all of EventShow
                    // and stops the fire sound.
                    AudioManager.instance.SoundStop("fire");
                }
                break;
            case "EventBtn_water":
                //条件1 加上有杯子 去除cup状态工具 
                if (VarManager.GetEventResult("cup_tool"))
                {
                    //对话隐藏
                    VarManager.RemoveHint("hint6");
                    // Only reachable while the tap is on, since the switch activates this button.
                    // Water is taken by name and the cup tool is spent.
                    UIButtonPanel.uiButtonPanel.GetToolFromScene("water");
                    UIButtonPanel.uiButtonPanel.RemoveTool("cup");
                }

                break;
            case "EventBtn_pool":
                // Placing the smoke needs the tap off, otherwise ZM8 is shown. The return after
                // placing stops the lighter branch from also running in the same click.
                if (VarManager.GetEventResult("smoke_tool") && !pool)
                {
                    if (!show)
                    {
                        PanelManager.instance.ShowText(LocalizationText.GetText("ZM8"), 0);
                        return;
                    }
                    if (!VarManager.GetInstance().GetTools().Contains("gj3") &&
                        !VarManager.GetInstance().GetUsedTools().Contains("gj3"))
                        backgroundBack.Find("EventButtons")
                            .GetChild(3)
                            .gameObject.SetActive(true);
                    backgroundBack.Find("EventShow").GetChild(0).gameObject.SetActive(true);
                    pool = true;
                    return;
                }
                // Lighting shows the second EventShow child, loops the fire sound and spends the
                // smoke. Resetting pool frees the switch again, and setting water lets that switch
                // put the fire out.
                if (VarManager.GetEventResult("lighter_tool") && pool)
                {
                    backgroundBack.Find("EventShow").GetChild(1).gameObject.SetActive(true);
                    VarManager.RemoveHint("hint14");
                    pool = false;
                    water = true;
                    //开火音效
                    AudioManager.instance.SoundPlay("fire", 1f, true);
                    UIButtonPanel.uiButtonPanel.RemoveTool("smoke");

                    // Asks a Game5Panel_Y component on this same object to refresh. Any exception,
                    // such as calling on a null result when no such component exists, is caught
                    // and ignored, so the lighting still completes.
                    try
                    {
                        transform.GetComponent<Game5Panel_Y>().InitStates();
                    }
                    catch (System.Exception)
                    {
                    }
                }
                break;

            case "gj3":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
        }
    }
}
