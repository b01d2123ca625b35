/*
 * Holds an in-game time as a day count plus an hour of day. The Hour setter keeps the hour in 0 to
 * 23 by carrying whole days into or out of the day field. The constructor and operators go through
 * the properties, so their results come out normalised, and the int conversion flattens a date to
 * total hours.
 */
using UnityEngine;

namespace UnityEngine
{
    [System.Serializable]
    public struct Date
    {
        /// <summary>
        /// 天数
        /// </summary>
        public int day;

        public int Day
        {
            get
            {
                return day;
            }
            set
            {
                day = value;
            }
        }
        /// <summary>
        /// 小時
        /// </summary>
        public int hour;

        public int Hour
        {
            get
            {
                return hour;
            }
            set
            {
                hour = value;
                // Positive overflow carries whole days: setting 50 adds 2 to Day and leaves hour
                // 2.
                if(hour >= 24)
                {
                    Day += hour / 24;
                    hour = hour % 24;
                }
                else
                if (hour < 0)
                {
                    // Negative hours borrow days: -1 becomes Day - 1 at hour 23, and -25 becomes
                    // Day - 2 at hour 23.
                    Day--;
                    Day -= (-hour - 1) / 24;
                    hour = 23 - (-hour - 1) % 24;
                }
            }
        }

        public Date(int day,int hour)
        {
            // A struct constructor must assign every field before it may call the properties.
            this.day = this.hour = 0;
            Day = day;
            Hour = hour;
        }

        public override string ToString()
        {
            return "第" + Day + "天" + Hour + "点";
        }

        public static Date operator +(Date a, Date b)
        {
            Date c = a;
            // Days are added before hours, so any carry from the hour sum lands on the combined
            // day.
            c.Day += b.Day;
            c.Hour += b.Hour;
            return c;
        }

        public static Date operator -(Date a, Date b)
        {
            Date c = a;
            c.Day -= b.Day;
            c.Hour -= b.Hour;
            return c;
        }

        public static Date operator +(Date a, int b)
        {
            Date c = a;
            c.Hour += b;
            return c;
        }

        public static Date operator -(Date a, int b)
        {
            Date c = a;
            c.Hour -= b;
            return c;
        }

        public static Date operator ++(Date a)
        {
            a.Hour++;
            return a;
        }

        public static Date operator --(Date a)
        {
            a.Hour--;
            return a;
        }

        public static implicit operator int(Date self)
        {
            // Day 1 hour 2 flattens to 26.
            return self.Day * 24 + self.Hour;
        }
    }
}
