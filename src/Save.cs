using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 存档
/// </summary>
[System.Serializable]
public class Save
{
    /// <summary>
    /// 角色
    /// </summary>
    public Role role;
    /// <summary>
    /// 健康值
    /// </summary>
    public int health;
    /// <summary>
    /// 健康值最大值
    /// </summary>
    public int healthMax;
    /// <summary>
    /// 饥饿
    /// </summary>
    public int hunger;
    /// <summary>
    /// 饥饿最大值
    /// </summary>
    public int hungerMax;
    /// <summary>
    /// 心情
    /// </summary>
    public int mood;
    /// <summary>
    /// 心情最大值
    /// </summary>
    public int moodMax;
    /// <summary>
    /// 余额
    /// </summary>
    public int money;
    /// <summary>
    /// 食物
    /// </summary>
    public int food;
    /// <summary>
    /// 口罩数量
    /// </summary>
    public int masks;
    /// <summary>
    /// 口罩价格
    /// </summary>
    public int masksMoney;
    /// <summary>
    /// 口罩浮动价格
    /// </summary>
    public float masksMoneyFloating;
    /// <summary>
    /// 口罩库存
    /// </summary>
    public int masksStock;
    /// <summary>
    /// 总外出次数
    /// </summary>
    public int outs;
    /// <summary>
    /// 危险外出次数
    /// </summary>
    public int dangerOuts;
    /// <summary>
    /// 危险外出日期
    /// </summary>
    public Date dangerOutsDate;
    /// <summary>
    /// 现在的日期
    /// </summary>
    public Date date;

    /// <summary>
    /// 新的事件
    /// </summary>
    public GameEventInfo newEvent;
    /// <summary>
    /// 新的动态事件
    /// </summary>
    public NewsInfo newNews;
    /// <summary>
    /// 每日事件记录池
    /// </summary>
    public List<GameEventInfo> eventInfos;
    /// <summary>
    /// 动态事件记录池
    /// </summary>
    public List<NewsInfo> newsInfos;

    /// <summary>
    /// 存档难度
    /// </summary>
    public int difficulty;

    /// <summary>
    /// 游戏结束天数
    /// </summary>
    public int endDay;

    public static Save CreateSave()
    {
        //创建存档数据
        Save save = new Save
        {
            role = GameInfo.Role,
            //状态栏
            health = GameInfo.Health,
            healthMax = GameInfo.HealthMax,
            hunger = GameInfo.Hunger,
            hungerMax = GameInfo.HungerMax,
            mood = GameInfo.Mood,
            moodMax = GameInfo.MoodMax,

            money = GameInfo.Money,

            food = GameInfo.Food,

            masks = GameInfo.Masks,
            masksMoney = GameInfo.MasksMoney,
            masksMoneyFloating = GameInfo.MasksMoneyFloating,
            masksStock = GameInfo.MasksStock,

            outs = GameInfo.Outs,
            dangerOuts = GameInfo.DangerOuts,
            dangerOutsDate = GameInfo.DangerOutsDate,
            date = GameInfo.Date,

            newEvent = GameInfo.NewEvent,

            newNews = GameInfo.NewNews,

            eventInfos = GameInfo.EventInfos,
            newsInfos = GameInfo.NewsInfos,

            difficulty = GameInfo.difficulty,

            endDay = GameInfo.EndDay

        };
        return save;
    }
}
