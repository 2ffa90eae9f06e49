/*
 * A game panel that, each time it is shown, takes its first child as the background. It turns on
 * that background's EventShow child when the EVENT_MAP result is true, and never turns it off.
 */
using UnityEngine;

public class Game6Panel_J3 : GamePanelBase
{
    private Transform backgroundBack;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "Game6Panel_J3";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        backgroundBack = panel.transform.GetChild(0);
        InitStates();
    }

    //拿到地图以后显示
    public void InitStates()
    {
        if (VarManager.GetEventResult(VarManager.EVENT_MAP))
        {
            backgroundBack.Find("EventShow").gameObject.SetActive(true);
        }
    }
}
