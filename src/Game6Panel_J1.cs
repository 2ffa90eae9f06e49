/*
 * A game panel whose buttons under EventButtons each play their DOTweenAnimation forward when
 * clicked. OnShowing stores the panel in the static instance and wires the buttons. InItPizza
 * rewinds every button's animation and clears Game6Panel_Y.Enter6J1, and it needs OnShowing to
 * have run first, since eventButtons is found there.
 */
using DG.Tweening;
using UnityEngine;

public class Game6Panel_J1 : GamePanelBase
{
    public static Game6Panel_J1 instance;
    private Transform eventButtons;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "Game6Panel_J1";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        instance = this;
        InitEvent();
    }

    private void InitEvent()
    {
        eventButtons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            GameObject obj = eventButtons.GetChild(i).gameObject;
            // Assigning onClick replaces any handler set before, so showing the panel again does
            // not stack handlers.
            EventTrigger.Get(obj).onClick = OnEventBtnClick;
        }
    }

    private void OnEventBtnClick(GameObject obj)
    {
        obj.GetComponent<DOTweenAnimation>().DOPlayForward();
    }

    /// <summary>
    /// 离开时恢复成刚打开的样子
    /// </summary>
    public void InItPizza()
    {
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            eventButtons.GetChild(i).GetComponent<DOTweenAnimation>().DORewind();
        }
        Game6Panel_Y.Enter6J1 = false;
    }
}
