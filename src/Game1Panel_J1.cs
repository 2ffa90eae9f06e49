/*
 * Drives a train scene panel. Init sets the panel's path, layer and group. OnShowing shows the
 * tools and then calls InitEvent, which binds clicks and restores the collected-tool look. Clicks
 * are dispatched by GameObject name to pick up the cup, reveal an item once the knife_tool flag is
 * set, or collect the "enegry" tool. InitStartEvent reads backgroundBack, which InitEvent assigns,
 * so it only works after the panel has been shown. On the first visit it plays the intro
 * coroutine; on later visits it restores the end-of-intro state at once.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Game1Panel_J1 : GamePanelBase
{
    /// <summary>
    /// Root of the scene content (panel child 0); buttons and props under it are reached by fixed
    /// child indices, so reordering the prefab's children breaks these lookups.
    /// </summary>
    private Transform backgroundBack;
    /// <summary>
    /// Image on panel child 1 that StartAnimation fades to opaque and back around the impact.
    /// </summary>
    private Transform backgroundMask;
    public override void Init(params object[] args)
    {
        // The base runs first, so its panelPath value becomes the prefix this panel's name is
        // appended to.
        base.Init(args);
        //修改基类的字段
        panelPath += "Game1Panel_J1";
        panelLayer = PanelManager.PanelLayer.Panel;
        panelYJ = PanelManager.PanelYJ.GameY;
    }

    public override void OnShowing()
    {
        base.OnShowing();
        // Tools are shown before InitEvent binds buttons and restores the collected state.
        ToolShowAndHide();
        InitEvent();
    }
    private void InitEvent()
    {
        backgroundBack = panel.transform.GetChild(0);
        backgroundMask = panel.transform.GetChild(1);
        Transform eventButtons = panel.transform.GetChild(0).Find(VarManager.EVENT_BTN_HEAD_NAME);
        // Every direct child of the EventButtons container routes its click to OnEventBtnClick,
        // which switches on the object's name, so a button's name must match a case label.
        for (int i = 0; i < eventButtons.childCount; i++)
        {
            GameObject obj = eventButtons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnEventBtnClick;
        }
        // If the tool is held or already consumed, re-apply the look the "enegrybg" click
        // produced: its image shows the "enegrybg" sprite, child 2/0 is hidden and child 2/1 is
        // shown.
        if (VarManager.GetInstance().GetTools().Contains("enegry") || VarManager.GetInstance().GetUsedTools().Contains("enegry"))
        {
            backgroundBack.GetChild(2).GetChild(1).GetChild(0).GetComponent<Image>().sprite = ResourceManager.GetInstance().
                    GetSpriteByName("enegrybg");
            backgroundBack.GetChild(2).GetChild(0).gameObject.SetActive(false);
            backgroundBack.GetChild(2).GetChild(1).gameObject.SetActive(true);
        }
    }
    private void OnEventBtnClick(GameObject obj)
    {
        // Names without a case do nothing.
        switch (obj.name)
        {
            case "cup":
                UIButtonPanel.uiButtonPanel.GetToolFromScene(obj);
                break;
            case "enegryts":
                //隐藏篮子中的玻璃杯,扫描
                Debug.Log(VarManager.GetEventResult("knife_tool"));
                // Reveals child 2/1 only once the knife_tool flag is non-zero; the same step marks
                // hint11 complete and hides the clicked button, so it cannot repeat.
                if (VarManager.GetEventResult("knife_tool"))
                {
                    VarManager.RemoveHint("hint11");
                    obj.SetActive(false);
                    backgroundBack.GetChild(2).GetChild(1).gameObject.SetActive(true);
                    AudioManager.instance.SoundPlay("knife");
                }
                break;
            case "enegrybg":
                Debug.Log(VarManager.GetEventResult("knife_tool"));
                // Stops the same tool from being added twice on repeated clicks, or again after it
                // was used.
                if (!VarManager.GetInstance().GetTools().Contains("enegry") && !VarManager.GetInstance().GetUsedTools().Contains("enegry"))
                {
                    UIButtonPanel.uiButtonPanel.GetToolFromScene("enegry");
                    obj.transform.GetChild(0).GetComponent<Image>().sprite = ResourceManager.GetInstance().GetSpriteByName("enegrybg");
                }
                break;

        }
    }
    /// <summary>
    /// 初始化火车的场景
    /// </summary>
    public void InitStartEvent()
    {

        // A missing key reads as 0, so only the first entry plays the intro; writing 100 right
        // after starting the coroutine sends every later call to the else branch, even if the
        // intro is interrupted.
        if (PlayerPrefs.GetInt(VarManager.ONE_START) == 0)
        {
            StartCoroutine(StartAnimation());
            backgroundBack.GetChild(2).GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt(VarManager.ONE_START, 100);
            //一进火车的时候就不能在暂停界面
            PanelManager.ShadowMask.SetActive(false);
            // Needs a GameRoot on this same object; its xue object stays hidden during the intro
            // and StartAnimation turns it back on at the end.
            transform.GetComponent<GameRoot>().xue.SetActive(false);
        }
        else
        {
            PanelManager.instance.OpenDelayPanel<UIButtonPanel>(string.Empty);
            //打开工具箱
            if (!VarManager.GetInstance().GetUsedTools().Contains(VarManager.CUP) && !VarManager.GetInstance().GetTools().Contains(VarManager.CUP))
            {
                // The cup prop (child 2/2) is shown only while the cup is neither held nor used,
                // so a picked-up cup does not reappear.
                backgroundBack.GetChild(2).GetChild(2).gameObject.SetActive(true);
            }
            backgroundBack.GetChild(1).gameObject.SetActive(true);
            backgroundBack.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Intro timeline totalling 13 s of waits (2 + 0.5 + 2 + 0.5 + 1 + 3 + 4). It plays the child
    /// 3/0 tween forward and back with a sound change in between, then plays the background tween
    /// for 3 s. Next it flashes the mask with the hit sound, and finally leaves the scene in the
    /// same state the else branch of InitStartEvent sets.
    /// </summary>
    IEnumerator StartAnimation()
    {
        DOTweenAnimation bgDOTA = backgroundBack.GetChild(3).GetChild(0).GetComponent<DOTweenAnimation>();
        //火车开始滑动到洞口前
        AudioManager.instance.SoundPlay("train_normal", 1, true);
        yield return new WaitForSeconds(2f);
        bgDOTA.DOPlayForward();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.SoundStop("train_normal");
        AudioManager.instance.SoundPlay("train_tunnel", 1, true);
        yield return new WaitForSeconds(2);
        bgDOTA.DOPlayBackwards();
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.SoundStop("train_tunnel");
        AudioManager.instance.SoundPlay("train_normal", 1, true);
        yield return new WaitForSeconds(1f);
        backgroundBack.GetComponent<DOTweenAnimation>().DOPlayForward();
        yield return new WaitForSeconds(3);
        // Rewinding before killing puts the background back at its starting pose; killing first
        // would leave it where the tween stopped.
        backgroundBack.GetComponent<DOTweenAnimation>().DORewind();
        backgroundBack.GetComponent<DOTweenAnimation>().DOKill();
        backgroundMask.GetComponent<Image>().DOFade(1, 0.3f);
        AudioManager.instance.SoundStop("train_normal");
        AudioManager.instance.SoundPlay("train_hit");
        yield return new WaitForSeconds(4);
        // DOFade does not block, so the UI below is restored while the mask fades out over 2 s.
        backgroundMask.GetComponent<Image>().DOFade(0, 2f);
        PanelManager.ShadowMask.SetActive(true);//让暂停界面出现
        PanelManager.instance.OpenDelayPanel<UIButtonPanel>(string.Empty);
        backgroundBack.GetChild(0).GetChild(1).gameObject.SetActive(false);
        backgroundBack.GetChild(1).gameObject.SetActive(true);
        backgroundBack.GetChild(2).GetChild(2).gameObject.SetActive(true);
        transform.GetComponent<GameRoot>().xue.SetActive(true);
    }
}
