/*
 * Base class for every panel, with static navigation state shared by all of them. That state is
 * two stacks of panels for moving left and right, a list of pushed type names, and three panel
 * names that start with defaults. Subclasses set panelType in Init, and OnShowing records only
 * game-type panels whose panelYJ is GameY.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel基类
/// 用栈来管理页面调用
/// 右去栈内的内容当作退出上一个scene内容
/// 上次场景
/// 左去栈内容当成后退下一个scene
/// 
/// </summary>
public class PanelBase : MonoBehaviour
{
	//保存左右的视角
	public static Stack<PanelBase> PanelMemoryLeft = new Stack<PanelBase>();
	/// <summary>
	/// Holds panels to return to by moving right: UIButtonPanel.NextScene pops from it and
	/// LastScene pushes onto it.
	/// </summary>
	public static Stack<PanelBase> PanelMemoryRight = new Stack<PanelBase>();
	/// <summary>
	/// Type names of the panels pushed in OnShowing, in push order.
	/// </summary>
	public static List<string> StackPanelName = new List<string>();
	public static string LastPanelName = "Game2Panel_Y";
	public static string CurrentPanelName = "Game1Panel_J1";
	public static string TempPanelName = "Game3Panel_Y";
    public string panelPath;
	public GameObject panel;
	public PanelManager.PanelLayer panelLayer;
	public PanelManager.PanelType panelType;
	public PanelManager.PanelYJ panelYJ;
	public object[] args;

    public static void ResetVar()
    {
        // Puts the shared navigation state back to its starting values.
        PanelMemoryLeft = new Stack<PanelBase>();
    	PanelMemoryRight = new Stack<PanelBase>();
    	StackPanelName = new List<string>();
    	LastPanelName = "Game2Panel_Y";
    	CurrentPanelName = "Game1Panel_J1";  
    }	
	
	public virtual void Init(params object[] args)
    {
        this.args = args;
        this.panelPath = "Panel/";
	}
	
	public virtual void OnShowing()
	{
		//当为默认值时加入栈
		if(this.panelType == PanelManager.PanelType.GameType && this.panelYJ == PanelManager.PanelYJ.GameY)
		{
			// UI-type panels and panels with any other panelYJ are shown without being recorded.
			PanelMemoryRight.Push(this);
			StackPanelName.Add(this.GetType().ToString());
		}
		
	}
	
	public virtual void OnShowed()
	{
	}
	
	public virtual void Update()
	{
	}

	public virtual void OnClosing()
	{
	}	
	
	public virtual void OnClosed()
	{
	}	
	
	protected virtual void Close(float delay = 0f)
	{
		// Closes the panel by its runtime type name, so each panel must be registered under its
		// class name.
		PanelManager.instance.ClosePanel(GetType().ToString(), delay);
	}

	protected void MyDebug()
	{
		Debug.Log("xxxxxx");
	}

	internal class PanelMemoryCurrent
	{
	}

}
