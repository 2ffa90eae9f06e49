/*
 * Drives a box scene panel with two side buttons, a box, a hammer pickup and a back button. Each
 * side button works once: it restarts a named tween on the box's first child, snaps that child up
 * to the current distance, hides itself and raises distance by 10. Once both sides are used,
 * clicking the box opens Game2Panel_J1 and sets UIButtonPanel.SceneJ. The flags and distance are
 * instance fields only and are not saved to PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Game2Panel_Y : GamePanelBase
{
    private Transform box;
    private Transform backgroundBack;
    private bool onceLeft = true;
    private bool onceRight = true;
    /// <summary>
    /// Raised from 5 to 15 after one side and to 25 after both; the box only opens at 25 or more,
    /// so both sides are required in either order.
    /// </summary>
    private float distance = 5;
    public override void Init(params object[] args)
    {
        base.Init(args);
        //修改基类的字段
        panelPath += "Game2Panel_Y";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameY;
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
        // Found under the EventButtons container, so the box is also bound by the loop below.
        box = backgroundBack.Find(VarManager.EVENT_BTN_HEAD_NAME).Find("box");
        Transform eventButtons = panel.transform.GetChild(0).Find(VarManager.EVENT_BTN_HEAD_NAME);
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
            case "hammer":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "event_boxleft":
                if (onceLeft)
                {
                    onceLeft = false;
                    box.GetChild(0).GetComponent<DOTweenAnimation>().DORestartById("left");
                    // Zero duration makes this an instant jump: the first side used places the
                    // child at 5, the second at 15.
                    box.GetChild(0).DOLocalMoveY(distance, 0);
                    obj.SetActive(false);
                    distance += 10;
                }
                break;
            case "event_boxright":
                if (onceRight)
                {
                    onceRight = false;
                    box.GetChild(0).GetComponent<DOTweenAnimation>().DORestartById("right");
                    box.GetChild(0).DOLocalMoveY(distance, 0);
                    obj.SetActive(false);
                    distance += 10;
                }
                break;
            case "box":
                if (distance >= 25)
                {
                    // Opens after a 0.3 s delay.
                    PanelManager.instance.OpenDelayPanel<Game2Panel_J1>(string.Empty, 0.3f);
                    UIButtonPanel.SceneJ = true;
                }
                break;
            case "game1j":
                // Returns to the previous scene through UIButtonPanel.
                UIButtonPanel.uiButtonPanel.LastScene();
                break;
        }
    }

}
