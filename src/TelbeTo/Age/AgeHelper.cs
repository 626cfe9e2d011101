/*
 * Turns the span between a birth date and a reference date into an age string, using the largest
 * unit that fits: years, then 30-day months, days, hours or minutes. Two configuration values
 * shape the text. When AgeIsFloat is "1", the fraction left over in that unit is also shown in the
 * next smaller unit. That second part appears only while the main number is below the AgeDea
 * threshold.
 */
using System;




namespace TelbeTo.Age
{
    public class AgeHelper
    {
        /// <summary>
        /// 计算年龄
        /// </summary>
        /// <param name="BirthDay">出生日期</param>
        /// <param name="RefDay">参照日期</param>
        /// <returns></returns>
        public static string GetAge(string DeptId,System.DateTime BirthDay, System.DateTime RefDay, int decimals)
        {
            System.TimeSpan r = RefDay.Subtract(BirthDay);
            string age = ConfigContent.GetConfigValue("AgeIsFloat");
            // An empty AgeDea setting counts as 0, so the two-unit form never appears. Any other
            // value must parse as an int, or int.Parse throws.
            int intAge = int.Parse(ConfigIn.GetConfigValueForValue("ZyAgeConfig", "AgeDea") == "" ? "0" : ConfigIn.GetConfigValueForValue("ZyAgeConfig", "AgeDea"));
            string strAge = "";
            string unit = "";
            double age1 = 0;
            string unit1 = "";
            double age2 = 0;
            int years = RefDay.Year - BirthDay.Year;
            // Counts whole years and drops one if this year's birthday has not come yet: born
            // 2000-10-01 and referenced 2010-09-01 gives 10, then 9.
            if (RefDay < BirthDay.AddYears(years)) years--;
            if (years >= 1)
            {
                //年龄
                unit = "岁";
                // Adds the part of the current birthday year that has passed, measured against
                // that year's real length. Born 2000-03-01 and referenced 2010-09-01 gives 10 +
                // 184/365 ≈ 10.50, and the month part below becomes 0.50*365/30 ≈ 6.1.
                age1 = years + RefDay.Subtract(BirthDay.AddYears(years)).TotalDays / BirthDay.AddYears(years + 1).Subtract(BirthDay.AddYears(years)).TotalDays;
                if (age == "1")
                {
                    age2 = Math.Abs(age1) - (Math.Abs(Math.Truncate(age1)));
                    unit1 = "月";
                    age2 = age2 * 365 / 30;
                }
            }
            else if (r.TotalDays / 30 >= 1)
            {
                //月份
                unit = "月";
                // Months here are fixed 30-day blocks, not calendar months.
                age1 = r.TotalDays / 30;
                if (age == "1")
                {
                    age2 = Math.Abs(age1) - (Math.Abs(Math.Truncate(age1)));
                    unit1 = "天";
                    age2 = age2 * 30;
                }
            }
            else if (r.TotalDays >= 1)
            {
                //天数
                unit = "天";
                age1 = r.TotalDays;
                if (age == "1")
                {
                    age2 = Math.Abs(age1) - (Math.Abs(Math.Truncate(age1)));
                    unit1 = "小时";
                    age2 = age2 * 24;
                }
            }
            else if (r.TotalHours >= 1)
            {
                //小时
                unit = "小时";
                age1 = r.TotalHours;
                if (age == "1")
                {
                    age2 = Math.Abs(age1) - (Math.Abs(Math.Truncate(age1)));
                    unit1 = "分";
                    age2 = age2 * 60;
                }
            }
            else if (r.TotalMinutes >= 1)
            {
                //分钟
                unit = "分";
                age1 = r.TotalMinutes;
            }


            // The smaller unit is appended only below the threshold, so with intAge 1 an age of
            // 10.5 years prints just the years.
            if (age == "1" && age1 < intAge)
            {
                strAge = Math.Floor(age1) + unit.ToString() + Math.Floor(age2) + unit1.ToString();
            }
            else
            {
                strAge = Math.Floor(age1) + unit.ToString();
            }

            return strAge;
        }
    }
}
