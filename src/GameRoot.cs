/*
 * On Start, opens Game3Panel_Y, Game2Panel_Y, Game1Panel_J1 and MainPanel through PanelManager, in
 * that order and each with an empty string. PanelManager.instance must already be set by then.
 */
using UnityEngine;

/// <summary>
/// 游戏入口，挂在Canvas上
/// </summary>
public class GameRoot : MonoBehaviour
{
    //进入Game6的跳转只走一次
    public static bool cd = true;
    //血迹
    public GameObject xue;

    void Start()
    {
        //先加载场景，Game1Panel_J1在右栈最上面，最后打开主菜单
        PanelManager.instance.OpenPanel<Game3Panel_Y>(string.Empty);
        PanelManager.instance.OpenPanel<Game2Panel_Y>(string.Empty);
        PanelManager.instance.OpenPanel<Game1Panel_J1>(string.Empty);
        PanelManager.instance.OpenPanel<MainPanel>(string.Empty);
    }
}
