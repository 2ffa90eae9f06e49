/*
 * A game panel whose Init sets its prefab path, layer and group. OnShowing takes the panel's first
 * child as the background and turns on its EventShow child once "smoke" is among the used tools.
 * ShowLastEnd activates LastEnd and moves the panel last among its siblings, so it is drawn over
 * them.
 */
using UnityEngine;

public class Game5Panel_Y : GamePanelBase
{
    private Transform backgroundBack;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "Game5Panel_Y";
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

    //水池的火点着以后显示
    public void InitStates()
    {
        if (VarManager.GetInstance().GetUsedTools().Contains("smoke"))
        {
            backgroundBack.Find("EventShow").gameObject.SetActive(true);
        }
    }

    //到医院的结局
    public void ShowLastEnd()
    {
        panel.transform.Find("LastEnd").gameObject.SetActive(true);
        panel.transform.SetAsLastSibling();
    }
}
