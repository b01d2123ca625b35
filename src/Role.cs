using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色类
/// </summary>
[System.Serializable]
public class Role
{
    /// <summary>
    /// id
    /// </summary>
    public int id;

    /// <summary>
    /// 难度
    /// </summary>
    public int difficulty;
    /// <summary>
    /// 角色名称
    /// </summary>
    public string name;
    /// <summary>
    /// 角色文本
    /// </summary>
    public string text;

    /// <summary>
    /// 初始健康值浮动下限
    /// </summary>
    public int healthMin;

    /// <summary>
    /// 初始健康值浮动上限
    /// </summary>
    public int healthMax;

    /// <summary>
    /// 初始饥饿值浮动下限
    /// </summary>
    public int hungerMin;

    /// <summary>
    /// 初始饥饿值浮动上限
    /// </summary>
    public int hungerMax;

    /// <summary>
    /// 初始心情值浮动下限
    /// </summary>
    public int moodMin;

    /// <summary>
    /// 初始心情值浮动上限
    /// </summary>
    public int moodMax;

    /// <summary>
    /// 初始余额下限
    /// </summary>
    public int moneyMin;

    /// <summary>
    /// 初始余额上限
    /// </summary>
    public int moneyMax;

    /// <summary>
    /// 初始食物下限
    /// </summary>
    public int foodMin;

    /// <summary>
    /// 初始食物上限
    /// </summary>
    public int foodMax;

    /// <summary>
    /// 初始口罩下限
    /// </summary>
    public int masksMin;

    /// <summary>
    /// 初始口罩上限
    /// </summary>
    public int masksMax;

    /// <summary>
    /// 初始口罩库存下限
    /// </summary>
    public int masksStockMin;

    /// <summary>
    /// 初始口罩库存上限
    /// </summary>
    public int masksStockMax;

    /// <summary>
    /// 初始口罩价格基准下限
    /// </summary>
    public int masksMoneyMin;
    /// <summary>
    /// 初始口罩价格基准上限
    /// </summary>
    public int masksMoneyMax;

    /// <summary>
    /// 触发事件ID范围
    /// </summary>
    public Csv.String eventIds;
    public Csv.String EventIds { get { return eventIds; } set { eventIds = value; } }

    /// <summary>
    /// 饮食id范围
    /// </summary>
    public Csv.String eatIds;
    public Csv.String EatIds { get { return eatIds; } set { eatIds = value; } }

    /// <summary>
    /// 娱乐id范围
    /// </summary>
    public Csv.String restIds;
    public Csv.String RestIds { get { return restIds; } set { restIds = value; } }

    /// <summary>
    /// 工作id范围
    /// </summary>
    public Csv.String workIds;
    public Csv.String WorkIds { get { return workIds; } set { workIds = value; } }

    /// <summary>
    /// 触发中毒事件id列表
    /// </summary>
    public Csv.String underMoods;
    public Csv.String UnderMoods
    {
        get
        {
            return underMoods;
        }
        set
        {
            underMoods = value;
        }
    }
    /// <summary>
    /// 触发隔离事件id列表
    /// </summary>
    public Csv.String quarantines;
    public Csv.String Quarantines
    {
        get
        {
            return quarantines;
        }
        set
        {
            quarantines = value;
        }
    }

    /// <summary>
    /// 中毒额外事件
    /// </summary>
    public bool isUnderMood;

    /// <summary>
    /// 隔离额外事件
    /// </summary>
    public bool isQuarantine;

    public Role(Csv csv, int id)
    {
        Dictionary<string, Csv.String> data = csv.Read(id);
        if (data == null)
        {
            return;
        }
        this.id = data["ID"];
        this.difficulty = data["难度"];
        this.name = data["职业"];
        this.text = data["职业介绍"];

        this.healthMin = data["初始健康值浮动下限"];
        this.healthMax = data["初始健康值浮动上限"];
        this.hungerMin = data["初始饥饿值浮动下限"];
        this.hungerMax = data["初始饥饿值浮动上限"];
        this.moodMin = data["初始心情值浮动下限"];
        this.moodMax = data["初始心情值浮动上限"];
        this.moneyMin = data["初始余额下限"];
        this.moneyMax = data["初始余额上限"];
        this.foodMin = data["初始食物下限"];
        this.foodMax = data["初始食物上限"];
        this.masksMin = data["初始口罩下限"];
        this.masksMax = data["初始口罩上限"];
        this.masksStockMax = data["初始口罩库存上限"];
        this.masksStockMin = data["初始口罩库存下限"];
        this.masksMoneyMax = data["初始口罩价格基准上限"];
        this.masksMoneyMin = data["初始口罩价格基准下限"];

        EventIds = data["触发事件ID范围"];
        WorkIds = data["工作id范围"];
        EatIds = data["饮食id范围"];
        RestIds = data["娱乐id范围"];
        UnderMoods = "";
        Quarantines = "";
    }
    public static implicit operator bool(Role self)
    {
        if (self.id == 0)
        {
            return false;
        }
        return true;
    }

}
