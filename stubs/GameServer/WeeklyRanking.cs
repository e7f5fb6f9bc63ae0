// Stands in for the game's weekly rank server: the score table behind uploadScore and getList.
// Weeks start on Monday. Each upload adds its score (the gain since the device's last upload) to
// the device's row of that week and keeps the row's latest name and picture. The table is kept in
// the cloud folder (CloudStandIn).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityStandIn
{
    internal static class WeeklyRanking
    {
        // A Monday: week numbers count from it.
        static readonly DateTime firstMonday = new DateTime(2018, 1, 1);
        // How many of last week's best players getList sends.
        const int LastWeekCount = 10;

        static readonly Dictionary<int, Dictionary<string, JObject>> weeks = new Dictionary<int, Dictionary<string, JObject>>();

        static int ThisWeek()
        {
            return (int)Math.Floor((DateTime.UtcNow.Date - firstMonday).TotalDays / 7);
        }

        /// <summary>The table as kept: {"week":{"deviceId":row}}, or null for none.</summary>
        internal static void Load(string json)
        {
            weeks.Clear();
            if (json == null)
            {
                return;
            }
            foreach (JProperty week in JObject.Parse(json).Properties())
            {
                Dictionary<string, JObject> table = new Dictionary<string, JObject>();
                foreach (JProperty row in ((JObject)week.Value).Properties())
                {
                    table[row.Name] = (JObject)row.Value;
                }
                weeks[int.Parse(week.Name)] = table;
            }
        }

        static void Save()
        {
            JObject kept = new JObject();
            foreach (KeyValuePair<int, Dictionary<string, JObject>> week in weeks)
            {
                kept[week.Key.ToString()] = JObject.FromObject(week.Value);
            }
            CloudStandIn.SaveRanking(kept.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>Adds an upload to this week's table, or to the table of weeksAgo weeks before.</summary>
        internal static void Add(JObject row, int weeksAgo = 0)
        {
            int week = ThisWeek() - weeksAgo;
            Dictionary<string, JObject> table;
            if (!weeks.TryGetValue(week, out table))
            {
                table = new Dictionary<string, JObject>();
                weeks[week] = table;
            }
            string deviceId = (string)row["deviceId"] ?? string.Empty;
            JObject entry;
            int score = 0;
            if (table.TryGetValue(deviceId, out entry))
            {
                score = Score(entry);
            }
            score += Score(row);
            entry = new JObject
            {
                ["deviceId"] = deviceId,
                ["fbId"] = row["fbId"],
                ["fbName"] = row["fbName"],
                ["headUrl"] = row["headUrl"],
                ["tempName"] = row["tempName"],
                ["score"] = score.ToString()
            };
            table[deviceId] = entry;
            Save();
        }

        /// <summary>
        /// {"data":{"gloInfoList":[this week, best first],"lastWeekgloInfoList":[last week's best],
        /// "myRanking":the device's place this week, 0 if it has none}}.
        /// </summary>
        internal static string List(string deviceId)
        {
            int week = ThisWeek();
            List<JObject> now = Sorted(week);
            List<JObject> last = Sorted(week - 1).Take(LastWeekCount).ToList();
            int place = now.FindIndex(x => (string)x["deviceId"] == deviceId) + 1;
            JObject data = new JObject
            {
                ["gloInfoList"] = new JArray(now),
                ["lastWeekgloInfoList"] = new JArray(last),
                ["myRanking"] = place
            };
            return new JObject { ["data"] = data }.ToString(Newtonsoft.Json.Formatting.None);
        }

        static List<JObject> Sorted(int week)
        {
            Dictionary<string, JObject> table;
            if (!weeks.TryGetValue(week, out table))
            {
                return new List<JObject>();
            }
            return table.Values.OrderByDescending(Score).ToList();
        }

        static int Score(JObject row)
        {
            int score;
            int.TryParse((string)row["score"], out score);
            return score;
        }
    }
}
