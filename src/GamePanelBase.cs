/*
 * Base class for main game-scene panels. Init marks each one as game type, so PanelBase.OnShowing
 * can push it onto the navigation stack. ToolShowAndHide hides pickup buttons for tools already
 * taken or used.
 */
using UnityEngine;

/// <summary>
/// 游戏场景主场景Panel基类
/// </summary>
public class GamePanelBase : PanelBase
{
    public override void Init(params object[] args)
    {
        base.Init(args);
        this.panelType = PanelManager.PanelType.GameType;
    }

    public override void OnShowing()
    {
        base.OnShowing();
    }

    /// <summary>
    /// 道具的显示系统
    /// 拿过的道具和用过的道具都不再显示
    /// </summary>
    public virtual void ToolShowAndHide()
    {
        Transform EventTransform = this.panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < EventTransform.childCount; i++)
        {
            // A button matches by its GameObject name, so that name must equal the tool's entry in
            // either VarManager list.
            if (VarManager.GetInstance().GetTools().Contains(EventTransform.GetChild(i).name) || VarManager.GetInstance().GetUsedTools().Contains(EventTransform.GetChild(i).name))
            {
                EventTransform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
