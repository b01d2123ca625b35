/*
 * Describes one player activity read from a CSV row: its resource, mood, health and hunger
 * changes, its time cost and its display strings. The constructor and SetCoefficient roll a random
 * multiplier for the money and food costs, and OnCoefficient tells listeners such as menu buttons
 * to redraw. OnEvent checks the scaled cost against the GameInfo balances before assigning the
 * activity to GameInfo.NewEvent. The bool conversion lets callers skip entries whose id is 0.
 */
using UnityEngine;

namespace UnityEngine
{
    [System.Serializable]
    public class GameEventInfo
    {
        /// <summary>
        /// 活动的ID
        /// </summary>
        public int id;
        /// <summary>
        /// 显示的名字
        /// </summary>
        public string name;
        /// <summary>
        /// 活动的种类
        /// </summary>
        public enum Type
        {
            eat = 1,
            rest = 2,
            work = 3
        }

        /// <summary>
        /// Set from the id in the constructor, not read from a CSV column.
        /// </summary>
        public Type type = Type.eat;
        /// <summary>
        /// 是否为外出活动
        /// </summary>
        public bool isOut;
        /// <summary>
        /// 改变的食物资源
        /// </summary>
        public int food;
        /// <summary>
        /// 食物资源的单位
        /// </summary>
        public string foodUnit;
        /// <summary>
        /// 改变的金额资源
        /// </summary>
        public int money;
        /// <summary>
        /// 金钱资源的单位
        /// </summary>
        public string moneyUnit;
        /// <summary>
        /// 改变的健康值
        /// </summary>
        public int health;
        /// <summary>
        /// 改变的心情值
        /// </summary>
        public int mood;
        /// <summary>
        /// 改变的饥饿饱腹值
        /// </summary>
        public int hunger;
        /// <summary>
        /// 资源消耗变化浮动
        /// </summary>
        public float floating;
        /// <summary>
        /// 资源的改变系数
        /// </summary>
        public float coefficient = 1;
        /// <summary>
        /// 动画
        /// </summary>
        public string animation;
        /// <summary>
        /// 背景
        /// </summary>
        public string background;
        /// <summary>
        /// 消耗的时间
        /// </summary>
        public Date date;

        public delegate void Change(GameEventInfo value);
        public event Change OnCoefficient;
        public float Coefficient
        {
            get
            {
                return coefficient;
            }
        }

        public int GetMoney
        {
            get
            {
                // Rounds to the nearest whole unit: 10 × 1.06 gives 11 and -10 × 1.06 = -10.6 gives -11.
                return (int)System.Math.Floor(money * coefficient + 0.5f);
            }
        }

        public int GetFood
        {
            get {
                return (int)System.Math.Floor(food * coefficient + 0.5f);
            }
        }

        public void SetCoefficient()
        {
            // Random.Range on floats includes both ends, so with floating 0.1 the multiplier lies
            // between 0.9 and 1.1.
            coefficient = 1 - UnityEngine.Random.Range(-floating, floating);
            OnCoefficient?.Invoke(this);
        }
        /// <summary>
        /// 更新动态显示
        /// </summary>
        public void UpdateCoefficient()
        {
            OnCoefficient?.Invoke(this);
        }

        /// <summary>
        /// 从csv文件读取
        /// </summary>
        /// <param name="csv"></param>
        /// <param name="id"></param>
        public GameEventInfo(Csv csv,int id)
        {
            // A null row returns before the try block, so the finally block does not run. The
            // entry keeps id 0 and converts to false, type stays eat and the coefficient stays 1.
            var dic = csv.Read(id);
            if (dic == null)
                return;
            try
            {
                //值初始化
                this.id = dic["ID"];
                name = dic["行为名称"];
                if (dic["是否为外出行为"] == 0)
                    isOut = false;
                else
                    isOut = true;
                food = dic["食物资源变化"];
                foodUnit = dic["食物资源单位"];
                money = dic["余额资源变化"];
                moneyUnit = dic["余额资源单位"];
                mood = dic["心情数值变化"];
                health = dic["健康数值变化"];
                hunger = dic["饥饿数值变化"];
                floating=dic["资源消耗变化浮动"];
                date = dic["时间"];
                animation = dic["动画"];
                background = dic["背景"];

            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                Debug.LogError(e.Message);
                // Zeroing id after a missing column makes the half-filled entry convert to false.
                this.id = 0;
            }
            finally
            {
                // Uses the id parameter, not the field, so the type still follows the requested id
                // after a failed read: 30002 / 10000 = 3 gives work.
                type=(Type)(id / 10000);
                SetCoefficient();
            }
        }

        /// <summary>
        /// 无二次确认立马执行
        /// </summary>
        public void OnEvent()
        {
            // Only one resource is checked. Money is checked when its scaled cost is non-zero,
            // food only when the money cost rounds to 0, and an activity with neither goes
            // straight through.
            if (GetMoney != 0)
            {
                if (GameInfo.Money + GetMoney < 0)
                {
                    GameInfo.Prompt("余额不足");
                }
                else
                {
                    GameInfo.NewEvent = this;
                }
            }
            else
            if (GetFood != 0)
            {
                if (GameInfo.Food + GetFood < 0)
                {
                    GameInfo.Prompt("食物不足");
                }
                else
                {
                    GameInfo.NewEvent = this;
                }
            }
            else
            {
                GameInfo.NewEvent = this;
            }
        }
        /// <summary>
        /// 执行的活动按钮显示
        /// </summary>
        /// <returns></returns>
        public string ToStringEvent()
        {
            int cost;
            string unit;
            // Tests the raw field but shows the scaled value, negated so that a cost of -10 reads
            // as 10 followed by the unit.
            if (this.money != 0)
            {
                cost = GetMoney;
                unit = moneyUnit;
            }
            else
            if (food != 0)
            {
                cost = GetFood;
                unit = foodUnit;
            }
            else
            {
                return name;
            }
            return name + "(" + -cost + unit + ")";
        }
        /// <summary>
        /// 询问窗口的显示
        /// </summary>
        /// <returns></returns>
        public string ToStringWindow()
        {
            int cost;
            string unit;
            if (this.money != 0)
            {
                cost = GetMoney;
                unit = moneyUnit;
            }
            else
            if (food != 0)
            {
                cost = GetFood;
                unit = foodUnit;
            }
            else
            {
                return "确认是否" + name + "?";
            }
            // Only the Hour part of the time cost is shown here, while the work prompt uses the
            // total hours.
            return "确认是否要花费" + date.Hour + "小时和" + -cost + unit + name + "?";
        }
        /// <summary>
        /// 工作显示
        /// </summary>
        /// <returns></returns>
        public string ToStringWorkEvent()
        {
            return name;
        }
        /// <summary>
        /// 工作询问的窗口显示
        /// </summary>
        /// <returns></returns>
        public string ToStringWorkWindow()
        {
            // The int conversion counts each day as 24 hours, so a cost of one day and two hours
            // reads as 26.
            if ((int)date > 0)
                return "确认是否要花费" + (int)date + "小时去" + name + "?";
            return "确认是否要去" + name + "?";
        }

        public static implicit operator bool(GameEventInfo self)
        {
            if (self.id == 0)
                return false;
            return true;
        }
    }
}
