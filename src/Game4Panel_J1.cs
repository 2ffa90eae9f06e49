/*
 * Handles a window scene where the water tool can be set at the window. Clicks on EventButtons
 * children pick up the key or the water, or spend the water tool on the window. InitStates
 * rebuilds the view from the "cuptowindow", "writecolor" and "violetcolor" event results.
 * OnShowing calls InitEvent before InitStates, because InitStates reads ButtonTrans and ShowTrans,
 * which InitEvent caches.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Game4Panel_J1 : GamePanelBase
{
    private Transform backgroundBack;
    private Transform ButtonTrans;
    private Transform ShowTrans;

    public Game4Panel_J1()
    {
    }


    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath += "Game4Panel_J1";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    public override void OnShowing()
    {
        base.OnShowing();
        ToolShowAndHide();
        InitEvent();
        InitStates();
    }

    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        ButtonTrans = backgroundBack.Find("EventButtons");
        ShowTrans = backgroundBack.Find("EventShow");

        var buttons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject buttonobj = buttons.GetChild(i).gameObject;

            EventTrigger.Get(buttonobj).onClick = OnEventBtnClick;
        }
    }

    //记录当前状态
    public void InitStates()
    {
        // When "cuptowindow" is recorded, the water object is shown and the window tween played
        // forward. EventShow is shown only while neither colour result is set.
        if (VarManager.GetEventResult("cuptowindow"))
        {
            Debug.Log(ShowTrans);
            if (VarManager.GetEventResult("writecolor") || VarManager.GetEventResult("violetcolor"))
            {
                ShowTrans.gameObject.SetActive(false);
            }
            else
            {
                ShowTrans.gameObject.SetActive(true);
          
            }
            ButtonTrans.Find("water").gameObject.SetActive(true);
            ButtonTrans.Find("window").GetComponent<DOTweenAnimation>().DOPlayForward();
        }
    }

    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "key":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj.gameObject);

                break;
            case "window":
                //验证水 消耗水 记录状态
                if (VarManager.GetEventResult("water_tool"))
                {
                    // Records the placement under the PlayerPrefs key "cuptowindow"; the water
                    // case below deletes that key again.
                    PlayerPrefs.SetInt("cuptowindow", 100);
                    // DOKill stops any bounce tween still running on this RectTransform before the
                    // placed-window animation plays forward.
                    obj.GetComponent<RectTransform>().DOKill();
                    obj.GetComponent<DOTweenAnimation>().DOPlayForward();
                    VarManager.RemoveHint("hint13");
                    UIButtonPanel.uiButtonPanel.RemoveTool("water");
                    Debug.Log(ButtonTrans);
                    ButtonTrans.Find("water").gameObject.SetActive(true);
                    if (!VarManager.GetEventResult("writecolor") && !VarManager.GetEventResult("violetcolor"))
                    {
                        ShowTrans.gameObject.SetActive(true);
                    }

                }

                // The bounce runs only when GetEventResult("cuptowindow") is false, for example a
                // click without the water tool. The window rises to anchored y 20 over 0.2 s, then
                // drops to -113 over 0.5 s. The DOKill first stops an unfinished bounce so fast
                // clicks do not overlap.
                if (VarManager.GetEventResult("cuptowindow"))
                {
                }
                else
                {
                    //上下弹起下去特效 待机
                    obj.GetComponent<RectTransform>().DOKill();
                    obj.GetComponent<RectTransform>().DOAnchorPosY(20, 0.2f).OnComplete(() =>
                    {
                        obj.GetComponent<RectTransform>().DOAnchorPosY(-113, 0.5f);
                    });

                }


                break;
            case "water":
                // Taking the water back is skipped while UIButtonPanel reports isUsed. Otherwise
                // it undoes the window case: it clears the record, picks up the water, rewinds the
                // window tween and hides EventShow.
                if (!UIButtonPanel.uiButtonPanel.isUsed)
                {
                    PlayerPrefs.DeleteKey("cuptowindow");
                    UIButtonPanel.uiButtonPanel.GetToolFromScene(obj.gameObject);
                    ButtonTrans.Find("window").GetComponent<DOTweenAnimation>().DOPlayBackwards();
                    ShowTrans.gameObject.SetActive(false);
                }
                break;
        }
    }
}
