/*
 * Base class for overlay panels. They are typed as UI, so PanelBase.OnShowing never stacks them.
 * On showing, every child of "Buttons" is routed to OnButtonsClick, which subclasses override to
 * dispatch on the clicked object's name.
 */
using UnityEngine;

/// <summary>
/// UI图层Panel基类
/// </summary>
public class UIPanelBase : PanelBase
{
	public override void Init(params object[] args)
	{
        base.Init(args);
		this.panelType = PanelManager.PanelType.UIType;
	}
	
	public override void OnShowing()
	{
        base.OnShowing();
		//初始化按钮事件
		InItEvent();
	}

	public virtual void InItEvent()
	{
		Transform buttonsObj = this.panel.transform.Find("Buttons");
		for (int i = 0; i < buttonsObj.childCount; i++)
		{
			GameObject obj = buttonsObj.GetChild(i).gameObject;
			// Assigning with = replaces any earlier handler, so showing the panel again does not
			// add duplicate click calls.
			EventTrigger.Get(obj).onClick = OnButtonsClick;
		}
	}

	public virtual void OnButtonsClick(GameObject obj)
	{

	}
}
