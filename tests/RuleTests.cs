/*
 * Drives the game through the Play helper and asserts the rules that the puzzle code relies on:
 * hint slots, tool bar order, view stacking, the lock, the glass door, locked actions, colour
 * flags, ads and delayed panels. Each test begins with Play.Start, Enter or EnterGame3, which
 * clear the static game state and PlayerPrefs, so tests depend only on the prefs they pass. Tests
 * run one at a time because all of them share that static state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void BuyHintTakesTheFirstFreeSlotAndAnswersMinusOneWhenAllAreTaken()
    {
        Play.Start();
        // Marking hint1 complete takes slot 1, so the first buy answers 0 and the second skips to
        // 2.
        PlayerPrefs.SetString("hint1", "complete");
        Assert.Equal(0, VarManager.GetInstance().BuyHint());
        Assert.Equal(2, VarManager.GetInstance().BuyHint());
        // Fills slots 3 up to HINT_MAX_NUMBER - 1; after that no slot is free, so the next buy
        // answers -1.
        for (int i = 3; i < VarManager.HINT_MAX_NUMBER; i++)
        {
            Assert.Equal(i, VarManager.GetInstance().BuyHint());
        }
        Assert.Equal(-1, VarManager.GetInstance().BuyHint());
    }

    [Fact]
    public void LastAndNextHintWrapAroundTheOpenHints()
    {
        Play.Start();
        VarManager hints = VarManager.GetInstance();
        // With no hint open, the next name is the bare "hint".
        Assert.Equal("hint", hints.GetNextHintName());
        PlayerPrefs.SetString("hint0", "hint0");
        // hint1 is complete and is skipped, so last and next alternate between hint0 and hint2,
        // wrapping from the start to hint2.
        PlayerPrefs.SetString("hint1", "complete");
        PlayerPrefs.SetString("hint2", "hint2");
        Assert.Equal("hint2", hints.GetLastHintName());
        Assert.Equal("hint0", hints.GetLastHintName());
        Assert.Equal("hint2", hints.GetLastHintName());
        Assert.Equal("hint0", hints.GetNextHintName());
        Assert.Equal("hint2", hints.GetNextHintName());
    }

    [Fact]
    public void RemovingAToolLandsTheBarOnTheOneBeforeOrOnTheFirst()
    {
        // Three tools are held in bar order cup, hammer, key.
        Play.Enter("cup", "hammer", "key");
        UIButtonPanel.uiButtonPanel.RemoveTool("hammer");
        Assert.Equal("cup", Play.Bar);
        Assert.Equal("hammer", PlayerPrefs.GetString("hammerused"));
        // cup is first, so with nothing before it the bar lands on key, now the first tool.
        UIButtonPanel.uiButtonPanel.RemoveTool("cup");
        Assert.Equal("key", Play.Bar);
        // With one tool left, stepping to the next hint leaves the bar on key.
        Play.Click("Btn_nexthint");
        Assert.Equal("key", Play.Bar);
        UIButtonPanel.uiButtonPanel.RemoveTool("key");
        // With no tool left, the bar shows the UIMask sprite.
        Assert.Equal("UIMask", Play.Bar);
        Host.Wait(0.1f);
        Assert.Equal("Used: Key", PanelManager.UITextPanelText2.text);
    }

    [Fact]
    public void PickingUpPutsTheBarCursorOnTheNewTool()
    {
        Play.Enter();
        // The cursor follows each pickup, so stepping back from hammer reaches cup.
        Play.Click("cup");
        Play.Click("Btn_nextscene", 1f);
        Play.Click("hammer");
        Play.Click("Btn_lasthint");
        Assert.Equal("cup", Play.Bar);
    }

    [Fact]
    public void ViewsStackLeftAndRightAndCloseUpsReturnToWhereTheyWereEntered()
    {
        Play.Enter();
        Play.Click("Btn_nextscene", 1f);
        Play.Click("game1j", 1f);
        Assert.Equal("Game1Panel_J1", Play.Top);
        Play.Click("Btn_nextscene", 1f);
        Play.Click("Btn_nextscene", 1f);
        Play.Click("Btn_nextscene", 1f);
        Assert.Equal("Game3Panel_Y", Play.Top);
        Play.Click("EventBtn_door", 1f);
        // Door, then window, opens the close-up Game4Panel_J1, and leaving it returns to
        // Game4Panel_Y.
        Play.Click("EventBtn_window", 1f);
        Assert.Equal("Game4Panel_J1", Play.Top);
        Play.Click("Btn_lastscene", 1f);
        Assert.Equal("Game4Panel_Y", Play.Top);
        Play.Click("Btn_nextscene", 1f);
        Assert.Equal("Game3Panel_Y", Play.Top);
        // Three steps left from Game3Panel_Y go back through the stack to Game1Panel_J1.
        Play.Click("Btn_lastscene", 1f);
        Play.Click("Btn_lastscene", 1f);
        Play.Click("Btn_lastscene", 1f);
        Assert.Equal("Game1Panel_J1", Play.Top);
        Play.Click("Btn_nextscene", 1f);
        Assert.Equal("Game2Panel_Y", Play.Top);
    }

    [Fact]
    public void TheLockOpensOnlyOn8326()
    {
        Play.Enter();
        PanelManager.instance.OpenPanel<Game2Panel_J1>(string.Empty);
        // Each wheel starts at 9 and adds 1 mod 10 per click: 9 clicks give 8, 4 give 3, 3 give 2,
        // and 6 give 5. The seventh click on wheel 3 makes 8326.
        int[] clicks = { 9, 4, 3, 6 };
        for (int wheel = 0; wheel < 4; wheel++)
        {
            for (int i = 0; i < clicks[wheel]; i++)
            {
                Play.Click("EventButtons/passward" + wheel);
            }
        }
        Assert.Equal("5", Host.Find("EventShow/passward3").GetComponent<Text>().text);
        Assert.False(Play.Shown("Game2Panel_J1", "Back/EventButtons/map"));
        Play.Click("EventButtons/passward3");
        Assert.True(Play.Shown("Game2Panel_J1", "Back/EventButtons/map"));
        // Four more clicks turn 6 into 7, 8, 9 and then 0.
        for (int i = 0; i < 4; i++)
        {
            Play.Click("EventButtons/passward3");
        }
        Assert.Equal("0", Host.Find("EventShow/passward3").GetComponent<Text>().text);
    }

    [Fact]
    public void GlassDoorCracksOnTheFirstTapAndBreaksOnTheSecondEvenAfterLeaving()
    {
        Play.EnterGame3("hammer");
        // A bare tap, with no tool chosen, only shows the tip.
        Play.Click("glassdoor", 0.1f);
        Assert.Equal("The glass is too strong to break by hand.", Play.Tip);
        // Choosing the hammer first makes the tap crack the door while the hammer is still held.
        Play.Click("Btn_tools");
        Play.Click("glassdoor");
        Assert.True(Play.Shown("Game3Panel_Y", "Back/EventButtons/glassdoor/Crack"));
        Assert.Equal("hammer", PlayerPrefs.GetString("hammer"));
        // After the view is left and entered again, the second tap uses up the hammer and the door
        // takes no more clicks.
        Play.Click("Btn_lastscene", 1f);
        Play.Click("Btn_nextscene", 1f);
        Play.Click("glassdoor");
        Assert.Equal("hammer", PlayerPrefs.GetString("hammerused"));
        Assert.False(Play.Shown("Game3Panel_Y", "Back/EventButtons/glassdoor/Crack"));
        Assert.Equal("glassdoor takes no clicks", Host.Click("glassdoor"));
        // A fresh start with only hammerused still shows the glassdoor sprite, so the state
        // survives in PlayerPrefs alone.
        Play.Start("hammerused");
        Assert.Equal("glassdoor", Play.Find("Game3Panel_Y", "Back/EventButtons/glassdoor").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void LockedActionsAnswerWithTheirTipUntilTheColourChanges()
    {
        Play.EnterGame3();
        Play.Click("EventBtn_glassdoor2", 0.1f);
        Assert.Equal("A piece of the pipe is missing.", Play.Tip);
        Play.Click("EventBtn_door", 1f);
        foreach (string locked in new[] { "EventBtn_washbasin", "EventBtn_ventilator", "EventBtn_cs" })
        {
            // The tip is cleared on each pass, so every assert sees that click's own tip.
            PanelManager.UITextPanelText.text = string.Empty;
            Play.Click(locked, 0.1f);
            Assert.Equal("It is too dark to see anything there.", Play.Tip);
        }
        // Setting the violet flag unlocks EventBtn_cs, which then opens Game4Panel_J4.
        PlayerPrefs.SetInt(VarManager.EVENT_VIOLET, 100);
        Play.Click("EventBtn_cs", 1f);
        Assert.Equal("Game4Panel_J4", Play.Top);
    }

    [Fact]
    public void ColourFlagsTintTheShadowAndTurnTheClock()
    {
        // The violet flag tints the shade with red and blue and no green, and shows the time2
        // hands. The write flag clears the shade alpha and shows time1.
        Play.Start(VarManager.EVENT_VIOLET);
        Color shade = Host.Find("BackgroundShadow/Shade").GetComponent<Image>().color;
        Assert.True(shade.r > 0f && shade.g == 0f && shade.b > 0f);
        Assert.Equal("time2", Host.Find("Clock/Hands").GetComponent<Image>().sprite.name);
        Play.Start(VarManager.EVENT_WRITE);
        Assert.Equal(0f, Host.Find("BackgroundShadow/Shade").GetComponent<Image>().color.a);
        Assert.Equal("time1", Host.Find("Clock/Hands").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void OpeningPanelsShowsInterstitialsButNeverOnTheStore()
    {
        Play.Start();
        // Earlier output is dropped, so only what the loops print is checked.
        Play.Output.GetStringBuilder().Clear();
        for (int i = 0; i < 30; i++)
        {
            // Thirty store opens print no interstitial, while thirty hint opens print at least
            // one.
            PanelManager.instance.OpenPanel<StorePanel>(string.Empty);
            PanelManager.instance.ClosePanel("StorePanel", 0f);
            Host.Wait(0.02f);
        }
        Assert.DoesNotContain("interstitial", Play.Output.ToString());
        for (int i = 0; i < 30; i++)
        {
            PanelManager.instance.OpenPanel<HintPanel>(string.Empty);
            PanelManager.instance.ClosePanel("HintPanel", 0f);
            Host.Wait(0.02f);
        }
        Assert.Contains("interstitial", Play.Output.ToString());
    }

    [Fact]
    public void ADelayedPanelGetsTheCallersArgumentsAsTheyCame()
    {
        Play.Start();
        // The panel opens after 0.3 s, within the 0.4 s wait, and gets its args unchanged: "0.5"
        // stays a string.
        PanelManager.instance.OpenDelayPanel<HintPanel>(string.Empty, 0.3f, "a", "0.5");
        Host.Wait(0.4f);
        Assert.Equal(new object[] { "a", "0.5" }, PanelManager.instance.Paneldict["HintPanel"].args);
    }
}
