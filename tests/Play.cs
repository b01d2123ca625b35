using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start's scenes and commands, as a user would.</summary>
static class Play
{
    /// <summary>A fresh start of the program; with a new data folder unless it is a restart.</summary>
    public static void Start(bool restart = false)
    {
        AchievementManager kept = Object.FindObjectOfType<AchievementManager>();
        if (kept)
        {
            Object.Destroy(kept.gameObject);
        }
        AchievementManager.isCloned = false;
        GameInfo.haveSaveData = false;
        if (!restart)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Application.persistentDataPath = folder;
            GameInfo.SavePath = folder + "/SaveData.txt";
        }
        Program.Start();
    }

    /// <summary>A new game on the given difficulty, past the advice and the fade.</summary>
    public static void NewGame(int difficulty)
    {
        Start();
        PlayerPrefs.SetInt("Difficulty", difficulty);
        Run("tap", "tap", "click Start", "wait 3");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>The show line of the first visible object of that name, or null.</summary>
    public static string Line(string name)
    {
        return Program.Show().FirstOrDefault(l => l.StartsWith(name + ":"));
    }

    public static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    /// <summary>Opens the menu, clicks the activity by its label and closes the menu again.</summary>
    public static void Do(string menu, string activity, bool confirm = false)
    {
        Run("click " + menu);
        string label = Engine.Visible().Select(go => go.GetComponent<Text>()).First(t => t && t.text.StartsWith(activity)).text;
        Run("click " + label);
        if (confirm)
        {
            Run("click Yes");
        }
        Run("click " + menu);
    }

    public static GameEventInfo Activity(int id)
    {
        return GameInfo.EventInfos.First(e => e.id == id);
    }

    /// <summary>Only this news item can be drawn, and surely.</summary>
    public static void OnlyNews(int id)
    {
        foreach (NewsInfo news in GameInfo.NewsInfos)
        {
            news.probability = news.id == id ? 1 : 0;
        }
    }

    /// <summary>Sleeps (on difficulty 1) until past 8:00 of the next day.</summary>
    public static void NextMorning()
    {
        int day = GameInfo.Date.Day;
        while (GameInfo.Date.Day == day || GameInfo.Date.Hour < 8)
        {
            Do("Rest", "睡觉");
        }
    }

    public static bool Unlocked(int index)
    {
        return (PlayerPrefs.GetInt("Achievement") & (1 << index)) != 0;
    }
}
