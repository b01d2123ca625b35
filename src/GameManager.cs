/*
 * Drives a game session. Awake subscribes its handlers to GameInfo, then loads a save or builds a
 * new game from the CSV tables in Resources, picking a role and random starting values. Each game
 * event applies its deltas to GameInfo, advances the clock, and either spends a mask or records a
 * danger trip. Each morning raised by the Date setter ends the game once EndDay is reached;
 * otherwise it shifts the mask market, may publish news for the role's active ids, refreshes event
 * coefficients and saves. Health or hunger reaching 0 switches to a losing scene.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 游戏管理器
/// 旗下有：
///     1、读取游戏属性
///     2、监听游戏属性改变
///     3、检测角色是否死亡
///     4、监听游戏事件发生，若角色属性大于或小于0，则需更新生命属性，后再判断角色是否存活
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject role;             // 角色
    public Animator roleAnimator;       // 角色动画

    private void Awake()
    {
        // 获取角色和角色动画
        if (role)
        {
            roleAnimator = role.GetComponent<Animator>();
        }
        else
        {
            Debug.LogError("找不到角色或角色动画");
        }

        // 监听事件
        GameInfo.OnEverday += () => EverDayEvent();
        GameInfo.OnNewEvent += (GameEventInfo value) => OnNewEvent(value);
        GameInfo.OnHealth += (int value) => OnHealthEnd(value);
        GameInfo.OnHunger += (int value) => OnHungerEnd(value);
        GameInfo.OnMood += (int value) => UnderMood(value);
        GameInfo.OnDate += (Date value) => Quarantines(value);

        // 读取事件信息表和角色信息表（这一步在GameManager脚本的Awake阶段初始化来保证加载游戏时能获取正确的存档数据）
        if(GameInfo.isLoad)
        {
            // If no save is found, this falls back to a new game, including a new end day.
            if(!GameInfo.LoadGame())
            {
                InitEventInfos();
                InitNewsInfos();
                InitRole();
                setEndDay();
            }
        }
        else
        {
            InitEventInfos();
            InitNewsInfos();
            InitRole();
            //在初始化角色数据完成后，随机生成结束天数（读取的存档沿用其结束天数）。
            setEndDay();
        }

        //添加了成就
        SingletonMono<AchievementManager>.Instance.initAchievementStuff();
        SingletonMono<SceneChangingManager>.Instance.fadeInUpdate();
    }

    /// <summary>
    /// 新事件被触发后，调用的方法
    /// 对不同的属性赋予不同的值
    /// </summary>
    /// <param name="info"> 事件信息 </param>
    private void OnNewEvent(GameEventInfo info)
    {
        // Each += goes through a clamping setter and fires its handlers, so health 95 plus 10
        // stores 100, and the game can end in the middle of this method.
        GameInfo.Health += info.health;
        GameInfo.Hunger += info.hunger;
        GameInfo.Mood += info.mood;
        // Checked after mood is updated; addSadTime receives the hour of info.date, which is the
        // amount added to the clock below.
        if(GameInfo.Mood <= 40)
            SingletonMono<AchievementManager>.Instance.addSadTime(info.date.Hour);
        GameInfo.Food += info.GetFood;
        GameInfo.Money += info.GetMoney;

        // Goes through the Date setter, which runs Quarantines and may run EverDayEvent once for
        // each 8 o'clock passed.
        GameInfo.Date += info.date;

        if(info.isOut)
        {
            // A trip uses one mask if any are left. Otherwise it counts as a danger trip, dated at
            // the already advanced clock, and Quarantines measures from that date.
            if(GameInfo.Masks > 0)
            {
                GameInfo.Masks--;
                Debug.Log("一次安全出行");
            }
            else
            {
                GameInfo.DangerOuts++;
                GameInfo.DangerOutsDate = GameInfo.Date;
                Debug.Log(GameInfo.DangerOutsDate + "的一次危险出行");
            }

            // Counted for every trip, safe or not.
            GameInfo.Outs++;
        }

        if(roleAnimator)
        {
            roleAnimator.SetTrigger(info.animation);
        }
    }

    /// <summary>
    /// 新的一天开始的事件
    /// </summary>
    private void EverDayEvent()
    {
        // The game ends before the save, so this final morning is not written to disk.
        if(GameInfo.Date.Day >= GameInfo.EndDay)
        {
            endGame();
            return;
        }
        // 口罩库存的更新
        GameInfo.MasksStock += UnityEngine.Random.Range(-2, 3);
        GameInfo.SetMasksMoneyFloating();

        // 将所有ID添加进一个列表中
        List<int> ids = new List<int>();
        // Collects the role's base event ids, plus the low-mood and quarantine ids while those
        // flags are set; an id can appear more than once.
        foreach(int id in GameInfo.Role.EventIds)
        {
            ids.Add(id);
        }
        if(GameInfo.Role.isUnderMood)
        {
            foreach(int id in GameInfo.Role.UnderMoods)
            {
                ids.Add(id);
            }
        }
        if (GameInfo.Role.isQuarantine)
        {
            foreach (int id in GameInfo.Role.Quarantines)
            {
                ids.Add(id);
            }
        }

        // 更新新闻信息
        foreach(NewsInfo newsInfo in GameInfo.NewsInfos)
        {
            foreach(int id  in ids)
            {
                // Each matching id rolls against the news item's probability separately.
                if(newsInfo.id == id && UnityEngine.Random.Range(0.0f, 1.0f) < newsInfo.probability)
                {
                    // A news item fires if it was never shown (newDate casts to 0) or if more than
                    // interval*24 hours have passed; interval 3, for example, needs more than 72.
                    if((int)newsInfo.newDate == 0 || (int)(GameInfo.Date - newsInfo.newDate) > newsInfo.interval * 24)
                    {
                        newsInfo.newDate = GameInfo.Date;
                        GameInfo.NewNews = newsInfo;

                        // Stops at the first successful roll, so each news item is published at
                        // most once per morning; later items can still replace NewNews.
                        break;
                    }
                }   
            }
        }

        // 更新事件信息
        foreach(GameEventInfo eventInfo in GameInfo.EventInfos)
        {
            eventInfo.SetCoefficient();
        }

        GameInfo.SaveGame();
    }

    /// <summary>
    /// 初始化角色事件属性信息表
    /// </summary>
    private void InitEventInfos()
    {
        Csv csv;
        try
        {
            csv = new Csv(Resources.Load("Table/行为属性", typeof(TextAsset)) as TextAsset);
        }
        catch(IOException e)
        {
            Debug.LogError(e.Message);
            return;
        }

        // A row without an ID is logged and skipped; the finally block adds only rows whose
        // GameEventInfo was built.
        foreach(Dictionary<string, Csv.String> row in csv.row)
        {
            GameEventInfo eventInfo = null;
            try
            {
                eventInfo = new GameEventInfo(csv, row["ID"]);
            }
            catch(KeyNotFoundException e)
            {
                Debug.LogError(e.Message);
                continue;
            }
            finally
            {
                if(eventInfo)
                {
                    GameInfo.EventInfos.Add(eventInfo);
                }
            }
        }
    }

    /// <summary>
    /// 初始化新闻信息表
    /// </summary>
    private void InitNewsInfos()
    {
        Csv csv;
        try
        {
            csv = new Csv(Resources.Load("Table/事件条件", typeof(TextAsset)) as TextAsset);
        }
        catch (IOException e)
        {
            Debug.LogError(e.Message);
            return;
        }

        foreach (Dictionary<string, Csv.String> row in csv.row)
        {
            NewsInfo newsInfo = null;
            try
            {
                newsInfo = new NewsInfo(csv, row["ID"]);
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(e.Message);
                continue;
            }
            finally
            {
                if (newsInfo)
                {
                    GameInfo.NewsInfos.Add(newsInfo);
                }
            }
        }
    }

    /// <summary>
    /// 初始化角色信息表
    /// </summary>
    private void InitRole()
    {
        Csv csv;
        try
        {
            csv = new Csv(Resources.Load("Table/职业属性", typeof(TextAsset)) as TextAsset);
        }
        catch(IOException e)
        {
            Debug.LogError(e.Message);
            return;
        }


        // 挑出难度合适的角色的ID
        List<int> roleIds = new List<int>();
        // Only roles whose 难度 equals GameInfo.difficulty are candidates, and at least one must
        // exist; rows missing a column are skipped.
        foreach (Dictionary<string, Csv.String> row in csv.row)
        {
            try
            {
                if((int)row["难度"] == GameInfo.difficulty)
                {
                    roleIds.Add(row["ID"]);
                }
            }
            catch(KeyNotFoundException e)
            {
                Debug.LogError(e.Message);
                continue;
            }
        }

        // 随机生成角色
        int roleId = roleIds[Random.Range(0, roleIds.Count)];
        // roleId was picked with integer Range, which excludes roleIds.Count, so each candidate is
        // equally likely. The role is stored before the attributes because the OnMood handler
        // reads GameInfo.Role.
        GameInfo.Role = new Role(csv, roleId);

        // 随机生成角色属性
        GameInfo.Health  = Random.Range(GameInfo.Role.healthMin, GameInfo.Role.healthMax + 1);
        // Adding 1 makes each maximum reachable; min 60 and max 80, for example, give 60..80. The
        // values still pass through the setters' clamps and handlers.
        GameInfo.Hunger  = Random.Range(GameInfo.Role.hungerMin, GameInfo.Role.hungerMax + 1);
        GameInfo.Mood    = Random.Range(GameInfo.Role.moodMin, GameInfo.Role.moodMax + 1);
        GameInfo.Money   = Random.Range(GameInfo.Role.moneyMin, GameInfo.Role.moneyMax + 1);
        GameInfo.Food    = Random.Range(GameInfo.Role.foodMin, GameInfo.Role.foodMax + 1);
        GameInfo.Masks   = Random.Range(GameInfo.Role.masksMin, GameInfo.Role.masksMax + 1);
        GameInfo.MasksStock = Random.Range(GameInfo.Role.masksStockMin, GameInfo.Role.masksStockMax + 1);
        GameInfo.MasksMoney = Random.Range(GameInfo.Role.masksMoneyMin, GameInfo.Role.masksMoneyMax + 1);

        // 随机生成角色特殊事件
        foreach (NewsInfo newsInfo in GameInfo.NewsInfos)
        {
            // News ids 1000-1999 become the low-mood events, and ids 2000-2999 below become the
            // quarantine events.
            if(newsInfo.id >= 1000 && newsInfo.id < 2000)
            {
                GameInfo.Role.UnderMoods.Add(newsInfo.id);
            }
        }
        // Agrees with UnderMood for moods above 20; below 20, the flag that handler set stays on.
        if(GameInfo.Mood > 20) { GameInfo.Role.isUnderMood = false; }

        foreach (NewsInfo newsInfo in GameInfo.NewsInfos)
        {
            if (newsInfo.id >= 2000 && newsInfo.id < 3000)
            {
                GameInfo.Role.Quarantines.Add(newsInfo.id);
            }
        }
        // No danger trip has happened yet in a new game.
        GameInfo.Role.isQuarantine = false;
    }

    private void OnHealthEnd(int value)
    {
        // The setters clamp at 0, so this fires exactly when health reaches 0; the hunger check
        // below works the same way.
        if(value <= 0)
        {
            Debug.Log("---生命为0触发结局“健康的终结---");
            SingletonMono<AchievementManager>.Instance.updateAchievement(12); 
            SingletonMono<SceneChangingManager>.Instance.changeSceneAfterOneSecond("DeadTired");
        }
    }

    private void OnHungerEnd(int value)
    {
        if(value <= 0)
        {
            Debug.Log("---食物为0触发结局“饥饿的终结---");
            SingletonMono<AchievementManager>.Instance.updateAchievement(12); 
            SingletonMono<SceneChangingManager>.Instance.changeSceneAfterOneSecond("Starve");
        }
    }

    private void UnderMood(int value)
    {
        // With a threshold of 20, a mood of 19 turns low mood on and 20 turns it off.
        if(value < 20)
        {
            GameInfo.Role.isUnderMood = true;
        }
        else
        {
            GameInfo.Role.isUnderMood = false;
        }
    }

    private void Quarantines(Date value)
    {
        // Quarantined for 336 hours after the last danger trip, using the incoming date before
        // GameInfo stores it; a trip at 100 and a date of 400 give 300, which is under the limit.
        if((int)(value - GameInfo.DangerOutsDate) < 24 * 14 && (int)GameInfo.DangerOutsDate > 0)
        {
            GameInfo.Role.isQuarantine = true;
        }
        else
        {
            GameInfo.Role.isQuarantine = false;
        }
    }

    private void setEndDay()
    {
        // Integer Range excludes 46, so the end day falls within 30..45.
        GameInfo.EndDay = UnityEngine.Random.Range(30, 46);
    }

    private void endGame()
    {
        SingletonMono<AchievementManager>.Instance.updateAtEnd();
        SingletonMono<SceneChangingManager>.Instance.changeScene("GoodEnding");
    }

}
