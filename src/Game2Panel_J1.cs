/*
 * Drives a scene panel with a four-digit dial lock, a clothes object that toggles an animation, a
 * pocket that gives two tools in turn, and a map revealed by the lock. Pocket and map progress is
 * saved in PlayerPrefs as 100 under pocket0, pocket1 and map_e. InitImageState re-applies that
 * progress on each show, after InitEvent has found the objects it uses. The dial digits live only
 * in fields and are never saved. Taking the map also tries to refresh a Game6Panel_J3 on the same
 * object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Game2Panel_J1 : GamePanelBase
{
    /// <summary>
    /// Image on the first child of the clothes button; InitImageState sets its sprite from the
    /// pocket flags.
    /// </summary>
    private Image needInitImage;
    private Transform backgroundBack;
    private Transform eventShow;
    private Transform EventButtons;
    /// <summary>
    /// 判断衣服是否滚动
    /// </summary>
    private bool ClothesAnim = true;
    private static Dictionary<string, int> p;
    /// <summary>
    /// Each dial starts at 9, so the first click on a dial shows 0.
    /// </summary>
    private int passward0 = 9;
    private int passward1 = 9;
    private int passward2 = 9;
    private int passward3 = 9;
    public override void Init(params object[] args)
    {
        base.Init(args);
        //修改基类的字段
        panelPath += "Game2Panel_J1";
        panelLayer = PanelManager.PanelLayer.Panel;
        // The panel is placed in the GameJ group, not GameY like the panels that lead here.
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    public override void OnShowing()
    {
        base.OnShowing();
        // InitEvent must run before InitImageState, because it assigns needInitImage and
        // EventButtons.
        InitEvent();
        ToolShowAndHide();
        InitImageState();
    }
    /// <summary>
    /// 初始化口袋中的物体状态。
    /// </summary>
    private void InitImageState()
    {
        // The pocket1 sprite is only considered when pocket0 is set, matching the click order in
        // which pocket1 is written only after pocket0.
        if (PlayerPrefs.GetInt(VarManager.EVENT_POCKET0) != 0)
        {
            Debug.Log("图片"+ VarManager.EVENT_POCKET0);
            needInitImage.sprite = ResourceManager.GetInstance().GetSpriteByName("pocket0");
            if (PlayerPrefs.GetInt(VarManager.EVENT_POCKET1) != 0)
            {
                needInitImage.sprite = ResourceManager.GetInstance().GetSpriteByName("pocket1");
            }
        }
        // The map was already taken, so its child 0 is hidden again on this show.
        if (VarManager.GetEventResult(VarManager.EVENT_MAP))
        {
            EventButtons.Find("map").GetChild(0).gameObject.SetActive(false);
        }
    }
    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        eventShow = backgroundBack.Find("EventShow");
        EventButtons = backgroundBack.Find("EventButtons");
        // EVENT_BTN_HEAD_NAME is "EventButtons", so this is the same transform as the EventButtons
        // field.
        Transform eventButtons = panel.transform.GetChild(0).Find(VarManager.EVENT_BTN_HEAD_NAME);
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            GameObject obj = eventButtons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnEventBtnClick;
        }
        //注意当前游戏的工具和当前场景的拥有的组件
        GameObject cl = eventButtons.Find("clothes").GetChild(0).gameObject;
        EventTrigger.Get(cl).onClick = OnEventBtnClick;
        needInitImage = cl.GetComponent<Image>();
    }
    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "needle":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "passward0":
                // Each dial steps 0 to 9 and wraps: 9 goes to 10 and is reset to 0. After every
                // change the label is updated and the full code is checked.
                passward0++;
                if (passward0 > 9)
                {
                    passward0 = 0;
                }
                eventShow.Find(obj.name).GetComponent<Text>().text = passward0.ToString();
                SurePassward();
                break;
            case "passward1":
                passward1++;
                if (passward1 > 9)
                {
                    passward1 = 0;
                }
                eventShow.Find(obj.name).GetComponent<Text>().text = passward1.ToString();
                SurePassward();
                break;
            case "passward2":
                passward2++;
                if (passward2 > 9)
                {
                    passward2 = 0;
                }
                eventShow.Find(obj.name).GetComponent<Text>().text = passward2.ToString();
                SurePassward();
                break;
            case "passward3":
                passward3++;
                if (passward3 > 9)
                {
                    passward3 = 0;
                }
                eventShow.Find(obj.name).GetComponent<Text>().text = passward3.ToString();
                SurePassward();
                break;
            case "clothes":
                if (ClothesAnim)
                {
                    ClothesAnim = false;
                    // The flag flips on every click, so clicking during a play reverses the tween
                    // from its current point.
                    obj.GetComponent<DOTweenAnimation>().DOPlayForward();
                }
                else
                {
                    ClothesAnim = true;
                    obj.GetComponent<DOTweenAnimation>().DOPlayBackwards();
                }
                break;
            case "pocket":
                // The first click shows sprite "pocket0" (obj.name + 0) and gives the lighter; the
                // second shows "pocket1" and gives the smoke; later clicks do nothing. The sprite
                // names depend on this object being named "pocket".
                if (PlayerPrefs.GetInt(VarManager.EVENT_POCKET0) == 0)
                {
                    obj.GetComponent<Image>().sprite =
                        ResourceManager.GetInstance().
                        GetSpriteByName(obj.name + 0);
                    UIButtonPanel.uiButtonPanel.GetToolFromScene(VarManager.LIGHTER);
                    PlayerPrefs.SetInt(VarManager.EVENT_POCKET0, 100);
                }
                else if (PlayerPrefs.GetInt(VarManager.EVENT_POCKET1) == 0)
                {
                    obj.GetComponent<Image>().sprite = ResourceManager.GetInstance().
                        GetSpriteByName(obj.name + 1);
                    UIButtonPanel.uiButtonPanel.GetToolFromScene(VarManager.SMOKE);
                    PlayerPrefs.SetInt(VarManager.EVENT_POCKET1, 100);
                }
                break;
            case "map":
                // Once map_e is set, further clicks return at once.
                if (VarManager.GetEventResult(VarManager.EVENT_MAP))
                {
                    return;
                }
                UIButtonPanel.uiButtonPanel.GetToolFromScene("map");
                PlayerPrefs.SetInt(VarManager.EVENT_MAP, 100);
                EventButtons.Find("map").GetChild(0).gameObject.SetActive(false);
                // GetComponent returns null when no Game6Panel_J3 is on this object; the resulting
                // exception is caught and only logged.
                try
                {
                    transform.GetComponent<Game6Panel_J3>().InitStates();
                }
                catch (System.Exception)
                {
                    Debug.Log("未初始化");
                }
                
                break;
        }
    }
    private void SurePassward()
    {
        // Shows the map button only when all four digits match; nothing is saved, and the button
        // stays active even if the dials are turned afterwards.
        if (passward0 == VarManager.PASSWARD0 && passward1 == VarManager.PASSWARD1 && passward2 == VarManager.PASSWARD2 && passward3 == VarManager.PASSWARD3)
        {
            EventButtons.Find("map").gameObject.SetActive(true);
        }
    }
}
