/*
 * Drives one scene panel. On showing, it hooks every child of the EventButtons container to one
 * click handler that switches on the clicked object's name. It then restores the visuals from the
 * used-tool list and from event results. Clicks open neighbouring panels, spend the hammer to
 * break the glass door in two stages, or spend the pipe. Once both tools are used, the pipe button
 * leads to the Game6/Game7 panels or to the next scene. InitEvent must run before InItShowState
 * and InitTime, because both read the transforms it caches.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game3Panel_Y : GamePanelBase
{
    /// <summary>
    /// Counts clicks on the glass door. Because it is static, every instance shares it, and nothing
    /// in this class resets it, so reopening the panel does not repeat the first stage.
    /// </summary>
    public static int clickTimes =0;
    private Transform backgroundBack;

    /// <summary>
    /// The glass door button, the pipe button and the clock image under EventShow, cached by
    /// InitEvent for the state-restore methods and the click handler.
    /// </summary>
    private Transform needInitObj;
    private Transform needInitObj2;
    private Transform needInitObj3;
    public Game3Panel_Y()
    {
    }

    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game3Panel_Y";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameY;
    }

    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
        InItShowState();
    }

    private void InitEvent()
    {
        // The first child of the panel is the background; its DOTweenAnimation is restarted on
        // each glass-door hit.
        backgroundBack = panel.transform.GetChild(0);
        var buttons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject buttonobj = buttons.GetChild(i).gameObject;

            // onClick is assigned, not added to, so calling InitEvent again on a later OnShowing
            // replaces the handler instead of stacking a second one.
            EventTrigger.Get(buttonobj).onClick = OnEventBtnClick;
        }

        needInitObj = buttons.Find("glassdoor");
        needInitObj2 = buttons.Find("EventBtn_glassdoor2");
        // The clock image is the first grandchild of EventShow.
        needInitObj3 = backgroundBack.Find("EventShow").GetChild(0).GetChild(0);
    }

  
    

    private void InItShowState()
    {
        // Reapplies consumed tools so a reopened panel shows the broken door with clicks disabled,
        // and shows the pipe with its two animations playing, matching what the click handler did.
        if (VarManager.GetInstance().GetUsedTools().Contains("hammer"))
        {
            needInitObj.GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName("glassdoor");
            needInitObj.GetComponent<Image>().raycastTarget = false;
        }
        if (VarManager.GetInstance().GetUsedTools().Contains("pipe"))
        {
            needInitObj2.GetChild(0).gameObject.SetActive(true);
            needInitObj2.GetChild(1).GetComponent<DOTweenAnimation>().DOPlay();
            needInitObj2.GetChild(2).GetComponent<DOTweenAnimation>().DOPlay();
        }

        InitTime();
    }

    public void InitTime()
    {
        // The clock sprite follows the "violetcolor" event result: "time2" when it is set, "time1"
        // otherwise.
        if (VarManager.GetEventResult("violetcolor"))
        {
            needInitObj3.GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName("time2");
        }
        else
        {
            needInitObj3.GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName("time1");
        }
    }

    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "EventBtn_door":
                // The door and exit buttons open their panel with a delay and set the shared
                // SceneJ flag, which Game4Panel_Y requires before it opens any of its sub-panels.
                PanelManager.instance.OpenDelayPanel<Game4Panel_Y>();
                UIButtonPanel.SceneJ = true;
                break;
            case "EventBtn_exit":
                PanelManager.instance.OpenDelayPanel<Game5Panel_Y>();
                UIButtonPanel.SceneJ = true;
                break;
            case "glassdoor":
                Debug.Log(PlayerPrefs.GetInt("hammer_tool"));
                // The hammer is checked through a nonzero PlayerPrefs value here; without it, only
                // the ZM3 text is shown.
                if (PlayerPrefs.GetInt("hammer_tool")!=0)
                {
                    // The clickTimes==1 test comes before the ==0 increment. So the first click
                    // only shows the crack (child 0) and sets the count to 1, and the second click
                    // hides the crack, breaks the door and spends the hammer. With the tests
                    // reversed, one click would run both stages. Further clicks never arrive,
                    // because raycastTarget is switched off.
                    if (clickTimes==1)
                    {
                        obj.transform.GetChild(0).gameObject.SetActive(false);
                        backgroundBack.GetComponent<DOTweenAnimation>().DORestart();
                        obj.GetComponent< Image>().raycastTarget = false;
                        UIButtonPanel.uiButtonPanel.RemoveTool("hammer");
                        // The broken-door sprite is looked up by the button's own name,
                        // "glassdoor", the same sprite InItShowState applies.
                        obj.GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName(obj.name);
                        AudioManager.instance.SoundPlay("glass", 1);
                        VarManager.RemoveHint("hint0");
                    }
                      if (clickTimes ==0)
                    {
                        clickTimes++;
                        obj.transform.GetChild(0).gameObject.SetActive(true);
                        backgroundBack.GetComponent<DOTweenAnimation>().DORestart();
                    }



                }
                else
                {
                    PanelManager.instance.ShowText(LocalizationText.GetText("ZM3"),0);
                }
                break;
            case "EventBtn_glassdoor2":
                Debug.Log(VarManager.GetEventResult("pipe"));
                // With the pipe tool held, it is spent, hint3 is cleared, and the pipe pieces are
                // shown and animated exactly as InItShowState restores them.
                if (VarManager.GetEventResult("pipe_tool"))
                {
                    UIButtonPanel.uiButtonPanel.RemoveTool("pipe");
                    VarManager.RemoveHint("hint3");
                    obj.transform.GetChild(0).gameObject.SetActive(true);
                    obj.transform.GetChild(1).GetComponent<DOTweenAnimation>().DOPlay();
                    obj.transform.GetChild(2).GetComponent<DOTweenAnimation>().DOPlay();
                }
                else
                {
                    // Without the pipe tool, the button gives the ZM4 text if the pipe was never
                    // used; once it has been used, the button becomes a passage.
                    if (!VarManager.GetInstance().GetUsedTools().Contains("pipe"))
                    {
                        PanelManager.instance.ShowText(LocalizationText.GetText("ZM4"), 0);
                    }
                    else
                    {
                        // The Game6 route needs the hammer used as well and GameRoot.cd true.
                        // Clearing cd makes later clicks fall through to NextScene until something
                        // sets it true again.
                        if (VarManager.GetInstance().GetUsedTools().Contains("hammer")&&GameRoot.cd)//到game6
                        {

                            GameRoot.cd = false;

                            PanelManager.instance.OpenDelayPanel<Game7Panel_Y>();
                            PanelManager.instance.OpenDelayPanel<Game6Panel_Y>();
                            // Invoke calls EnterGame6 by name after 0.61 seconds instead of during
                            // this click.
                            Invoke("EnterGame6", 0.61f);
                        }
                        else
                        {
                            UIButtonPanel.uiButtonPanel.NextScene();
                        }
                     
                    }
                   
                }


                break;
        }
    }

    private void EnterGame6()
    {
        // Updates the navigation history: it drops the top of the right stack and pushes the panel
        // named by CurrentPanelName onto the left stack. Only then does it rename the current
        // panel to Game6Panel_Y, so the push must read the name before it is overwritten.
        PanelMemoryRight.Pop();
        PanelMemoryLeft.Push(PanelManager.instance.Paneldict[PanelBase.CurrentPanelName]);
        CurrentPanelName = "Game6Panel_Y";
    }
}
