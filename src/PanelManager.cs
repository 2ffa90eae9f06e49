/*
 * Opens, raises and closes UI panels under the Canvas layer nodes, and drives a fading mask and
 * two tip texts. Awake caches the mask, tip texts and shadow from this object's children and maps
 * each PanelLayer to the Canvas child of the same name, so it must run before any open call.
 * OpenPanel adds a component of type T to the Canvas, stores it in Paneldict, instantiates its
 * prefab into its layer and runs OnShowing, then OnShowed after a delay; ClosePanel removes the
 * entry and later destroys both. Both open paths update PanelBase's static LastPanelName and
 * CurrentPanelName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour{
    
	//泛型约束：Class、new、接口、继承PanelBase

	public enum PanelLayer //面板的层级
	{
		Panel,	//固定弹窗
		Tips,	//提示、悬浮框
		Main,	//常驻背景
	}
	public enum PanelType //是游戏界面还是UI界面
	{
		GameType,
		UIType,
	}
	public enum PanelYJ
	{
		GameY,
		GameJ,
	}
	//定义出来一个面板层级的字典
	private Dictionary<PanelLayer, Transform> layerDict;
	//定义面板的字典，用来存储当前场景中所有已经打开的面板
	public static PanelManager instance;
	/// <summary>
	/// Keyed by typeof(T).ToString() in OpenPanel; OpenPanelByName and ClosePanel must pass the
	/// same string, and a key present here means the panel counts as open.
	/// </summary>
	public Dictionary<string, PanelBase> Paneldict;
	//创建一个中间变量，在开启和关闭时做一个过渡，相互之前做一个衔接
	private PanelBase panel;
	////Canvas
	private GameObject canvas;
    public static Text UITextPanelText = null;
    public static Text UITextPanelText2 = null;
    public static GameObject UIButtonPanelObj = null;
    public static GameObject ShadowMask;
	AppodealDemo ad;

	/// <summary>
	/// Clears the static references without destroying anything; ShadowMask keeps its value.
	/// </summary>
	public static void ResetVar()
	{
		instance = null;
		UITextPanelText = null;
		UITextPanelText2 = null;
		UIButtonPanelObj = null;
	}
	//unity生命周期的方法，唤醒方法
	public void Awake()
	{
		instance = this;
		// Throws if no object carries the AD tag or it lacks the component, which stops Awake
		// before the dictionaries are created.
		ad = GameObject.FindGameObjectWithTag ("AD").GetComponent<AppodealDemo> ();
		layerDict = new Dictionary<PanelLayer, Transform>();
		Paneldict = new Dictionary<string, PanelBase> ();
		// Every mask animation reads maskTrans, so it has to be set before any EnterSceneAnimation
		// call.
		maskTrans = transform.Find ("Mask").GetChild (0);
		UITextPanelText = transform.Find("Tips").Find("UITextPanel").GetChild(0).GetChild(0).GetComponent<Text>();
		UITextPanelText2 = transform.Find ("Tips").Find ("UITextPanel2").GetChild (0).GetChild (0).GetComponent<Text> ();
        ShadowMask = transform.Find("Shadow").Find("BackgroundShadow").gameObject;
        // ShadowMask is assigned on the line above, so this call must stay after it.
        ChangeMaskColor();
		//调用初始化层的方法，在唤醒方法中进行
		InitLayer();
	}
	//遍历层级枚举，找到子节点添加到字典中
	private void InitLayer()
	{
		//找到Canvas画布
		canvas = GameObject.Find("Canvas");
		//遍历
		foreach (PanelLayer panelLayer in System.Enum.GetValues(typeof(PanelLayer)))
		{
			//通过层级枚举类型，得到子节点的层级名字，也就是子对象的名字
			string name = panelLayer.ToString();
			//通过父节点的Transform，找到对应的子节点的Transform
			Transform trans = canvas.transform.Find(name);
			//将找到的子对象Transform添加到字典中
			layerDict.Add(panelLayer, trans);
		}
	}

	//打开面板
	public void OpenPanelByName(string name, float delay = 0f, bool main = false) {
		EnterSceneAnimation ();
		// The last child of this object's Panel node is the panel drawn on top; its name without
		// "(Clone)" becomes LastPanelName unless main is true or SceneJ is set.
		// GetChild(childCount - 1) needs Panel to have at least one child.
		if (PanelBase.StackPanelName.Contains (transform.Find ("Panel").GetChild (transform.Find ("Panel").childCount - 1).name.Replace ("(Clone)", string.Empty)) && !main && UIButtonPanel.SceneJ == false) {
			PanelBase.LastPanelName = transform.Find ("Panel").GetChild (transform.Find ("Panel").childCount - 1).name.Replace ("(Clone)", string.Empty);
		}
		if (PanelBase.StackPanelName.Contains (name)) {
			PanelBase.CurrentPanelName = name;
			Debug.Log (PanelBase.CurrentPanelName);
		}
		StartCoroutine (OpenDelayByName (name, delay, main));
        Debug.Log(PanelBase.CurrentPanelName);
	}
	IEnumerator OpenDelayByName(string name, float delay, bool main)
	{
		yield return new WaitForSeconds (delay);
		// Only brings an already open panel to the front; a name missing from Paneldict is just
		// logged and nothing is loaded.
		if (Paneldict != null&&Paneldict.ContainsKey (name)) {
            Paneldict[name].panel.transform.SetAsLastSibling();
		}else {
			Debug.Log ("该面板还未初始化，或者已经被销毁！！！");
		}
	}

	public void OpenDelayPanel<T>(string panelPath = "", float delay = 0f, params object[] args) where T : PanelBase 
	{
		//播放进场动画
		EnterSceneAnimation ();
		//延迟执行
		StartCoroutine (OpenDelay<T> (panelPath, delay, args));
	}
	IEnumerator OpenDelay<T>(string panelPath, float delay=0f, params object[] args)where T:PanelBase
	{
		yield return new WaitForSeconds (delay);
		OpenPanel<T>(panelPath, args);
	}
	public void OpenPanel<T>( string panelPath, params object[] args)where T : PanelBase
	{
		// The key is the full type name, so a class Foo in namespace Bar is stored as "Bar.Foo".
		string name = typeof(T).ToString();
		if (PanelBase.StackPanelName.Contains (transform.Find ("Panel").GetChild (transform.Find ("Panel").childCount - 1).name.Replace ("(Clone)", string.Empty)) && UIButtonPanel.SceneJ == false) {
			PanelBase.LastPanelName = transform.Find ("Panel").GetChild (transform.Find ("Panel").childCount - 1).name.Replace ("(Clone)", string.Empty);
		}
		if (PanelBase.StackPanelName.Contains (name)) {
			PanelBase.CurrentPanelName = name;
			Debug.Log (PanelBase.CurrentPanelName);
		}
		//加载面板，已打开直接return
		if (Paneldict.ContainsKey(name))
		{
            // Reopening an open panel only raises it; args are ignored and Init does not run
            // again.
            Paneldict[name].panel.transform.SetAsLastSibling();
            return;
		}
		//面板脚本的挂载
        PanelBase panelBase = canvas.AddComponent<T>();


        // Init runs before the prefab is instantiated, so it cannot use panelBase.panel; panelPath
        // and panelLayer read below are whatever the component holds after it.
        panelBase.Init(args);
		// 如果面板存在则说明存在这个脚本 下面的代码已经不会执行
		Paneldict.Add(name, panelBase);
        
		// An empty panelPath argument falls back to the component's own panelPath.
		panelPath = panelPath != string.Empty ? panelPath : panelBase.panelPath;
		// The int overload of Random.Range excludes 100, so values 51 to 99 pass: 49 of 100, about
		// a 49% chance per new panel, skipped when the key is "StorePanel".
		if (Random.Range(0,100) >50&&name != "StorePanel")
			ad.showInterstitial ();
		//3、加载面板，通过Resources，加载预设
		GameObject panelPrefab = Resources.Load<GameObject>(panelPath);
		if (panelPrefab == null)
		{
			Debug.LogError (panelPath + "失败！");
		}
		panelBase.panel = Instantiate(panelPrefab);
		//4、把加载出来的预设设置到对应的父节点下
		//设置父节点
		panelBase.panel.transform.SetParent(layerDict[panelBase.panelLayer], false);//往父节点下添加，确定良好的位置关系
		//设置面板进出场动画
		panelBase.OnShowing();
		// A delay of 0 still goes through the coroutine, so OnShowed runs no earlier than the next
		// frame.
		float showDelay = 0f;
		try
		{
			// args[1], when given, is the delay before OnShowed; without it OnShowed runs at once.
			// With an unparsable value the panel is closed at once and OnShowed never runs, but it
			// stays in Paneldict.
			if (args.Length > 1)
				showDelay = float.Parse(args[1].ToString());
		}
		catch (System.Exception)
		{
			panelBase.OnClosed();
			return;
		}
		StartCoroutine(DelayShowed(panelBase, showDelay));
	}
	//（关闭系）
	//1、给面板脚本添加动画生命周期方法
	//2、判断面板是否已经开启
	//3、如果已经开启，则做关闭的动画
	//4、动画播放结束以后，在进行删除的操作
	public void ClosePanel(string name, float delay)
    {
        try
        {
            // A missing key throws KeyNotFoundException, caught here so closing a panel that is
            // not open does nothing.
            panel = Paneldict[name];
        }
        catch (System.Exception)
        {
            return;
        }
		// Unity's overloaded null check also catches a stored component that was already
		// destroyed.
		if (panel==null)
		{
			return;
		}
		panel.OnClosing();
		// The key goes at once, so an OpenPanel of the same type during the delay creates a fresh
		// instance while the old one is still closing.
		Paneldict.Remove(name);
		// Each close waits with its own panel, so a second ClosePanel within the delay does not
		// take the place of the first.
		StartCoroutine(DelayEnd(panel, delay));
	}
	//将字典中存储的对应面板删除
	IEnumerator DelayEnd(PanelBase panel, float delay)
	{
		yield return new WaitForSeconds (delay);
		// The panel may have been destroyed elsewhere during the wait.
		if (panel==null)
		{
			yield break;
		}
		panel.OnClosed();
		Destroy(panel.panel);
		Destroy(panel);
		// Clears only this coroutine's parameter; the field keeps its value.
		panel = null;
	}
	IEnumerator DelayShowed(PanelBase panel, float delay)
	{
		yield return new WaitForSeconds (delay);
		panel.OnShowed();
	}
	private Transform maskTrans;
	//面板的进场动画
	public void EnterSceneAnimation(){
		// The mask fades in over 0.3 s while catching raycasts, then fades out from 0.35 s to 0.65
		// s, when clicks pass through again.
		Image maskImage = maskTrans.GetComponent<Image>();
		maskImage.raycastTarget=true;
		maskImage.DOFade (1, 0.3f);
		maskImage.DOFade (0, 0.3f).SetDelay (0.35f).OnComplete (() => {
			maskImage.raycastTarget=false;
		});
	}
	//动画
	public void EnterSceneAnimation2(){
			Image maskImage = maskTrans.GetComponent<Image>();
			maskImage.raycastTarget=true;
			maskImage.DOFade (1, 2f);
			// Same pattern, slower: in over 2 s, out from 3 s to 5 s.
			maskImage.DOFade (0, 2f).SetDelay (3f).OnComplete (() => {
				maskImage.raycastTarget=false;
			});
	}
    //动画
    public void EnterSceneAnimation3()
    {
        // Fades in and shows the mask's first child with no fade-out; EnterSceneAnimationRest is
        // what turns raycasts off and hides it again.
        Image maskImage = maskTrans.GetComponent<Image>();
        maskTrans.GetChild(0).gameObject.SetActive(true);
        maskTrans.GetChild(0).GetChild(1).GetComponent<DOTweenAnimation>().DORestart();
        maskTrans.GetChild(0).GetChild(0).GetComponent<DOTweenAnimation>().DORestart();
        maskImage.raycastTarget = true;
        maskImage.DOFade(1, 2f);
    }
	public void EnterSceneAnimationRest(){
		Image maskImage = maskTrans.GetComponent<Image>();
		maskImage.raycastTarget=false;
		maskImage.DOFade (0, 0f);
		maskTrans.GetChild (0).gameObject.SetActive (false);
	}
	public void ShowText(string content, float delay = 0)
	{
		StartCoroutine(DelayShowText(content, delay));
	}

	IEnumerator DelayShowText(string content, float delay)
	{
		yield return new WaitForSeconds(delay);
		UITextPanelText.text = content;
		// DOKill stops the previous message's tweens so a new one restarts the fade: instantly to
		// 0, up to 1 in 0.2 s, then down over 5 s.
		UITextPanelText.DOKill ();
		UITextPanelText.DOFade (0, 0);
		UITextPanelText.DOFade (1, 0.2f).OnComplete (()=>{
            UITextPanelText.DOFade(0, 5f);
		});
	}
	public void ShowText2(string content, float delay = 0)
	{
		StartCoroutine(DelayShowText2(content, delay));
	}

	IEnumerator DelayShowText2(string content, float delay)
	{
		yield return new WaitForSeconds(delay);
		UITextPanelText2.text = content;
		// Same restart sequence as the first tip text, on the second one.
		UITextPanelText2.DOKill ();
		UITextPanelText2.DOFade (0, 0);
		UITextPanelText2.DOFade (1, 0.2f).OnComplete (()=>{
			UITextPanelText2.DOFade (0, 5f);
		});
	}
    public void ChangeMaskColor()
    {
		// violetcolor is checked first, so it wins when both flags are set; only when neither is
		// set does the shadow animation restart with the base image opaque and the child tinted
		// black.
		if (VarManager.GetEventResult ("violetcolor")) {
			ShadowMask.GetComponent<DOTweenAnimation> ().DOKill ();
			ShadowMask.GetComponent<Image>().DOFade (0, 0f);
			ShadowMask.transform.GetChild (0).GetComponent<Image> ().DOColor (ColorManager.GetInstance ().GetColorByName (ColorManager.ColorName.Violet), 0f);
		} else if (VarManager.GetEventResult ("writecolor")) {
			ShadowMask.GetComponent<DOTweenAnimation> ().DOKill ();
			ShadowMask.GetComponent<Image> ().DOFade (0, 0f);
			ShadowMask.transform.GetChild (0).GetComponent<Image> ().DOFade (0f, 0f);
		}else {
			ShadowMask.GetComponent<DOTweenAnimation> ().DORestart ();
			ShadowMask.GetComponent<Image> ().DOFade (1, 0f);
			ShadowMask.transform.GetChild (0).GetComponent<Image> ().DOColor (
				ColorManager.GetInstance ().GetColorByName (ColorManager.ColorName.Black), 0f);
		}
    }
}
