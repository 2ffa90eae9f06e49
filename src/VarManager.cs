/*
 * Holds global game state: a lazily created singleton, the PlayerPrefs key names and codes used
 * across panels, and cached lists of hints, tools and used tools read from PlayerPrefs. Event
 * flags are ints where any non-zero value means done. The list readers only add stored values not
 * already present; a hint leaves its list only through RemoveHint. ClearVar wipes PlayerPrefs
 * except the remaining hint count and "AD", and drops the singleton so the next GetInstance
 * rebuilds the lists. CurrentHintIndex is the cursor for stepping through hints.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全局变量单例类
/// </summary>
public class VarManager
{
    /// <summary>
    /// Null until GetInstance first runs, and set back to null by ClearVar.
    /// </summary>
    public static VarManager instance = null;
    /// <summary>
    /// Starts at -1 so the first GetNextHintName returns index 0.
    /// </summary>
    public int CurrentHintIndex = -1;
    /// <summary>
    /// 道具本地列表
    /// </summary>
    public List<string> tools;
    /// <summary>
    /// 已经消耗的道具
    /// </summary>
    public List<string> usedTools;
    /// <summary>
    /// 提示键名
    /// </summary>
    public List<string> hints;
    /// <summary>
    /// 当前提示数量
    /// </summary>
    public int CurrentHintMaxNum = 0;

    public const string HINT0 = "hint0";
    public const string HINT1 = "hint1";
    public const string HINT2 = "hint2";
    public const string HINT3 = "hint3";
    public const string HINT4 = "hint4";
    public const string HINT5 = "hint5";
    public const string HINT6 = "hint6";
    public const string HINT7 = "hint7";
    public const string HINT8 = "hint8";
    public const string HINT9 = "hint9";
    public const string HINT10 = "hint10";
    public const string HINT11 = "hint11";
    public const string HINT12 = "hint12";
    public const string HINT13 = "hint13";
    public const string HINT14 = "hint14";
    public const string HINT15 = "hint15";
    /// <summary>
    /// Slot count for the "hint0" to "hint15" keys scanned by BuyHint and GetHints.
    /// </summary>
    public const int HINT_MAX_NUMBER = 16;
    public const string RESTORE = "RESTORE";
    public const string SureReset = "SureReset";
    /// <summary>
    /// 道具名字
    /// </summary>
    public const string CUP = "cup";
    public const string ANNIHILATOR = "annihilator";
    public const string COFFEE = "coffee";
    public const string ENEGRY = "enegry";
    public const string FORK = "fork";
    public const string HAMMER = "hammer";
    public const string KEY = "key";
    public const string KNIFE = "knife";
    public const string LIGHTER = "lighter";
    public const string MAP = "map";
    public const string NEEDLE = "needle";
    public const string PAPER = "paper";
    public const string PIPE = "pipe";
    public const string SCREWDRIVER = "screwdriver";
    public const string SMOKE = "smoke";
    public const string SPOON = "spoon";
    public const string WATER = "water";
    public const string GJ0 = "gj0";
    public const string GJ1 = "gj1";
    public const string GJ2 = "needlegj1";
    public const string GJ3 = "gj3";
    public const string XUE = "xue";
    public const string ONE_START = "ONE_START";
    public const string ONE_START_CUP = "ONE_START_CUP";
    //道具总数
    public const int TOOL_NUMBER = 20;
    //事件按钮的名称
    public const string EVENT_BTN_HEAD_NAME = "EventButtons";
    //工具系列的名字
    public const string TOOL_HEAD_NAME = "TOOL_";
    //已经消耗的工具
    public const string TOOL_HEAD_USED_NAME = "USED_TOOL_";
    //精灵图的名字
    public const string EVENT_SCR = "EVENT_SCT";
    //事件密码永远是8326
    public const int PASSWARD0 = 8;
    public const int PASSWARD1 = 3;
    public const int PASSWARD2 = 2;
    public const int PASSWARD3 = 6;
    //大事件
    public const string EVENT_POCKET0 = "pocket0";
    public const string EVENT_POCKET1 = "pocket1";
    public const string EVENT_ENEGRY = "enegry_e";
    public const string EVENT_MAP = "map_e";
    public const string EVENT_LIGHT = "lighting_e";
    //工具切换
    public const string EVENT_CUPTODESK = "cuptodesk";
    public const string EVENT_CUPTOWINDOW = "cuptowindow";
    //工具图片改变
    public const string EVENT_VIOLET = "violetcolor";
    public const string EVENT_WRITE = "writecolor";
    //到学校
    public const string EVENT_MAP_SCHOOL = "mapschool";
    public const string EVENT_ARRIVED_SCHOOL = "arrivedschool";
    public const string EVENT_ARRIVED_HOS = "arrivedhos";
    public const string EVENT_MAP_END = "mapend";
    //工具收集
    public const string EVENT_TOOL_CUP = "cup_tool";
    public const string EVENT_TOOL_ENEGRY = "enegry_tool";
    public const string EVENT_TOOL_WATER = "water_tool";
    public const string EVENT_TOOL_KEY = "key_tool";
    public const string EVENT_TOOL_HAMMER = "hammer_tool";
    public const string EVENT_TOOL_LIGHTER = "lighter_tool";
    public const string EVENT_TOOL_MAP = "map_tool";
    public const string EVENT_TOOL_NEEDLE = "needle_tool";
    public const string EVENT_TOOL_SMOKE = "smoke_tool";
    public const string EVENT_TOOL_SCREWDRIVER = "screwdriver_tool";
    public const string EVENT_TOOL_FORK = "fork_tool";
    public const string EVENT_TOOL_SPOON = "spoon_tool";
    public const string EVENT_TOOL_PAPER = "paper_tool";
    public const string EVENT_TOOL_PIPE = "pipe_tool";
    public const string EVENT_TOOL_COFFEE = "coffee_tool";
    public const string EVENT_TOOL_KNIFE = "knife_tool";
    public const string EVENT_TOOL_ANNIHILATOR = "annihilator_tool";
    public const string EVENT_TOOL_GJ0 = "gj0_tool";
    public const string EVENT_TOOL_GJ1 = "gj1_tool";
    public const string EVENT_TOOL_GJ2 = "needlegj1_tool";
    public const string EVENT_TOOL_GJ3 = "gj3_tool";
    public const string EVENT_TOOL_XUE = "xue_tool";

    public const string Language = "Language";
    public const string LanguageEN = "EN";
    public const string LanguageCH = "CH";
    public const string LanguageJS = "JS";

    public const string ZM1 = "ZM1";
    public const string ZM2 = "ZM2";
    public const string ZM3 = "ZM3";
    public const string ZM4 = "ZM4";
    public const string ZM5 = "ZM5";
    public const string ZM6 = "ZM6";
    public const string ZM7 = "ZM7";
    public const string ZM8 = "ZM8";
    public const string ZM9 = "ZM9";
    /// <summary>
    /// Each name is a PlayerPrefs key read by GetTools, and with "used" appended (for example
    /// "cupused") by GetUsedTools. GJ2's key is "needlegj1".
    /// </summary>
    public string[] toolNames = { CUP, ANNIHILATOR, COFFEE, FORK, HAMMER, KEY, LIGHTER, MAP, NEEDLE, PAPER, PIPE, SCREWDRIVER, SMOKE, SPOON, WATER, KNIFE, ENEGRY, GJ0, GJ1, GJ2, GJ3, XUE };

    /// <summary>
    /// 用过的提示的数量
    /// </summary>
    public const string USED_HINT_NUMBER = "used_hint_number";
    /// <summary>
    /// 剩余提示数量
    /// </summary>
    public const string REST_HINT_NUMBER = "rest_hint_number";

    /// <summary>
    /// 获得实例
    /// </summary>
    public static VarManager GetInstance()
    {
        // Creation also loads the saved hints, so hints and CurrentHintMaxNum are filled from the
        // start.
        if (instance == null)
        {
            instance = new VarManager();
            instance.GetHints();
        }
        return instance;
    }
    /// <summary>
    /// 买到的额提示
    /// </summary>
    public int BuyHint()
    {
        //获得已经存储提示的个数
        int num = -1;
        // Stores the first empty hint slot as "hint" + i and returns its index. If all 16 slots
        // are filled, nothing is written and -1 is returned.
        for (int i = 0; i < HINT_MAX_NUMBER; i++)
        {
            // A slot marked "complete" by RemoveHint is not empty, so a finished hint's slot is
            // never handed out again.
            string str = PlayerPrefs.GetString("hint" + i);
            Debug.Log(str + i);
            if (str == string.Empty)
            {
                PlayerPrefs.SetString("hint" + i, "hint" + i);
                num = i;
                break;
            }
        }
        return num;
    }
    /// <summary>
    /// 获得全部提示
    /// </summary>
    public List<string> GetHints()
    {
        if (hints == null)
        {
            hints = new List<string>();
        }
        for (int i = 0; i < HINT_MAX_NUMBER; i++)
        {
            string str;
            str = PlayerPrefs.GetString("hint" + i);

            // Skips unset slots, values already listed and slots marked "complete". Bought hints
            // store their own key as value, so the list holds names like "hint3".
            if (str != string.Empty && str != null && !hints.Contains(str))
            {
                if (str!="complete")
                {
                    hints.Add(str);
                    Debug.Log("提示箱" + str + "箱里有：" + hints.Count);
                }
            }
        }
        // Also kept in step by RemoveHint after a removal.
        CurrentHintMaxNum = hints.Count;
        return hints;
    }
    /// <summary>
    /// 获取全部道具
    /// </summary>
    public List<string> GetTools()
    {
        if (tools == null)
        {
            tools = new List<string>();
        }
        for (int i = 0; i < toolNames.Length; i++)
        {
            string str = PlayerPrefs.GetString(toolNames[i]);
            // The stored value, not the key, is added. Nothing is ever removed here, so a tool
            // deleted from PlayerPrefs stays listed until the singleton is rebuilt.
            if (str != string.Empty && str != null && !tools.Contains(str))
            {
                tools.Add(str);
                Debug.Log("道具tianjia" + str + "箱里有：" + tools.Count);
            }
        }
        return tools;
    }
    /// <summary>
    /// 获得使用过的道具
    /// </summary>
    public List<string> GetUsedTools()
    {
        if (usedTools == null)
        {
            usedTools = new List<string>();
        }
        for (int i = 0; i < toolNames.Length; i++)
        {
            string str = PlayerPrefs.GetString(toolNames[i] + "used");
            if (str != string.Empty && str != null && !usedTools.Contains(str))
            {
                usedTools.Add(str);
                Debug.Log("消耗道具箱里有：" + usedTools.Count);
            }
        }
        return usedTools;
    }
    /// <summary>
    /// 清除回到最开始的状态
    /// </summary>
    public void ClearVar()
    {
        // Dropping the singleton discards the cached lists; the following lines reset static state
        // held by other classes.
        instance = null;
        UIButtonPanel.SceneJ = false;
        MainPanel.once = true;
        GameRoot.cd = true;
        Game3Panel_Y.clickTimes = 0;
        //重置界面的碎片
        PanelBase.ResetVar();
        PanelManager.ResetVar();
        // Both values must be read before DeleteAll and written back after it, or they would be
        // lost with everything else.
        int hintNumber = PlayerPrefs.GetInt(REST_HINT_NUMBER);
        int ad = PlayerPrefs.GetInt("AD");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(REST_HINT_NUMBER, hintNumber);
        PlayerPrefs.SetInt("AD", ad);
    }
    /// <summary>
    /// 删除提示
    /// </summary>
    public static void RemoveHint(string key)
    {
        // Marking the slot "complete" keeps GetHints from re-adding it and BuyHint from reusing
        // it. The used-hint counter rises on every call, even for a key not currently listed.
        PlayerPrefs.SetString(key, "complete");
        //提示增加一个
        PlayerPrefs.SetInt(VarManager.USED_HINT_NUMBER, PlayerPrefs.GetInt(VarManager.USED_HINT_NUMBER) + 1);
        // Each GetHints call re-reads PlayerPrefs, but the slot is now "complete", so the removed
        // key is not added back.
        if (GetInstance().GetHints().Contains(key))
        {
            GetInstance().GetHints().Remove(key);
            GetInstance().CurrentHintMaxNum = GetInstance().GetHints().Count;
        }
    }
    /// <summary>
    /// 获得事件状态
    /// </summary>
    /// <param name="EventName"></param>
    /// <returns></returns>
    public static bool GetEventResult(string EventName)
    {
        // A missing key reads as 0 (false); the panels write 100 to set a flag, and any non-zero
        // value counts as true.
        if (PlayerPrefs.GetInt(EventName) != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获得事件状态
    /// </summary>
    /// <param name="EventName"></param>
    /// <returns></returns>
    public static int GetIntEventResult(string EventName)
    {
        return PlayerPrefs.GetInt(EventName);
    }
    /// <summary>
    /// 获得事件状态
    /// </summary>
    /// <param name="EventName"></param>
    /// <returns></returns>
    public static string GetStringEventResult(string EventName)
    {
        return PlayerPrefs.GetString(EventName);
    }
    /// <summary>
    /// 回复提示的数量
    /// </summary>
    /// <param name="num"></param>
    public static void AddHintNumber(int num)
    {
        int hintNumber = VarManager.GetIntEventResult(VarManager.REST_HINT_NUMBER);
        // No cap is applied, and a negative num lowers the count.
        hintNumber += num;
        PlayerPrefs.SetInt(VarManager.REST_HINT_NUMBER, hintNumber);
        Debug.Log("增加了" + num + "个提示");
        Debug.Log("已经拥有了" + VarManager.GetIntEventResult(VarManager.REST_HINT_NUMBER));
    }
    /// <summary>
    /// 使用提示的数量
    /// </summary>
    public static bool UseHintNumber()
    {
        int hintNumber = VarManager.GetIntEventResult(VarManager.REST_HINT_NUMBER);
        //减少提示个数，目的是使用提示
        if (hintNumber <= 0)
        {
            // At 0 or below nothing is written and false is returned; otherwise, for example, 3
            // becomes 2 and true is returned.
            return false;
        }
        else
        {
            hintNumber--;
        }
        PlayerPrefs.SetInt(VarManager.REST_HINT_NUMBER, hintNumber);
        Debug.Log("已经拥有了" + VarManager.GetIntEventResult(VarManager.REST_HINT_NUMBER));
        return true;
    }
    public string GetLastHintName()
    {
        // Re-reads PlayerPrefs first so newly bought hints can be reached; with no hints it
        // returns "hint" and leaves the cursor unchanged.
        GetHints();
        Debug.Log(hints.Count);
        if (hints.Count <= 0)
        {
            return "hint";
        }
        else
        {
            CurrentHintIndex--;
            Debug.Log(CurrentHintIndex);
            // Stepping back from index 0, or from the starting -1, wraps to the last hint; with 3
            // hints, index 0 goes to 2. An index left past the end by removed hints lands on the
            // last one too.
            if (CurrentHintIndex < 0 || CurrentHintIndex >= hints.Count)
            {
                CurrentHintIndex = hints.Count - 1;
                Debug.Log(hints[CurrentHintIndex]);
                return hints[CurrentHintIndex];
            }
            else
            {
                Debug.Log(hints[CurrentHintIndex]);
                return hints[CurrentHintIndex];
            }
        }
    }
    public string GetNextHintName()
    {
        // Refreshes the list, then steps forward with wrap: with 3 hints, index 2 becomes 3, which
        // is out of range, so the result is index 0. From the starting -1 the first call gives
        // index 0.
        GetHints();
        if (hints.Count <= 0)
        {
            return "hint";
        }
        else
        {
            CurrentHintIndex++;
            if (CurrentHintIndex < hints.Count)
            {
                return hints[CurrentHintIndex];
            }
            CurrentHintIndex = 0;
            return hints[CurrentHintIndex];
        }
    }
}
