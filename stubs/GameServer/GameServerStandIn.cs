// Stands in for the game's own servers (the time service, the weekly rank service, the cloud
// functions that send gifts and take sync uploads, and the report collectors). Not the real
// servers and no network: one handler in this process answers the game's http(s) requests through
// Web.Handler, chosen by the URL's path whatever its host. Any path not served here answers
// 404, so the game takes its own fallback. The host calls Install after Player.Boot and
// CloudStandIn.Open, which reads the tables kept in the cloud folder.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityStandIn
{
    public static class GameServerStandIn
    {
        // The report collectors' paths (ReportDataManager's posts and the comment dialog's): each
        // accepts its "row" and answers {"code":200}.
        static readonly HashSet<string> reportPaths = new HashSet<string>
        {
            "/words/insert/billbuy",
            "/words/insertwordlist",
            "/words/insertunitylog",
            "/words/inserthint",
            "/words/insertuser",
            "/words/insertuserchange",
            "/words/insertbuyv2",
            "/words/insertprice",
            "/words/insertlevel",
            "/words/insert/comment"
        };

        /// <summary>The report paths accepted since Install, in order, for a test to read.</summary>
        public static readonly List<string> Reports = new List<string>();

        /// <summary>Answers the game's requests from now on, with the tables of the cloud folder (CloudStandIn.Open).</summary>
        public static void Install()
        {
            Reports.Clear();
            Web.Handler = Handle;
        }

        /// <summary>Test control: an upload a device made weeksAgo weeks ago, 0 this week (a row as uploadScore takes it).</summary>
        public static void UploadScore(string row, int weeksAgo)
        {
            WeeklyRanking.Add(JObject.Parse(row), weeksAgo);
        }

        static WebResponse Handle(WebRequest request)
        {
            string path = request.Path;
            if (reportPaths.Contains(path))
            {
                Reports.Add(path);
                return Ok();
            }
            switch (path)
            {
                case "/api/wordMania/checkCurTime":
                    // The time as Unix seconds, in the shape the piggy bank and the sync read.
                    long seconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    return WebResponse.Ok(new JObject { ["code"] = 200, ["data"] = new JObject { ["time"] = seconds.ToString() } }.ToString(Newtonsoft.Json.Formatting.None));
                case "/uploadScore":
                    WeeklyRanking.Add(JObject.Parse(request.Field("row")));
                    return Ok();
                case "/words/score/getList":
                    return WebResponse.Ok(WeeklyRanking.List(Query(request.Url, "deviceId")));
                case "/sendGift":
                    SendGift(request);
                    return Ok();
                case "/uploadAndroidSyncData":
                    // The level-complete upload: the progress goes to the player's sync node.
                    string msg = request.Field("msg");
                    FirebaseStandIn.Set("AndroidSyncData/" + (string)JObject.Parse(msg)["UserId"], msg);
                    return Ok();
                default:
                    return WebResponse.Status(404, "Not Found");
            }
        }

        /// <summary>A gift from "friend" to "id": appended to the recipient's gift list in the database.</summary>
        static void SendGift(WebRequest request)
        {
            string path = "androidGift/" + request.Field("id");
            string json = FirebaseStandIn.Get(path);
            JArray gifts = json == null ? new JArray() : JArray.Parse(json);
            gifts.Add(new JObject
            {
                ["type"] = request.Field("type"),
                ["fromfbid"] = request.Field("friend"),
                ["fromfbName"] = request.Field("name"),
                ["fromfbPhotoUrl"] = request.Field("photoUrl")
            });
            FirebaseStandIn.Set(path, gifts.ToString(Newtonsoft.Json.Formatting.None));
        }

        static WebResponse Ok()
        {
            return WebResponse.Ok("{\"code\":200}");
        }

        static string Query(string url, string name)
        {
            int q = url.IndexOf('?');
            if (q < 0)
            {
                return null;
            }
            foreach (string pair in url.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && Uri.UnescapeDataString(pair.Substring(0, eq)) == name)
                {
                    return Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
            return null;
        }
    }
}
