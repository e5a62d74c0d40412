using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// The activity periods that the top-right icons follow: days counted from the server's opening
    /// (roleData.KaiFuTime), the gift periods of Config/GiftAwards.xml, and the icons' least levels.
    /// </summary>
    public static partial class Global
    {
        private const string HuodongTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// True once the role has taken the recharge rebate: its icon is then left as it is.
        /// </summary>
        public static bool IsLingquChongzhiFanli;

        /// <summary>
        /// The time h:m:s on the day-th day after the server's opening day (0 is that day itself);
        /// empty when the opening time is not known.
        /// </summary>
        public static string GetHuodongTimeStr(int day, int h, int m, int s)
        {
            DateTime kaiFu;
            if (!DateTime.TryParse(Data.roleData.KaiFuTime, out kaiFu))
            {
                return string.Empty;
            }
            return kaiFu.Date.AddDays(day).Add(new TimeSpan(h, m, s)).ToString(HuodongTimeFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True while the server's time lies between the two times, both included; false when either
        /// is not a time.
        /// </summary>
        public static bool InLimitTimeRange(string beginTime, string endTime)
        {
            DateTime begin, end;
            if (!DateTime.TryParse(beginTime, out begin) || !DateTime.TryParse(endTime, out end))
            {
                return false;
            }
            DateTime now = new DateTime(GetCorrectLocalTime() * TimeSpan.TicksPerMillisecond);
            return now >= begin && now <= end;
        }

        /// <summary>
        /// True while the recharge gift of the role's BigAwardID can be taken.
        /// </summary>
        public static bool InBigAwardPeriod()
        {
            return InGiftAwardPeriod("BigAward", Data.roleData.BigAwardID);
        }

        /// <summary>
        /// True while the event gift of the role's SongLiID can be taken: false before the activity,
        /// before its taking starts and after it ends.
        /// </summary>
        public static bool InSongLiPeriod()
        {
            return InGiftAwardPeriod("SongLi", Data.roleData.SongLiID);
        }

        /// <summary>
        /// True within the taking period (AwardStartDate to AwardEndDate) of the gift of that kind and
        /// ID in Config/GiftAwards.xml.
        /// </summary>
        private static bool InGiftAwardPeriod(string kind, int id)
        {
            XElement xml = LoadXml("Config/GiftAwards");
            if (null != xml)
            {
                foreach (XElement gift in xml.Elements(kind))
                {
                    if ((int)gift.Attribute("ID") == id)
                    {
                        return InLimitTimeRange((string)gift.Attribute("AwardStartDate"), (string)gift.Attribute("AwardEndDate"));
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True within the login gift's days: the first DengluDaliDays (system parameter) days of the
        /// server.
        /// </summary>
        public static bool IsTrueOfDengluDaliTime()
        {
            int days = (int)GetSystemParamIntByName("DengluDaliDays");
            return days > 0 && InLimitTimeRange(GetHuodongTimeStr(0, 0, 0, 0), GetHuodongTimeStr(days - 1, 23, 59, 59));
        }

        /// <summary>
        /// The level from which the icon of that TipIconHelper.IconType shows (system parameter
        /// IconsMinLevel, "type,level|type,level"); 0 for an icon not listed.
        /// </summary>
        public static int GetIconsMinLevel(int iconType)
        {
            int[] entry;
            Dictionary<int, int[]> levels = GetSystemParamIntDictByName("IconsMinLevel", '|', ',');
            return levels.TryGetValue(iconType, out entry) && entry.Length > 0 ? entry[0] : 0;
        }
    }
}
