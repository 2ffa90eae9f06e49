/*
 * Shows purchased hints and lets the player spend the remaining hint count. OnShowing caches the
 * Show container and the RestNumber text before drawing the count. Every hint display follows the
 * same steps: destroy whatever sits under Show, then instantiate a prefab looked up by name at
 * Show's position. Using a hint buys the next one from VarManager or opens the store when none are
 * left, while last and next step through hint names that VarManager supplies.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HintPanel : UIPanelBase
{
    private Text RestNumber;
    private Transform show;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "HintPanel";
        panelLayer = PanelManager.PanelLayer.Main;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        show = panel.transform.Find("Show");
        RestNumber = panel.transform.Find("RestNumber").GetComponent<Text>();
        InItStates();
    }

    public void InItStates()
    {
        RestNumber.text = VarManager.GetIntEventResult("rest_hint_number").ToString();
    }

    public override void OnButtonsClick(GameObject obj)
    {
        Debug.Log(obj.name);
        switch (obj.name)
        {
            //退出
            case "Btn_exit":
                PanelManager.instance.EnterSceneAnimation();
                Close(0.3f);
                break;
            case "Btn_use":
                Debug.Log(VarManager.GetIntEventResult("rest_hint_number"));
                if (VarManager.GetIntEventResult("rest_hint_number") > 0)
                {
                    // Returns without spending anything once used hints plus hints already held
                    // reach HINT_MAX_NUMBER; for example, with a maximum of 10, 6 used and 4 held,
                    // 6 + 4 >= 10 returns.
                    if(VarManager.GetIntEventResult("used_hint_number")+VarManager.GetInstance().GetHints().Count >= VarManager.HINT_MAX_NUMBER)
                        return;
                    int num = VarManager.GetInstance().BuyHint();
                    // A result of -1 adds the generic hint prefab, leaves the count unchanged and
                    // does not clear what is already under Show. Any other number shows that
                    // numbered prefab, such as 3 giving hint3, and spends one.
                    if (num == -1)
                    {
                        GameObject hintObj = ResourceManager.GetInstance().GetHintObjByName("hint");
                        GameObject.Instantiate(hintObj, show.position, Quaternion.identity, show);
                    }
                    else
                    {
                        for (int i = 0; i < show.childCount; i++)
                        {
                            // Destroy takes effect at the end of the frame, so childCount stays
                            // fixed during the loop and every child is removed.
                            Destroy(show.GetChild(i).gameObject);
                        }
                        GameObject hintObj = ResourceManager.GetInstance().GetHintObjByName("hint" + num);
                        GameObject.Instantiate(hintObj, show.position, Quaternion.identity, show);
                        PlayerPrefs.SetInt("rest_hint_number", VarManager.GetIntEventResult("rest_hint_number") - 1);
                        RestNumber.text = VarManager.GetIntEventResult("rest_hint_number").ToString();
                    }
                }
                else
                {
                    PanelManager.instance.OpenDelayPanel<StorePanel>(string.Empty, 0.3f);
                }
                break;
            case "Btn_last":
                LastHint();
                break;
            case "Btn_next":
                NextHint();
                break;
        }
    }

    public void LastHint()
    {
        for (int i = 0; i < show.childCount; i++)
        {
            Destroy(show.GetChild(i).gameObject);
        }

        GameObject hintObj = ResourceManager.GetInstance().GetHintObjByName(VarManager.GetInstance().GetLastHintName());
        GameObject.Instantiate(hintObj, show.position, Quaternion.identity, show);
    }

    public void NextHint()
    {
        for (int i = 0; i < show.childCount; i++)
        {
            Destroy(show.GetChild(i).gameObject);
        }

        GameObject hintObj = ResourceManager.GetInstance().GetHintObjByName(VarManager.GetInstance().GetNextHintName());
        GameObject.Instantiate(hintObj, show.position, Quaternion.identity, show);
    }
}
