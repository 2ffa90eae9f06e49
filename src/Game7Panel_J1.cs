/*
 * Shows a close-up of a map whose destination buttons unlock from saved progress. OnShowing caches
 * the EventShow and EventButtons transforms in InitEvent before initStates reads them, so that
 * order must hold. Clicking EventShow reveals the buttons when the map_tool event result is set
 * and removes the map tool. Clicking a destination records the arrival in PlayerPrefs once and
 * plays a scene transition.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Game7Panel_J1 : GamePanelBase
{
    private Transform backgroundBack;
    private Transform EventShow;
    private Transform EventButtons;

    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "Game7Panel_J1";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameJ;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        InitEvent();
        initStates();
    }

    public void initStates()
    {
        // This method only switches children on, never off, so anything left active in the prefab
        // stays active; child 0 goes with mapschool and child 1 with mapend.
        if (VarManager.GetEventResult("mapschool"))
            EventButtons.GetChild(0).gameObject.SetActive(true);
        if (VarManager.GetEventResult("mapend"))
            EventButtons.GetChild(1).gameObject.SetActive(true);
        if (VarManager.GetInstance().GetUsedTools().Contains("map"))
            EventButtons.gameObject.SetActive(true);
    }

    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        EventShow = backgroundBack.Find("EventShow");
        EventButtons = backgroundBack.Find("EventButtons");
        Transform eventButtons = panel.transform.GetChild(0).Find("EventButtons");
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            GameObject obj = eventButtons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnEventBtnClick;
        }
        EventTrigger.Get(EventShow.gameObject).onClick = OnShowMap;
    }

    private void OnShowMap(GameObject obj)
    {
        if (VarManager.GetEventResult("map_tool"))
        {
            EventButtons.gameObject.SetActive(true);
            UIButtonPanel.uiButtonPanel.RemoveTool("map");
        }
    }

    private void OnEventBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "school":
                if (!VarManager.GetEventResult("arrivedschool"))
                {
                    // Stores the arrival in PlayerPrefs under the same key whose event result
                    // guards this branch.
                    PlayerPrefs.SetInt("arrivedschool", 100);
                    PanelManager.instance.EnterSceneAnimation2();
                    // Refreshing the Game6Panel_J2 states throws when that component is not on
                    // this object, because GetComponent then returns null; the catch only logs a
                    // message, so the arrival that was just stored still stands.
                    try
                    {
                        GetComponent<Game6Panel_J2>().initStates();
                    }
                    catch (System.Exception)
                    {
                        Debug.Log("还未初始化");
                    }
                }
                break;
            case "hospital":
                if (!VarManager.GetEventResult("arrivedhos"))
                {
                    PlayerPrefs.SetInt("arrivedhos", 100);
                    PanelManager.instance.EnterSceneAnimation2();
                    // The hospital path opens Game5Panel_Y and then calls ShowLastEnd on that
                    // component found on this same object.
                    PanelManager.instance.OpenPanel<Game5Panel_Y>(string.Empty);
                    GetComponent<Game5Panel_Y>().ShowLastEnd();
                }
                break;
        }
    }
}
