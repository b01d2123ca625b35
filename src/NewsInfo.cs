using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 动态事件信息
/// </summary>
[System.Serializable]
public class NewsInfo
{
    [System.Serializable]
    public struct Target
    {
        /// <summary>
        /// 目标id
        /// </summary>
        public int id;
        /// <summary>
        /// 食物变化
        /// </summary>
        public float food;
        /// <summary>
        /// 钱的变化
        /// </summary>
        public float money;
        /// <summary>
        /// 心情变化
        /// </summary>
        public float mood;
        /// <summary>
        /// 健康变化
        /// </summary>
        public float health;
        /// <summary>
        /// 饥饿变化
        /// </summary>
        public float hunger;
        public static implicit operator bool(Target self)
        {
            if(self.id == 0)
            {
                return false;
            }
            return true;
        }

    }
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// 事件名称
    /// </summary>
    public string name;
    /// <summary>
    /// 事件文本
    /// </summary>
    public string text;
    /// <summary>
    /// 事件触发概率
    /// </summary>
    public float probability;
    /// <summary>
    /// 最少事件触发间隔天数
    /// </summary>
    public int interval;
    /// <summary>
    /// 新闻获得的日期
    /// </summary>
    public Date newDate;


    /// <summary>
    /// 健康值变化
    /// </summary>
    public int health;
    /// <summary>
    /// 饥饿值变化
    /// </summary>
    public int hunger;
    /// <summary>
    /// 心情值变化
    /// </summary>
    public int mood;
    /// <summary>
    /// 余额变化
    /// </summary>
    public int money;
    /// <summary>
    /// 食物
    /// </summary>
    public int food;
    /// <summary>
    /// 口罩数量变化
    /// </summary>
    public int masks;
    /// <summary>
    /// 口罩价格变动
    /// </summary>
    public float masksMoney;
    /// <summary>
    /// 口罩库存变动
    /// </summary>
    public int masksStock;
    /// <summary>
    /// 目标行为
    /// </summary>
    public Target targer;

    public NewsInfo(Csv csv, int id)
    {
        Dictionary<string, Csv.String> data = csv.Read(id);
        this.id = data["ID"];
        this.name = data["事件名称"];
        this.text = data["事件文本"];
        this.probability = data["事件触发概率"];
        this.interval = data["最少事件触发间隔天数"];

        this.health = data["健康值变化"];
        this.mood = data["心情值变化"];
        this.hunger = data["饥饿值变化"];
        this.money = data["余额变化"];
        this.masks = data["口罩数量变化"];
        this.food = data["食物变化"];

        this.masksMoney = data["口罩价格变动"];
        this.masksStock = data["口罩库存变动"];

        this.targer.id = data["目标行为id"];
        this.targer.food = data["目标行为食物资源变化属性值浮动"];
        this.targer.money = data["目标行为余额资源变化属性值浮动"];
        this.targer.mood = data["目标行为心情数值变化属性值浮动"];
        this.targer.health = data["目标行为健康数值变化属性值浮动"];
        this.targer.hunger = data["目标行为饥饿数值变化属性值浮动"];
    }
    public static implicit operator bool(NewsInfo self)
    {
        if (self.id == 0)
        {
            return false;
        }
        return true;
    }

}
