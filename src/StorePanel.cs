/*
 * Shows the store. On every show it fills the TextM and TextT labels of the first three buttons
 * from localized text, and InItEvent binds every child of Buttons. Btn_buy adds one hint through
 * VarManager, Btn_buy0 asks for a rewarded video, and exit closes the panel with a scene
 * transition.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;

public class StorePanel : UIPanelBase
{
    private UnityEngine.UI.Text ReText;
    private Transform buttons;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "StorePanel";
        panelLayer = PanelManager.PanelLayer.Main;
        panelType = PanelManager.PanelType.UIType;
    }

    //2.Show
    public override void OnShowing()
    {
        base.OnShowing();
        buttons = panel.transform.Find("Buttons");
        // The loop is fixed at three, so Buttons needs at least three children, each holding TextM
        // and TextT, with keys TextM0 to TextM2.
        for (int i = 0; i < 3; i++)
        {
            buttons.GetChild(i).Find("TextM").GetComponent<UnityEngine.UI.Text>().text = LocalizationText.GetText("TextM" + i);
            buttons.GetChild(i).Find("TextT").GetComponent<UnityEngine.UI.Text>().text = LocalizationText.GetText("TextT");
        }
    }

    public override void InItEvent()
    {
        Transform buttons = panel.transform.Find("Buttons");
        ReText = buttons.Find("Btn_buyrestore").GetChild(0).GetComponent<UnityEngine.UI.Text>();
        ReText.text = LocalizationText.GetText("RESTORE");
        for (int i = 0; i < buttons.childCount; i++)
        {
            GameObject obj = buttons.GetChild(i).gameObject;
            EventTrigger.Get(obj).onClick = OnButtonsClick;
        }
    }

    public override void OnButtonsClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Btn_buy":
                VarManager.AddHintNumber(1);
                break;
            case "Btn_exit":
                Close(0.3f);
                PanelManager.instance.EnterSceneAnimation();
                break;
            case "Btn_buy0":
                AppodealDemo.instance.showRewardedVideo();
                break;
        }
    }
}
