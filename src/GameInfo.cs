/*
 * Holds all game state in static fields behind properties that clamp the values and raise a change
 * event, so the UI and GameManager react to every assignment. Most setters raise their event
 * before storing, so a handler that reads the property still sees the old value and can compute
 * the delta; MasksMoney stores first instead. The Date setter also raises OnEverday at each 8
 * o'clock it passes. Init resets state for a new game and clears every handler, Init(Save)
 * restores a loaded game, and SaveGame and LoadGame move the state to and from a JSON file.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
// 游戏信息管理
public static class GameInfo
{
    private static Role role     = null; // 角色

    // 属性
    private static int health    = 100;      // 生命
    private static int healthMax = 100;      // 生命最大值

    private static int hunger    = 100;      // 饥饿
    private static int hungerMax = 100;      // 饥饿最大值

    private static int mood      = 100;      // 情绪
    private static int moodMax   = 100;      // 情绪最大值

    /// <summary>
    /// These starting values are written directly, so the setters' 99999 cap does not apply to
    /// them; Init assigns 1000.
    /// </summary>
    private static int money     = 1000000000;   // 金钱
    private static int food      = 1000000;     // 食物

    private static int masks     = 10;       // 口罩
    private static int masksMoney= 10;       // 口罩价格
    /// <summary>
    /// Fraction subtracted from the base price in GetMasksMoney, drawn from -0.5 to 0.5 by
    /// SetMasksMoneyFloating.
    /// </summary>
    private static float masksMoneyFloating = 0f;       // 口罩价格波动百分比
    private static int masksStock= 10;       // 口罩库存

    private static int outs      = 0;        // 出行次数
    private static int dangerOuts   = 0;     // 危险出行次数
    /// <summary>
    /// GameManager.Quarantines treats a date that casts to 0 as meaning no danger trip has happened
    /// yet.
    /// </summary>
    private static Date dangerOutsDate = new Date();     // 最近一次危险出行的时间

    private static Date date     = new Date(0, 8);  // 时间

    private static GameEventInfo newEvent = null;  // 最新事件
    private static NewsInfo newNews       = null;  // 最新新闻
    private static List<GameEventInfo> eventInfos = new List<GameEventInfo>();  // 事件
    private static List<NewsInfo> newsInfos       = new List<NewsInfo>();       // 新闻
    /// <summary>
    /// Init() does not reset this; only Init(Save) and the EndDay setter assign it.
    /// </summary>
    private static int endDay; //结束天数，在游戏初始化时，在游戏管理器类中初始化。

    /// <summary>
    /// GameManager.InitRole uses this to pick roles whose 难度 column matches; Init() leaves it
    /// unchanged.
    /// </summary>
    public static int difficulty = 1;

    /// <summary>
    /// When true, GameManager.Awake tries LoadGame before it builds a new game; Init() resets it to
    /// false.
    /// </summary>
    public static bool isLoad = false;

    /// <summary>
    /// Evaluated once when the class initializes; SaveGame overwrites this file on each call.
    /// </summary>
    public static string SavePath = Application.persistentDataPath + "/SaveData.txt";
    /// <summary>
    /// deleteSaveData clears this when it removes the file.
    /// </summary>
    public static bool haveSaveData = false;

    /// <summary>
    /// 更改事件的委托声明
    /// </summary>
    public delegate void OnChangeInt(int value);
    public delegate void OnChangeDate(Date value);
    public delegate void OnChangeEvent(GameEventInfo value);
    public delegate void OnChangeNews(NewsInfo value);
    public delegate void OnEvent();
    public delegate void OnChangeString(string value);

    public static event OnChangeInt OnHealth;
    public static event OnChangeInt OnHealthMax;
    public static event OnChangeInt OnHunger;
    public static event OnChangeInt OnHungerMax;
    public static event OnChangeInt OnMood;
    public static event OnChangeInt OnMoodMax;
    public static event OnChangeInt OnMoney;
    public static event OnChangeInt OnFood;
    public static event OnChangeInt OnMasks;
    public static event OnChangeInt OnMasksMoney;
    public static event OnChangeInt OnMasksStock;
    public static event OnChangeInt OnOuts;
    public static event OnChangeInt OnDangerOuts;
    public static event OnChangeDate OnDate;
    public static event OnChangeDate OnDangerOutsDate;
    public static event OnChangeEvent OnNewEvent;
    public static event OnChangeNews OnNewNews;
    /// <summary>
    /// Raised by the Date setter once for each 8 o'clock that a date change passes.
    /// </summary>
    public static event OnEvent OnEverday;
    public static event OnChangeString OnPrompt;

    /// <summary>
    /// 健康状况属性
    /// </summary>
    public static int Health
    {
        get 
        { 
            return health;
        }
        set
        {
            // Clamped to 0..HealthMax; with a maximum of 100, for example, 130 becomes 100 and -5
            // becomes 0.
            int temp = value;
            if(temp > HealthMax)
            {
                temp = HealthMax;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            // Handlers run before health is updated, so Health read inside them is still the old
            // value; the bars and labels use this to compute the pop-up delta.
            OnHealth?.Invoke(temp);
            health = temp;
        }
    }
    /// <summary>
    /// 生命最大值属性
    /// </summary>
    public static int HealthMax
    {
        get 
        { 
            return healthMax;
        }
        set
        {
            // Not clamped and not applied to the current health, which is only checked again on
            // its next assignment.
            OnHealthMax?.Invoke(value);
            healthMax = value;
        }
    }

    /// <summary>
    /// 饥饿属性
    /// </summary>
    public static int Hunger
    {
        get
        {
            return hunger;
        }
        set
        {
            int temp = value;
            // Clamped to 0..HungerMax in the same way as Health.
            if(temp > HungerMax)
            {
                temp = HungerMax;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnHunger?.Invoke(temp);
            hunger = temp;
        }
    }
    /// <summary>
    /// 食物最大值属性
    /// </summary>
    public static int HungerMax
    {
        get
        {
            return hungerMax;
        }
        set
        {
            OnHungerMax?.Invoke(value);
            hungerMax = value;
        }
    }

    /// <summary>
    /// 情绪属性
    /// </summary>
    public static int Mood
    {
        get { return mood; }
        set 
        { 
            // Clamped to 0..MoodMax in the same way as Health.
            int temp = value;
            if(temp > MoodMax)
            {
                temp = MoodMax;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnMood?.Invoke(temp);    // 情绪更改
            mood = temp;
        }
    }
    /// <summary>
    /// 情绪最大值属性
    /// </summary>
    public static int MoodMax
    {
        get
        {
            return moodMax;
        }
        set
        {
            OnMoodMax?.Invoke(value);
            moodMax = value;
        }
    }

    /// <summary>
    /// 金钱属性
    /// </summary>
    public static int Money
    {
        get { return money; }
        set 
        {
            int temp = value;
            // Capped at 99999 and floored at 0; for example, Money += 500 from 99800 stores 99999,
            // and the event carries 99999.
            if(temp > 99999)
            {
                temp = 99999;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnMoney?.Invoke(temp);
            money = temp;
        }
    }
    /// <summary>
    /// 食物属性
    /// </summary>
    public static int Food
    {
        get { return food; }
        set 
        {
            int temp = value;
            if(temp > 99999)
            {
                temp = 99999;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnFood?.Invoke(temp);
            food = temp;
        }
    }

    /// <summary>
    /// 口罩属性
    /// </summary>
    public static int Masks
    {
        get { return masks; }
        set 
        {
            int temp = value;
            // Clamped to 0..999.
            if(temp > 999)
            {
                temp = 999;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnMasks?.Invoke(temp);
            masks = temp;
        }
    }

    /// <summary>
    /// 口罩价格属性
    /// </summary>
    public static int MasksMoney
    {
        get { return masksMoney; }
        set 
        {
            int temp = value;
            if(temp > 9999)
            {
                temp = 9999;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            // Unlike the other setters, this stores the value first, so OnMasksMoney handlers
            // already see the new price through GetMasksMoney.
            masksMoney = temp;
            OnMasksMoney?.Invoke(temp);
        }
    }


    public static int GetMasksMoney
    {
        // Rounds the floated price to the nearest integer: a base of 10 with floating 0.25 gives
        // 7.5 + 0.5 = 8, and with -0.5 gives 15.5, truncated to 15.
        get { return (int)(MasksMoney * (1.0f - MasksMoneyFloating) + 0.5f);  }
    }

    public static void SetMasksMoneyFloating()
    {
        // The float Range includes both ends, so the price shown lies between half and one and a
        // half times MasksMoney; no event is raised here.
        masksMoneyFloating = UnityEngine.Random.Range(-0.5f, 0.5f);
    }

    /// <summary>
    /// 口罩库存属性
    /// </summary>
    public static int MasksStock
    {
        get { return masksStock; }
        set 
        {
            int temp = value;
            if(temp > 9999)
            {
                temp = 9999;
            }
            else if(temp < 0)
            {
                temp = 0;
            }

            OnMasksStock?.Invoke(temp);
            masksStock = temp;
        }
    }

    /// <summary>
    /// 出行次数属性
    /// </summary>
    public static int Outs
    {
        get { return outs; }
        set 
        {
            // Not clamped; OnOuts receives the raw value.
            OnOuts?.Invoke(value);
            outs = value;
        }
    }

    /// <summary>
    /// 危险出行次数属性
    /// </summary>
    public static int DangerOuts
    {
        get { return dangerOuts; }
        set 
        {
            OnDangerOuts?.Invoke(value);
            dangerOuts = value;
        }
    }

    /// <summary>
    /// 时间属性
    /// </summary>
    public static Date Date
    {
        get { return date; }
        set 
        {
            // Raised with the target date while date still holds the old one.
            OnDate?.Invoke(value);
            // 判断时间是否是每天的八点，是将触发EverDay事件
            Date startDate = date;
            // The difference is used as the number of single startDate++ steps; zero or a negative
            // value means no step, so moving back in time raises no OnEverday.
            int hours = value - startDate;
            for(int i = 0; i < hours; ++i)
            {
                startDate++;
                if(startDate.Hour == 8)
                {
                    // date is moved to each 8 o'clock before OnEverday, so its handlers see the
                    // start of that day rather than the old or final time; a jump that spans two
                    // mornings raises it twice.
                    date = startDate;
                    OnEverday?.Invoke();
                }    
            }

            // The final target date is stored only after all morning handlers have run.
            date = value;
        }
    }

    /// <summary>
    /// 最新事件属性
    /// </summary>
    public static GameEventInfo NewEvent
    {
        get { return newEvent; }
        set 
        {
            // Handlers run before newEvent is stored.
            OnNewEvent?.Invoke(value);
            newEvent = value;
        }
    }

    /// <summary>
    /// 最新新闻属性
    /// </summary>
    public static NewsInfo NewNews
    {
        get { return newNews; }
        set 
        {
            OnNewNews?.Invoke(value);
            newNews = value;
        }
    }

    public static List<GameEventInfo> EventInfos
    {
        get { return eventInfos; }
        // Replaces the list reference; any caller holding the old list keeps it.
        set { eventInfos = value; }
    }

    public static List<NewsInfo> NewsInfos
    {
        get { return newsInfos; }
        set { newsInfos = value; }
    }

    public static Role Role
    {
        get { return role; }
        set  { role = value; }
    }

    /// <summary>
    /// 最近一次危险出行时间属性
    /// </summary>
    public static Date DangerOutsDate
    {
        get { return dangerOutsDate; }
        set
        {
            OnDangerOutsDate?.Invoke(value);
            dangerOutsDate = value;
        }
    }

    public static float MasksMoneyFloating
    {
        get { return masksMoneyFloating; }    
    }

    /// <summary>
    /// Resets state for a fresh game. Fields are written directly, so no events fire. difficulty
    /// and endDay are left unchanged, and LogoutEvent drops every handler so destroyed scene
    /// objects stop receiving events.
    /// </summary>
    public static void Init()
    {
        role            = null;     // 角色

        // 属性
        health          = 100;      // 生命
        healthMax       = 100;      // 生命最大值

        hunger          = 100;      // 饥饿
        hungerMax       = 100;      // 饥饿最大值

        mood            = 100;      // 情绪
        moodMax         = 100;      // 情绪最大值

        money           = 1000;     // 金钱
        food            = 1000;     // 食物

        masks           = 10;       // 口罩
        masksMoney      = 10;       // 口罩价格
        masksMoneyFloating = 0.0f;            // 口罩价格波动百分比
        masksStock      = 10;       // 口罩库存

        outs            = 0;        // 出行次数
        dangerOuts      = 0;        // 危险出行次数

        dangerOutsDate  =  new Date();        // 最近一次危险出行的时间

        date            = new Date(0, 8);  // 时间

        newEvent        = null;     // 最新事件
        newNews         = null;     // 最新新闻
        eventInfos      = new List<GameEventInfo>();  // 事件
        newsInfos       = new List<NewsInfo>();       // 新闻

        isLoad          = false;
        LogoutEvent();
    }


    /// <summary>
    /// Copies every saved field directly, without clamping or events. Unlike Init(), it keeps the
    /// current handlers and also restores difficulty and endDay.
    /// </summary>
    public static void Init(Save save)
    {
        role            = save.role;            // 角色

        // 属性
        health          = save.health;          // 生命
        healthMax       = save.healthMax;       // 生命最大值

        hunger          = save.hunger;          // 饥饿
        hungerMax       = save.hungerMax;       // 饥饿最大值

        mood            = save.mood;            // 情绪
        moodMax         = save.moodMax;         // 情绪最大值

        money           = save.money;           // 金钱
        food            = save.food;            // 食物

        masks           = save.masks;           // 口罩
        masksMoney      = save.masksMoney;      // 口罩价格
        masksMoneyFloating = save.masksMoneyFloating;    // 口罩价格波动百分比
        masksStock      = save.masksStock;      // 口罩库存

        outs            = save.outs;            // 出行次数
        dangerOuts      = save.dangerOuts;      // 危险出行次数

        dangerOutsDate = save.dangerOutsDate;          // 最近一次危险出行的时间

        date            = save.date;            // 时间

        newEvent        = save.newEvent;        // 最新事件
        newNews         = save.newNews;         // 最新新闻
        eventInfos      = save.eventInfos;      // 事件
        newsInfos       = save.newsInfos;       // 新闻

        difficulty      = save.difficulty;
        endDay = save.endDay;
    }

    /// <summary>
    /// Only this class can set its events to null; doing so removes all subscribers at once.
    /// </summary>
    public static void LogoutEvent()
    {
        OnHealth        = null;
        OnHealthMax     = null;
        OnHunger        = null;
        OnHungerMax     = null;
        OnMood          = null;
        OnMoodMax       = null;
        OnMoney         = null;
        OnFood          = null;
        OnMasks         = null;
        OnMasksMoney    = null;
        OnMasksStock    = null;
        OnOuts          = null;
        OnDangerOuts    = null;
        OnDangerOutsDate = null;
        OnDate          = null;
        OnNewEvent      = null;
        OnNewNews       = null;
        OnEverday       = null;
        OnPrompt        = null;
    }

    public static void Prompt(string s)
    {
        OnPrompt?.Invoke(s);
    }

    public static void SaveGame()
    {
        // Save.CreateSave builds the snapshot, JsonUtility serializes it, and the file is
        // overwritten, not appended to.
        Save save = Save.CreateSave();
        string json = JsonUtility.ToJson(save);

        // 创建
        var writer = new StreamWriter(SavePath);
        writer.Write(json);
        writer.Close();
    }

    public static bool LoadGame()
    {
        // When no file exists, this logs an error and returns false, and GameManager then builds a
        // new game.
        if(File.Exists(SavePath))
        {
            // 读取
            var reader = new StreamReader(SavePath);
            string json = reader.ReadToEnd();
            reader.Close();

            // 分析
            Save save = JsonUtility.FromJson<Save>(json);
            // Replaces the current state but keeps the existing event handlers.
            Init(save);
        
            // 输出
            Debug.Log("加载存档");
            Debug.Log(role);

            return true;
        }
        else
        {
            Debug.LogError("存档不存在");

            return false;
        }
    }

    public static void deleteSaveData()
    {
        // haveSaveData is cleared only when a file was actually removed.
        if (File.Exists(SavePath))
        {
            File.Delete(SavePath);
            haveSaveData = false;
        }
    }

    /// <summary>
    /// GameManager.setEndDay sets this for a new game, and EverDayEvent ends the game once Day
    /// reaches it.
    /// </summary>
    public static int EndDay
    {
        get { return endDay; }
        set { endDay = value; }
    }
}
