/*
 * Asks the player to confirm a full reset: yes clears VarManager's variables and reloads the scene
 * at build index 0, and no closes the panel at once.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SurePanel : UIPanelBase
{
    private UnityEngine.UI.Text languageText;
    //1.Construction
    public override void Init(params object[] args)
    {
        base.Init(args);
        panelPath = panelPath + "SurePanel";
        panelLayer = PanelManager.PanelLayer.Main;
        panelType = PanelManager.PanelType.UIType;
    }

    //2.Show
    public override void OnShowing()
    {
        // The localized prompt is set before base.OnShowing runs, the reverse of the order the
        // other panels use.
        languageText = panel.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        languageText.text = LocalizationText.GetText("SureReset");
        base.OnShowing();
    }

    public override void InItEvent()
    {
        base.InItEvent();
    }

    public override void OnButtonsClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "yes":
                VarManager.GetInstance().ClearVar();
                // Loading build index 0 replaces the current scene with the first scene in the
                // build list.
                SceneManager.LoadScene(0);
                break;
            case "no":
                Close(0f);
                break;
        }
    }
}
