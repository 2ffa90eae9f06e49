/*
 * Tests that play the game through the Play and Host helpers, from its start or from a state set
 * up by Play.Enter or Play.EnterGame3. Each test clicks objects by name or path, then checks
 * PlayerPrefs keys, which panel Play.Top reports, whether a child is shown, the tool bar and tip
 * text, and console lines in Play.Output. The last test runs the example program twice as a
 * separate process in one fresh folder, so the PlayerPrefs.txt that the first run writes into its
 * working directory is read back by the second.
 */
using System.Diagnostics;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, from its start.</summary>
public class JobTests
{
    /// <summary>
    /// After Play.Start, the layer named Panel under PanelManager holds the three view clones at
    /// child indexes 1 to 3, with Game3 first and Game1Panel_J1 at index 3, and the main menu's
    /// start button is present.
    /// </summary>
    [Fact]
    public void StartShowsTheMainMenuWithTheFirstViewsLoadedBehindIt()
    {
        Play.Start();
        Transform layer = PanelManager.instance.transform.Find("Panel");
        Assert.Equal("Game3Panel_Y(Clone)", layer.GetChild(1).name);
        Assert.Equal("Game2Panel_Y(Clone)", layer.GetChild(2).name);
        Assert.Equal("Game1Panel_J1(Clone)", layer.GetChild(3).name);
        Assert.NotNull(Host.Find("Main/MainPanel(Clone)/Buttons/Btn_start"));
    }

    /// <summary>
    /// With no earlier start, clicking start plays the train_tunnel sound while UIButtonPanelObj is
    /// still null; only after ten more seconds do train_hit, an active tool bar and Game1Panel_J1
    /// with its cup follow, and the main menu is gone.
    /// </summary>
    [Fact]
    public void FirstStartPlaysTheTrainIntroThenShowsTheToolBar()
    {
        Play.Start();
        Play.Click("Btn_start", 5f);
        Assert.Contains("play train_tunnel", Play.Output.ToString());
        Assert.Null(PanelManager.UIButtonPanelObj);
        Host.Wait(10f);
        Assert.Contains("play train_hit", Play.Output.ToString());
        Assert.True(PanelManager.UIButtonPanelObj.activeInHierarchy);
        Assert.False(Play.Open("MainPanel"));
        Assert.True(Play.Shown("Game1Panel_J1", "Back/EventButtons/cup"));
    }

    /// <summary>
    /// Play.Start is given VarManager.ONE_START here. The second round opens the store, then
    /// settings, and closes them in that order; afterwards neither clone is left. Start then plays
    /// no line containing "train" and lands directly on Game1Panel_J1 with the tool bar active.
    /// </summary>
    [Fact]
    public void MainMenuOpensStoreAndSettingsAndLaterStartsGoStraightIn()
    {
        Play.Start(VarManager.ONE_START);
        Play.Click("Btn_store", 0.5f);
        Assert.True(Play.Open("StorePanel"));
        Play.Click("StorePanel(Clone)/Buttons/Btn_exit", 0.5f);
        Play.Click("Btn_setting", 0.5f);
        Assert.True(Play.Open("SettingPanel"));
        Play.Click("Btn_continue", 0.5f);
        Assert.False(Play.Open("SettingPanel"));
        Play.Click("Btn_store", 0.5f);
        Play.Click("Btn_setting", 0.5f);
        Play.Click("StorePanel(Clone)/Buttons/Btn_exit");
        Play.Click("Btn_continue", 0.5f);
        Assert.Null(Host.Find("StorePanel(Clone)"));
        Assert.Null(Host.Find("SettingPanel(Clone)"));
        Play.Click("Btn_start", 1.5f);
        Assert.DoesNotContain("train", Play.Output.ToString());
        Assert.True(PanelManager.UIButtonPanelObj.activeInHierarchy);
        Assert.Equal("Game1Panel_J1", Play.Top);
    }

    /// <summary>
    /// Btn_next cycles English, Chinese and Japanese, then wraps back to English, and Btn_last
    /// wraps backward from English to Japanese. The Language key holds "chinese" or "japanese" and
    /// reads as empty for English. LocalizationText follows the choice at once, as the GET text
    /// shows.
    /// </summary>
    [Fact]
    public void SettingsCycleTheLanguageAndKeepItInPlayerPrefs()
    {
        Play.Enter();
        Play.Click("Btn_setting", 0.5f);
        Text shown = Host.Find("ShowFont/Font").GetComponent<Text>();
        Assert.Equal("English", shown.text);
        Play.Click("Btn_next");
        Assert.Equal("中文", shown.text);
        Assert.Equal("chinese", PlayerPrefs.GetString("Language"));
        Assert.Equal("获得：", LocalizationText.GetText("GET"));
        Play.Click("Btn_next");
        Assert.Equal("日本語", shown.text);
        Assert.Equal("japanese", PlayerPrefs.GetString("Language"));
        Play.Click("Btn_next");
        Assert.Equal("English", shown.text);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Language"));
        Play.Click("Btn_last");
        Assert.Equal("日本語", shown.text);
    }

    /// <summary>
    /// Opening settings deactivates the tool bar, and Btn_continue activates it again. The sound
    /// button sets AudioManager.instance.StopAudio and shows the button's first child. Two bgm
    /// clicks give a pause, then a resume, and the good and more buttons each print an opened
    /// address. The output is cleared before settings are reopened, so the check for the "set"
    /// sound covers only that second opening.
    /// </summary>
    [Fact]
    public void SettingsToggleSoundAndMusicOpenAddressesAndContinueOrGoToTheMenu()
    {
        Play.Enter();
        Play.Click("Btn_setting", 0.5f);
        Assert.False(PanelManager.UIButtonPanelObj.activeSelf);
        Play.Click("Btn_sound");
        Assert.True(AudioManager.instance.StopAudio);
        Assert.True(Host.Find("Btn_sound").transform.GetChild(0).gameObject.activeSelf);
        Play.Click("Btn_bgm");
        Play.Click("Btn_bgm");
        Play.Click("Btn_good");
        Play.Click("Btn_more");
        string output = Play.Output.ToString();
        Assert.Contains("[sound] pause bgm", output);
        Assert.Contains("[sound] resume bgm", output);
        Assert.Contains("[open] https://play.google.com/store/apps/details", output);
        Assert.Contains("[open] https://play.google.com/store/apps/developer", output);
        Play.Output.GetStringBuilder().Clear();
        Play.Click("Btn_continue", 0.5f);
        Assert.True(PanelManager.UIButtonPanelObj.activeSelf);
        Play.Click("Btn_setting", 0.5f);
        Assert.DoesNotContain("[sound] play set", Play.Output.ToString());
        Play.Click("Btn_main", 0.5f);
        Assert.True(Play.Open("MainPanel"));
        Assert.False(Play.Open("SettingPanel"));
    }

    /// <summary>
    /// Reset asks through SurePanel before doing anything, and "no" only closes the question. After
    /// "yes", the held cup key reads as empty but the hint count of 3 remains, the main menu is
    /// back and UIButtonPanelObj is null again.
    /// </summary>
    [Fact]
    public void ResetAsksFirstThenWipesProgressButKeepsTheHintCount()
    {
        Play.Enter("cup");
        PlayerPrefs.SetInt(VarManager.REST_HINT_NUMBER, 3);
        Play.Click("Btn_setting", 0.5f);
        Play.Click("Btn_reset");
        Assert.Equal("Reset all progress?", Host.Find("SurePanel(Clone)/Text").GetComponent<Text>().text);
        Play.Click("no", 0.1f);
        Assert.False(Play.Open("SurePanel"));
        Play.Click("Btn_reset");
        Play.Click("yes", 0.2f);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("cup"));
        Assert.Equal(3, PlayerPrefs.GetInt(VarManager.REST_HINT_NUMBER));
        Assert.NotNull(Host.Find("MainPanel(Clone)/Buttons/Btn_start"));
        Assert.Null(PanelManager.UIButtonPanelObj);
    }

    /// <summary>
    /// From a fresh start, Btn_buy takes the hint count from 0 to 1. The video button prints the ad
    /// line and raises the count to 2.
    /// </summary>
    [Fact]
    public void StoreSellsAHintAndAVideoGivesOne()
    {
        Play.Start();
        Play.Click("Btn_store", 0.5f);
        Assert.Equal("Watch a video: 1 hint", Host.Find("Btn_buy0/TextM").GetComponent<Text>().text);
        Play.Click("Btn_buy");
        Assert.Equal(1, PlayerPrefs.GetInt(VarManager.REST_HINT_NUMBER));
        Play.Click("Btn_buy0");
        Assert.Contains("[ad] non-skippable video shown", Play.Output.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt(VarManager.REST_HINT_NUMBER));
        Play.Click("StorePanel(Clone)/Buttons/Btn_exit", 0.5f);
        Assert.False(Play.Open("StorePanel"));
    }

    /// <summary>
    /// With 2 hints, two uses bring the shown count to "0" and display hint1. Browsing back and
    /// forward switches between hint0 and hint1, and Show still has one child, so browsing replaces
    /// the shown hint instead of adding another. A use with none left opens the store instead.
    /// </summary>
    [Fact]
    public void HintsAreUsedOneByOneBrowsedAndOpenTheStoreWhenNoneAreLeft()
    {
        Play.Enter();
        PlayerPrefs.SetInt(VarManager.REST_HINT_NUMBER, 2);
        Play.Click("Btn_hint", 0.5f);
        Text rest = Host.Find("RestNumber").GetComponent<Text>();
        Assert.Equal("2", rest.text);
        Play.Click("Btn_use", 0.1f);
        Play.Click("Btn_use", 0.1f);
        Assert.Equal("0", rest.text);
        Assert.Equal("hint1(Clone)", Host.Find("Show").transform.GetChild(0).name);
        Play.Click("HintPanel(Clone)/Buttons/Btn_last", 0.1f);
        Play.Click("HintPanel(Clone)/Buttons/Btn_last", 0.1f);
        Assert.Equal("hint0(Clone)", Host.Find("Show").transform.GetChild(0).name);
        Play.Click("HintPanel(Clone)/Buttons/Btn_next", 0.1f);
        Assert.Equal("hint1(Clone)", Host.Find("Show").transform.GetChild(0).name);
        Assert.Equal(1, Host.Find("Show").transform.childCount);
        Play.Click("Btn_use", 0.5f);
        Assert.True(Play.Open("StorePanel"));
        Play.Click("StorePanel(Clone)/Buttons/Btn_exit", 0.5f);
        Play.Click("HintPanel(Clone)/Buttons/Btn_exit", 0.5f);
        Assert.False(Play.Open("HintPanel"));
    }

    /// <summary>
    /// Btn_tools switches the shown item's "_tool" key between 100 and 0 and sets currentToolName.
    /// Moving to the next item clears cup_tool. With two items held, a second Btn_nexthint stays on
    /// hammer, and two Btn_lasthint clicks return to cup.
    /// </summary>
    [Fact]
    public void ToolBarSelectsBrowsesAndMovesBetweenViews()
    {
        Play.Enter("cup", "hammer");
        Assert.Equal("cup", Play.Bar);
        Play.Click("Btn_tools");
        Assert.Equal(100, PlayerPrefs.GetInt("cup_tool"));
        Assert.Equal("cup", UIButtonPanel.currentToolName);
        Play.Click("Btn_tools");
        Assert.Equal(0, PlayerPrefs.GetInt("cup_tool"));
        Play.Click("Btn_tools");
        Play.Click("Btn_nexthint");
        Assert.Equal(0, PlayerPrefs.GetInt("cup_tool"));
        Assert.Equal("hammer", Play.Bar);
        Play.Click("Btn_nexthint");
        Assert.Equal("hammer", Play.Bar);
        Play.Click("Btn_lasthint");
        Play.Click("Btn_lasthint");
        Assert.Equal("cup", Play.Bar);
        // Next and last scene move between Game1Panel_J1 and Game2Panel_Y.
        Play.Click("Btn_nextscene", 1f);
        Assert.Equal("Game2Panel_Y", Play.Top);
        Play.Click("Btn_lastscene", 1f);
        Assert.Equal("Game1Panel_J1", Play.Top);
    }

    /// <summary>
    /// Taking the cup puts it on the bar, shows its tip, stores "cup" under the key "cup" and hides
    /// the cup. In a new state that already holds the hammer, Game2Panel_Y does not show the
    /// hammer.
    /// </summary>
    [Fact]
    public void PickedUpItemGoesToTheBarWithATipAndIsNotOfferedAgain()
    {
        Play.Enter();
        Play.Click("cup", 0.1f);
        Assert.Equal("cup", Play.Bar);
        Assert.Equal("Got: Cup!", Play.Tip);
        Assert.Equal("cup", PlayerPrefs.GetString("cup"));
        Assert.False(Play.Shown("Game1Panel_J1", "Back/EventButtons/cup"));
        Play.Enter("hammer");
        Play.Click("Btn_nextscene", 1f);
        Assert.False(Play.Shown("Game2Panel_Y", "Back/EventButtons/hammer"));
    }

    /// <summary>
    /// Clicked with no tool selected, enegryts leaves enegrybg hidden. Once the knife is selected,
    /// the same click reveals it, and taking it stores enegry, sets the basket sprite and marks
    /// hint11 complete.
    /// </summary>
    [Fact]
    public void KnifeOpensTheBasketWithTheEnergyDrink()
    {
        Play.Enter("knife");
        Play.Click("enegryts");
        Assert.False(Play.Shown("Game1Panel_J1", "Back/EventButtons/enegrybg"));
        Play.Click("Btn_tools");
        Play.Click("enegryts");
        Play.Click("enegrybg");
        Assert.Equal("enegry", PlayerPrefs.GetString("enegry"));
        Assert.Equal("enegrybg", Host.Find("enegrybg/Basket").GetComponent<Image>().sprite.name);
        Assert.Equal("complete", PlayerPrefs.GetString("hint11"));
        // When enegryused is already held, the basket no longer gives enegry.
        Play.Enter("enegryused");
        Play.Click("enegrybg");
        Assert.Equal(string.Empty, PlayerPrefs.GetString("enegry"));
    }

    /// <summary>
    /// Clicking the box does not open Game2Panel_J1 until both sides have been clicked, which
    /// raises the lid to a local y of 15. The four wheels are then clicked 9, 4, 3 and 7 times in
    /// wheel order before the map is taken.
    /// </summary>
    [Fact]
    public void BoxOpensWithBothSidesAndItsCloseUpGivesTheMapAndThePocketsThings()
    {
        Play.Enter();
        Play.Click("Btn_nextscene", 1f);
        Play.Click("box", 1f);
        Assert.False(Play.Open("Game2Panel_J1"));
        Play.Click("event_boxleft");
        Play.Click("event_boxright", 0.1f);
        Assert.Equal(15f, Host.Find("box/Lid").transform.localPosition.y);
        Play.Click("box", 1f);
        Assert.Equal("Game2Panel_J1", Play.Top);
        int[] clicks = { 9, 4, 3, 7 };
        for (int wheel = 0; wheel < 4; wheel++)
        {
            for (int i = 0; i < clicks[wheel]; i++)
            {
                Play.Click("EventButtons/passward" + wheel);
            }
        }
        // Taking the map stores it, sets EVENT_MAP to 100 and hides its Paper. After clothes, the
        // first pocket click shows pocket0; after two more clicks, the lighter and smoke keys are
        // set and pocket1 is shown.
        Play.Click("map");
        Assert.Equal("map", PlayerPrefs.GetString("map"));
        Assert.Equal(100, PlayerPrefs.GetInt(VarManager.EVENT_MAP));
        Assert.False(Play.Shown("Game2Panel_J1", "Back/EventButtons/map/Paper"));
        Play.Click("clothes");
        Play.Click("pocket");
        Assert.Equal("pocket0", Host.Find("pocket").GetComponent<Image>().sprite.name);
        Play.Click("pocket");
        Play.Click("pocket");
        Assert.Equal("lighter", PlayerPrefs.GetString("lighter"));
        Assert.Equal("smoke", PlayerPrefs.GetString("smoke"));
        Assert.Equal("pocket1", Host.Find("pocket").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// With the pipe selected, EventBtn_glassdoor2 takes it into pipeused, shows Pipe and starts
    /// the FlowUp tween. The next click on the same button enters Game6Panel_Y, which Play.Top and
    /// PanelBase.CurrentPanelName both report, with GameRoot.cd false.
    /// </summary>
    [Fact]
    public void PipeGoesInThenTheDoorLeadsToGame6Once()
    {
        Play.EnterGame3("pipe", "hammerused");
        Play.Click("Btn_tools");
        Play.Click("EventBtn_glassdoor2");
        Assert.Equal("pipe", PlayerPrefs.GetString("pipeused"));
        Assert.True(Play.Shown("Game3Panel_Y", "Back/EventButtons/EventBtn_glassdoor2/Pipe"));
        Assert.True(Host.Find("FlowUp").GetComponent<DOTweenAnimation>().isPlaying);
        Play.Click("EventBtn_glassdoor2", 1f);
        Assert.Equal("Game6Panel_Y", Play.Top);
        Assert.Equal("Game6Panel_Y", PanelBase.CurrentPanelName);
        Assert.False(GameRoot.cd);
        Play.Click("door", 1f);
        Assert.Equal("Game7Panel_Y", Play.Top);
        Play.Click("Btn_lastscene", 1f);
        Assert.Equal("Game6Panel_Y", Play.Top);
    }

    /// <summary>
    /// Using the selected water on the window sets cuptowindow to 100 and waterused, and shows
    /// EventShow. Clicking the water in Game4Panel_J1 gives it back, resets cuptowindow to 0 and
    /// hides EventShow.
    /// </summary>
    [Fact]
    public void WaterOnTheWindowSillCanBeTakenBack()
    {
        Play.EnterGame3("water");
        Play.Click("EventBtn_door", 1f);
        Play.Click("EventBtn_window", 1f);
        Play.Click("Btn_tools");
        Play.Click("window");
        Assert.Equal(100, PlayerPrefs.GetInt("cuptowindow"));
        Assert.Equal("water", PlayerPrefs.GetString("waterused"));
        Assert.True(Play.Shown("Game4Panel_J1", "Back/EventShow"));
        Play.Click("Game4Panel_J1(Clone)/Back/EventButtons/water");
        Assert.Equal("water", PlayerPrefs.GetString("water"));
        Assert.Equal(0, PlayerPrefs.GetInt("cuptowindow"));
        Assert.False(Play.Shown("Game4Panel_J1", "Back/EventShow"));
    }

    /// <summary>
    /// The switch turns OpenWater on, and the selected cup at the tap yields water and cupused.
    /// Smoke and its selection are written to PlayerPrefs directly instead of being picked up. The
    /// basin then shows gj3, and the switch gives a tip that the basin is in use instead of acting.
    /// </summary>
    [Fact]
    public void TapFillsTheCupThenSmokeAndLighterLightTheBasinAndWaterPutsItOut()
    {
        Play.EnterGame3("cup", "writecolor");
        Play.Click("EventBtn_exit", 1f);
        Play.Click("Btn_lastscene", 1f);
        Play.Click("EventBtn_door", 1f);
        Play.Click("EventBtn_washbasin", 1f);
        Play.Click("Game4Panel_J2(Clone)/Back/EventButtons/EventBtn_switch");
        Assert.True(Game4Panel_J2.OpenWater);
        Play.Click("Btn_tools");
        Play.Click("EventBtn_water");
        Assert.Equal("water", PlayerPrefs.GetString("water"));
        Assert.Equal("cup", PlayerPrefs.GetString("cupused"));
        Play.Click("Game4Panel_J2(Clone)/Back/EventButtons/EventBtn_switch");
        PlayerPrefs.SetString("smoke", "smoke");
        PlayerPrefs.SetInt("smoke_tool", 100);
        Play.Click("EventBtn_pool");
        Assert.True(Play.Shown("Game4Panel_J2", "Back/EventButtons/gj3"));
        Play.Click("Game4Panel_J2(Clone)/Back/EventButtons/EventBtn_switch", 0.1f);
        Assert.Equal("Not now: the basin is in use.", Play.Tip);
        // With the lighter also selected, the basin shows Fire, stores smokeused and shows
        // EventShow in Game5Panel_Y too. The switch then hides Game4Panel_J2's EventShow, and gj3
        // can be taken.
        PlayerPrefs.SetInt("lighter_tool", 100);
        Play.Click("EventBtn_pool");
        Assert.True(Play.Shown("Game4Panel_J2", "Back/EventShow/Fire"));
        Assert.Equal("smoke", PlayerPrefs.GetString("smokeused"));
        Assert.True(Play.Shown("Game5Panel_Y", "Back/EventShow"));
        Play.Click("Game4Panel_J2(Clone)/Back/EventButtons/EventBtn_switch");
        Assert.False(Play.Shown("Game4Panel_J2", "Back/EventShow"));
        Play.Click("gj3");
        Assert.Equal("gj3", PlayerPrefs.GetString("gj3"));
    }

    /// <summary>
    /// Without the key, the vent switch only gives a locked tip. With the key selected, its sprite
    /// becomes "switch", and Host.Click then reports that the switch takes no further clicks.
    /// </summary>
    [Fact]
    public void KeyTurnsTheVentSwitchAndTheForkFreesThePart()
    {
        Play.EnterGame3("key", "writecolor");
        Play.Click("EventBtn_door", 1f);
        Play.Click("EventBtn_ventilator", 1f);
        Play.Click("switch", 0.1f);
        Assert.Equal("The switch is locked. It needs a key.", Play.Tip);
        Play.Click("Btn_tools");
        Play.Click("switch");
        Assert.Equal("switch", Host.Find("switch").GetComponent<Image>().sprite.name);
        Assert.Equal("switch takes no clicks", Host.Click("switch"));
        Play.Click("Btn_lastscene", 1f);
        // gj1 gives a stuck tip until fork_tool is set to 100 directly, after which the click
        // takes gj1.
        Play.Click("EventBtn_cs", 1f);
        Play.Click("gj1", 0.1f);
        Assert.Equal("It is stuck. Something thin could get it out.", Play.Tip);
        PlayerPrefs.SetInt("fork_tool", 100);
        Play.Click("gj1");
        Assert.Equal("gj1", PlayerPrefs.GetString("gj1"));
    }

    /// <summary>
    /// The pizza tween moves on a click and is back at position 0 after leaving the view.
    /// Game6Panel_Y.Enter6J1 stays false after that visit.
    /// </summary>
    [Fact]
    public void Game6CloseUpsAndGame7SwitchMapSchoolAndHospitalEnding()
    {
        Play.EnterGame3("gj3", "map", "map_e", "hammerused", "pipeused");
        Play.Click("EventBtn_glassdoor2", 1f);
        Play.Click("EventBtn_rice", 1f);
        DOTweenAnimation pizza = Host.Find("pizza").GetComponent<DOTweenAnimation>();
        Play.Click("pizza", 0.5f);
        Assert.True(pizza.position > 0f);
        Play.Click("Btn_lastscene", 1f);
        Assert.Equal(0f, pizza.position);
        Assert.False(Game6Panel_Y.Enter6J1);
        Play.Click("EventBtn_clothleft", 1f);
        Assert.True(Play.Shown("Game6Panel_J3", "Back/EventShow"));
        Play.Click("Btn_lastscene", 1f);
        Play.Click("EventBtn_clothright", 1f);
        Play.Click("Btn_lastscene", 1f);
        // In Game7Panel_Y, the bar is moved to the next item and selected, and the switch takes
        // gj3 into gj3used, lights Light and starts the Bridge tween.
        Play.Click("door", 1f);
        Play.Click("Btn_nexthint");
        Play.Click("Btn_tools");
        Play.Click("Game7Panel_Y(Clone)/Back/EventButtons/EventBtn_switch");
        Assert.Equal("gj3", PlayerPrefs.GetString("gj3used"));
        Assert.True(Play.Shown("Game7Panel_Y", "Back/EventButtons/EventBtn_switch/Light"));
        Assert.True(Host.Find("Bridge").GetComponent<DOTweenAnimation>().isPlaying);
        // The map view takes the selected map into mapused. School shows Game6Panel_J2's
        // EventShow. Hospital sets arrivedhos to 100 and ends on Game5Panel_Y with LastEnd shown.
        Play.Click("EventBtn_map", 1f);
        Play.Click("Btn_tools");
        Play.Click("Game7Panel_J1(Clone)/Back/EventShow");
        Assert.Equal("map", PlayerPrefs.GetString("mapused"));
        Play.Click("school");
        Assert.True(Play.Shown("Game6Panel_J2", "Back/EventShow"));
        Play.Click("hospital");
        Assert.Equal(100, PlayerPrefs.GetInt("arrivedhos"));
        Assert.Equal("Game5Panel_Y", Play.Top);
        Assert.True(Play.Shown("Game5Panel_Y", "LastEnd"));
    }

    /// <summary>
    /// Each run reads its commands from standard input. The first run waits out the intro, takes
    /// the cup and prints the scene. The second run, in the same folder, starts without the train
    /// intro and already shows the cup on the tool bar, which can only come from the file the first
    /// run left there.
    /// </summary>
    [Fact]
    public void ProgressSurvivesARestartOfTheProgram()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        Assert.Contains("Label \"Got: Cup!\"", RunExample(folder, "click Btn_start\nwait 16\nclick cup\nwait 0.3\nshow\n"));
        string again = RunExample(folder, "click Btn_start\nwait 1.5\nshow\n");
        Assert.DoesNotContain("train", again);
        Assert.Contains("Btn_tools [cup]", again);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Runs Example.dll, found beside the test assembly, under dotnet with the given folder as its
    /// working directory, feeds it the input and returns everything it printed.
    /// </summary>
    private static string RunExample(string folder, string input)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            // Closing standard input gives the program end of input once the commands run out.
            process.StandardInput.Close();
            // The output is read to its end before WaitForExit: a child that fills the output pipe
            // blocks until someone reads it, so waiting first could hang.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }
}
