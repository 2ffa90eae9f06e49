/*
 * Drives the in-game toolbar overlay: settings and hint buttons, one tool slot that cycles through
 * held tools, and arrows that switch game panels. Held and used tools live in VarManager lists and
 * are mirrored in PlayerPrefs. A held tool is stored under its own name, and a used one under its
 * name plus "used". Selecting the shown tool sets a PlayerPrefs flag named after its sprite plus
 * "_tool", and every action that changes or leaves the slot clears that flag first. OnShowing must
 * run before the other methods, since it finds the tool Image they all write to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel图层 
/// </summary>
public class UIButtonPanel : UIPanelBase
{
    /// <summary>
    /// Name of the tool currently selected for use, read from the slot's sprite name; it is empty
    /// when nothing is selected.
    /// </summary>
    public static string currentToolName = string.Empty;
    /// <summary>
    /// The most recently shown instance, set in OnShowing so other code can reach the toolbar
    /// statically.
    /// </summary>
    public static UIButtonPanel uiButtonPanel;
    //判断是否需要退出下一页
    public static bool SceneJ = false;
    /// <summary>
    /// When set, the next arrow press opens PanelBase.TempPanelName instead of using the stacks; it
    /// is checked before SceneJ.
    /// </summary>
    public static bool SceneJ2 = false;

    //当前使用的道具编号
    private int currentToolNumber;
    /// <summary>
    /// PlayerPrefs key of the last selected tool's flag, for example "paper_tool"; it is written to
    /// 0 whenever the selection is dropped.
    /// </summary>
    private string lastEventName = string.Empty;
    /// <summary>
    /// Number of held tools, used as the upper bound when cycling; only OnShowing, RemoveTool and
    /// GetToolFromScene refresh it.
    /// </summary>
    private int maxToolNumber;
    /// <summary>
    /// True while the tool shown in the slot is selected, which means it is tinted black and its
    /// flag holds 100.
    /// </summary>
    public bool isUsed = false;
    private Image toolImage;

    public override void Init(params object[] args)
    {
        base.Init(args);
        //加载path
        this.panelPath = this.panelPath + "UIButtonPanel";
        // Base Init set the path to "Panel/", so this gives "Panel/UIButtonPanel".
        this.panelLayer = PanelManager.PanelLayer.Tips;
    }

    /// <summary>
    /// 将工具从获得的工具中删除
    /// </summary>
    /// <param name="name"></param>
    public void RemoveTool(string name)
    {
    	// The index is taken before removal so that the slot can land next to the removed tool
    	// afterwards.
    	int toolIndex = VarManager.GetInstance().GetTools().IndexOf(name);
    	Debug.Log(toolIndex);
        Debug.Log("删除：" + name);
        //删除原本的存储记录，增加到已使用的记录中//打开行的开关
        PlayerPrefs.DeleteKey(name);
        // Moves the PlayerPrefs record from the held key to the used key, matching the list
        // changes below.
        PlayerPrefs.SetString(name + "used", name);

        // Consuming a tool also ends its selection: its flag goes to 0, isUsed to false and the
        // colour back to white.
        PlayerPrefs.SetInt(lastEventName, 0);
        this.isUsed = false;
        ChangeToolColor(UnityEngine.Color.white);
        //剩余数量减少
        VarManager.GetInstance().GetTools().Remove(name);
        VarManager.GetInstance().GetUsedTools().Add(name + "used");
        PanelManager.instance.ShowText2(LocalizationText.GetText("LOST") + LocalizationText.GetText(name), 0);
        maxToolNumber = VarManager.GetInstance().GetTools().Count;
        Debug.Log("当前工具数量：" + maxToolNumber);
        //让UI隔道具栏显示正确道具
        if (VarManager.GetInstance().GetTools().Count > 0)
        {
        	// After removal the list has shifted left. From [a, b, c], removing b (index 1) leaves
        	// [a, c], and the slot shows a with the cursor at 0. Removing a (index 0) leaves [b,
        	// c], and the slot shows b, the tool that moved into index 0.
        	if (toolIndex == 0)
            {
	            toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(VarManager.GetInstance().GetTools()[toolIndex]);
                currentToolNumber = 0;
            }
            else
            {
            	toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(VarManager.GetInstance().GetTools()[toolIndex-1]);
            	currentToolNumber = toolIndex - 1;
            }
        }
        else
        {
            // No tools are left, so the slot shows the placeholder sprite while currentToolNumber
            // keeps its old value.
            toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName("UIMask");
        }

		ChangeToolColor(UnityEngine.Color.white);
		Debug.Log("xiaohao道具tianjia箱里有：" + VarManager.GetInstance().GetUsedTools().Count);
    }
   
    /// <summary>
    /// 显示的时候加载所有按钮监听
    /// </summary>
    public override void OnShowing()
    {
        base.OnShowing();
        // Cached here for every later sprite and colour change, so the panel must be shown before
        // RemoveTool, GetToolFromScene or ChangeToolColor is called.
        this.toolImage = this.panel.transform.GetChild(1).Find("Btn_tools").GetComponent<Image>();
        PanelManager.UIButtonPanelObj = panel.gameObject;
        uiButtonPanel = this;
        // With no tools, the slot keeps its current sprite and maxToolNumber is not updated.
        if (VarManager.GetInstance().GetTools().Count > 0)
        {
            toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(VarManager.GetInstance().GetTools()[0]);
            maxToolNumber = VarManager.GetInstance().GetTools().Count;
        }
    }

    private void OnApplicationQuit()
    {
        // PlayerPrefs persists across runs, so this keeps a tool selected at quit from still being
        // flagged 100 on the next launch.
        PlayerPrefs.SetInt(this.lastEventName, 0);
    }


    /// <summary>
    /// 这个是对按钮添加委托方法
    /// </summary>
    /// <param name="obj"></param>
    public override void OnButtonsClick(UnityEngine.GameObject obj)
    {
        //根据按钮名获取按钮方法
        switch (obj.name)
        {
            case "Btn_setting":
                PanelManager.instance.OpenDelayPanel<SettingPanel>(string.Empty, 0.3f);
                AudioManager.instance.SoundPlay("set");
			    // Hides the toolbar object saved in OnShowing while the settings panel opens.
			    if (PanelManager.UIButtonPanelObj != null)
			    {
			   	    PanelManager.UIButtonPanelObj.SetActive(false);
			    }
                break;
            case "Btn_hint":
                PanelManager.instance.OpenDelayPanel<HintPanel>(string.Empty, 0.3f);
                break;
            //Btn_tools 是当前展示的道具
            case "Btn_tools":
                // The slot button toggles selection of the tool it currently shows.
                if (!this.isUsed)
                {
                    this.ChangeToolColor(UnityEngine.Color.black);
                    // The tool name comes from the slot sprite's name, so sprite names must match
                    // the names in the tool lists.
                    UIButtonPanel.currentToolName = obj.GetComponent<Image>().sprite.name;

                    string eventname = UIButtonPanel.currentToolName + "_tool";
                    this.lastEventName = eventname;
                    Debug.Log("开启事件" + eventname);
                    // Selecting paper also lets GameRoot's xue Image receive raycasts, and
                    // deselecting it switches that off again.
                    if (lastEventName.Equals("paper_tool"))
                    {
                        this.transform.GetComponent<GameRoot>().xue.GetComponent<Image>().raycastTarget = true;
                    }

                    this.isUsed = true;
                    // 100 marks the tool event as active, and deselecting writes 0 to the same
                    // key.
                    PlayerPrefs.SetInt(eventname, 100);
                }
                else
                {
                    this.ChangeToolColor(UnityEngine.Color.white);
                    UIButtonPanel.currentToolName = string.Empty;
                    string eventname = obj.GetComponent<Image>().sprite.name + "_tool";
                    Debug.Log("关闭事件" + eventname);
                    if (lastEventName.Equals("paper_tool"))
                    {
                        this.transform.GetComponent<GameRoot>().xue.GetComponent<Image>().raycastTarget = false;
                    }
                    this.isUsed = false;
                    PlayerPrefs.SetInt(eventname, 0);
                }
                break;
            case "Btn_lasthint":
                // Moving the cursor always drops the current selection first, so a flag is never
                // left set for a tool that is no longer shown.
                if (this.isUsed)
                {
                    Debug.Log("关闭事件" + lastEventName);
                    UIButtonPanel.currentToolName = string.Empty;
                    PlayerPrefs.SetInt(this.lastEventName, 0);
                    this.isUsed = false;
                }
                this.ChangeToolColor(UnityEngine.Color.white);
                //说明已经是道具拦中第一张
                if (this.currentToolNumber <= 0)
                {
                    // Already on the first tool, so the cursor stays at 0 and the sprite is
                    // unchanged.
                    break;
                }
                // The pre-decrement moves the cursor before indexing: from 2 it shows tools[1].
                this.toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(VarManager.GetInstance().GetTools()[--this.currentToolNumber]);
                break;
            case "Btn_nexthint":
                if (this.isUsed)
                {
                    Debug.Log("关闭事件" + lastEventName);
                    UIButtonPanel.currentToolName = string.Empty;
                    PlayerPrefs.SetInt(this.lastEventName, 0);
                    this.isUsed = false;
                }
                this.ChangeToolColor(UnityEngine.Color.white);
                // 说明已经是道具栏最后一张了
                if (this.currentToolNumber >= this.maxToolNumber - 1)
                {
                    // Stops at the last index: with 3 tools and the cursor at 2, nothing changes.
                    break;
                }
                this.toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(VarManager.GetInstance().GetTools()[++this.currentToolNumber]);
                break;
            case "Btn_lastscene":
                // Blocking raycasts on the whole Buttons group ignores further clicks until
                // endlast restores them, so one press triggers only one switch.
                this.panel.transform.Find("Buttons").GetComponent<CanvasGroup>().blocksRaycasts = false;
                this.LastScene();
                // Passes the clicked button to endlast, which restores the whole group.
                StartCoroutine(this.endlast(obj));
                break;
            case "Btn_nextscene":
                this.panel.transform.Find("Buttons").GetComponent<CanvasGroup>().blocksRaycasts = false;
                this.NextScene();
                StartCoroutine(this.endlast(obj));
                break;
        }
    }

    IEnumerator<WaitForSeconds> endlast(GameObject obj)
    {
        // Waits 0.61 seconds, longer than the 0.3 passed to OpenPanelByName, before the buttons
        // respond again.
        yield return new WaitForSeconds(0.61f);
        this.panel.transform.Find("Buttons").GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    /// <summary>
    /// 场景切换上一个座位
    /// </summary>
    public void LastScene()
    {
        // LastScene and NextScene handle both one-shot flags the same way, so either arrow leaves
        // the special scene; each flag is cleared before its panel opens.
        if (SceneJ2)
        {
            SceneJ2 = false;
            PanelManager.instance.OpenPanelByName(PanelBase.TempPanelName, 0.3f, false);

            // The water sound is stopped only when Game4Panel_J2 reports it running.
            if (Game4Panel_J2.OpenWater)
            {
                AudioManager.instance.SoundStop("water");
            }
            return;
        }
        //船场景的例外
        if (SceneJ)
        {
            SceneJ = false;
            PanelManager.instance.OpenPanelByName(PanelBase.CurrentPanelName, 0.3f, false);
            // Reruns the pizza setup on Game6Panel_J1 when the Game6Panel_Y entry flag is set.
            if (Game6Panel_Y.Enter6J1)
            {
                Game6Panel_J1.instance.InItPizza();
            }
            return;
        }
        // Otherwise this pops the previous panel from the left stack and pushes the panel
        // registered under PanelBase.LastPanelName onto the right stack, so NextScene can return
        // to it. With both flags clear and the left stack empty, the arrow does nothing.
        if (PanelBase.PanelMemoryLeft.Count > 0)
        {
            PanelManager.instance.OpenPanelByName(PanelBase.PanelMemoryLeft.Pop().GetType().ToString(), 0.3f, false);
            PanelBase.PanelMemoryRight.Push(PanelManager.instance.Paneldict[PanelBase.LastPanelName]);
            return;
        }
    }

    /// <summary>
    /// 场景切换下一个座位
    /// </summary>
    public void NextScene()
    {
        if (SceneJ2)
        {
            SceneJ2 = false;
            PanelManager.instance.OpenPanelByName(PanelBase.TempPanelName, 0.3f, false);

            if (Game4Panel_J2.OpenWater)
            {
                AudioManager.instance.SoundStop("water");
            }
            return;
        }
        //船场景的例外
        if (SceneJ)
        {
            SceneJ = false;
            PanelManager.instance.OpenPanelByName(PanelBase.CurrentPanelName, 0.3f, false);
            if (Game6Panel_Y.Enter6J1)
            {
                Game6Panel_J1.instance.InItPizza();
            }
            return;
        }
        if (PanelBase.PanelMemoryRight.Count > 0)
        {
            PanelManager.instance.OpenPanelByName(PanelBase.PanelMemoryRight.Pop().GetType().ToString(), 0.3f, false);
            // Mirror of LastScene: it pops from the right stack and pushes the LastPanelName panel
            // onto the left one.
            PanelBase.PanelMemoryLeft.Push(PanelManager.instance.Paneldict[PanelBase.LastPanelName]);
            return;
        }
    }

    /// <summary>
    /// 点击场景中道具时的方法
    /// </summary>
    /// <param name="toolObj"></param> 道具GameObject
    public void GetToolFromScene(GameObject toolObj)
    {
        // Picking up a tool that is already held does nothing, so repeated clicks give no message
        // or sound.
        if (VarManager.GetInstance().GetTools().Contains(toolObj.name))
        {
            return;
        }

        //当获取的时候已经拥有了，把记录中del,重新加
        if (VarManager.GetInstance().GetUsedTools().Contains(toolObj.name + "used"))
        {
            // A tool that was used and is found again loses its used record, both in PlayerPrefs
            // and in the list, so it counts as held again.
            PlayerPrefs.DeleteKey(toolObj.name + "used");
            VarManager.GetInstance().GetUsedTools().Remove(toolObj.name + "used");
        }
        Debug.Log("xiaohao道具tianjia箱里有：" + VarManager.GetInstance().GetUsedTools().Count);
        
    	
        // Hides the scene object so it cannot be picked up twice; the string overload has no
        // object to hide.
        toolObj.SetActive(false);
        this.toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(toolObj.name);
        PanelManager.instance.ShowText(LocalizationText.GetText("GET") + LocalizationText.GetText(toolObj.name) + "!", 0);
        AudioManager.instance.SoundPlay("sb");
        // The held-tool record is a PlayerPrefs key equal to the tool name.
        PlayerPrefs.SetString(toolObj.name, toolObj.name);
        //打开修改完成按钮开关
        PlayerPrefs.SetInt(lastEventName, 0);
        // As in RemoveTool, a pickup ends any current selection while the slot switches to the new
        // tool.
        this.ChangeToolColor(UnityEngine.Color.white);
        //事件关闭表示道具使用完成
        this.isUsed = false;
        //当前道具为新拿到的道具
        maxToolNumber = VarManager.GetInstance().GetTools().Count;
        // Puts the cursor on the new item, which the bar now shows; GetTools adds it last.
        currentToolNumber = maxToolNumber - 1;
    }

    /// <summary>
    /// 点击场景中道具时的方法重载
    /// </summary>
    /// <param name="name"></param> 道具名
    public void GetToolFromScene(string name)
    {
        // Same steps as the GameObject overload, for tools granted by name with no scene object to
        // hide.
        if (VarManager.GetInstance().GetTools().Contains(name))
        {
            return;
        }

        //当获取的时候已经拥有了但是增加到可选用记录中了
        if (VarManager.GetInstance().GetUsedTools().Contains(name + "used"))
        {
            PlayerPrefs.DeleteKey(name + "used");
            VarManager.GetInstance().GetUsedTools().Remove(name + "used");
        }
        Debug.Log("xiaohao道具tianjia箱里有：" + VarManager.GetInstance().GetUsedTools().Count);

        this.toolImage.sprite = ResourceManager.GetInstance().GetSpriteByName(name);
        PanelManager.instance.ShowText(LocalizationText.GetText("GET") + LocalizationText.GetText(name) + "!", 0);
		AudioManager.instance.SoundPlay("sb");
        PlayerPrefs.SetString(name, name);
        //打开修改完成按钮开关
        PlayerPrefs.SetInt(lastEventName, 0);
        this.ChangeToolColor(UnityEngine.Color.white);
        //事件关闭表示道具使用完成
        this.isUsed = false;
        //当前道具为新拿到的道具
        maxToolNumber = VarManager.GetInstance().GetTools().Count;
        currentToolNumber = maxToolNumber - 1;
    }

    /// <summary>
    /// 改变图片颜色
    /// </summary>
    /// <param name="color"></param> 传入color
    public void ChangeToolColor(UnityEngine.Color color)
    {
        // Black marks the shown tool as selected and white as not selected.
        this.toolImage.color = color;
    }
}
