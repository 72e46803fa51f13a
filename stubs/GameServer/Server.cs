/*
 * Stand-in for the game's server: answers the game's requests on 127.0.0.1 with the files in its
 * data folder (server_info.xml, sys_msg.xml, the game's own game_*.xml served as any content
 * version) and keeps the rankings it is sent in memory.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

namespace GameServer
{
    public class Server
    {
        class Score
        {
            public int id;
            public string name;
            public int money;
            public int health;
            public string device;
        }

        readonly HttpListener listener = new HttpListener();
        readonly string dataDir;
        readonly List<Score> scores = new List<Score>();

        /// <summary>Each request's path and query, in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public Server(int port, string dataDir)
        {
            this.dataDir = dataDir;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        answer(listener.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query, Encoding.UTF8);
            lock (Requests)
            {
                Requests.Add(path + context.Request.Url.Query);
            }
            Console.WriteLine("GET " + path + context.Request.Url.Query);
            int status = 404;
            string body = null;
            try
            {
                body = reply(path, query);
                status = body == null ? 404 : 200;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentNullException)
            {
                body = "bad request";
                status = 400;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        string reply(string path, NameValueCollection query)
        {
            string body = null;
            Match content = Regex.Match(path, @"^/(game_event|game_goods|game_common)_\d+\.xml$");
            if (path == "/server_info" || path == "/sys_msg")
            {
                body = File.ReadAllText(Path.Combine(dataDir, path.Substring(1) + ".xml"));
            }
            else if (content.Success)
            {
                body = File.ReadAllText(Path.Combine(dataDir, content.Groups[1].Value + ".xml"));
            }
            else if (path == "/ranking_update")
            {
                lock (scores)
                {
                    scores.Add(new Score()
                    {
                        id = scores.Count + 1,
                        name = query["name"],
                        money = int.Parse(query["money"]),
                        health = int.Parse(query["health"]),
                        device = query["device"],
                    });
                }
                body = "OK";
            }
            else if (path == "/ranking_fetch")
            {
                body = fetch(int.Parse(query["limit"]));
            }
            else if (path == "/ranking_number")
            {
                List<Score> ranked = ranking();
                int place = 1 + ranked.FindAll(s => above(s, int.Parse(query["money"]), int.Parse(query["health"]))).Count;
                body = query["name"] + "，你的成绩排在第" + place + "名（共" + ranked.Count + "人）。";
            }
            else if (path == "/client_report")
            {
                body = "OK";
            }
            return body;
        }

        // Living players first, each group by money, highest first.
        static bool above(Score s, int money, int health)
        {
            return s.health > 0 == health > 0 ? s.money > money : s.health > 0;
        }

        List<Score> ranking()
        {
            lock (scores)
            {
                List<Score> ranked = new List<Score>(scores);
                ranked.Sort((a, b) => above(a, b.money, b.health) ? -1 : above(b, a.money, a.health) ? 1 : a.id - b.id);
                return ranked;
            }
        }

        string fetch(int limit)
        {
            XElement root = new XElement("Root");
            foreach (Score s in ranking())
            {
                if (root.Elements().Count() >= limit)
                {
                    break;
                }
                root.Add(new XElement("ranking",
                    new XAttribute("ID", s.id), new XAttribute("MONEY", s.money), new XAttribute("HEALTH", s.health),
                    new XAttribute("REPUTATION", 0), new XAttribute("REPUTATION_NAME", reputation(s)),
                    new XAttribute("NAME", s.name), new XAttribute("DEVICE_ID", s.device)));
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        // The title the game's own lists give that money: the last threshold the money reaches.
        string reputation(Score s)
        {
            XmlDocument common = new XmlDocument();
            common.Load(Path.Combine(dataDir, "game_common.xml"));
            string key = s.health > 0 ? "RANKING_MINGSHENG_LIVE" : "RANKING_MINGSHENG_DEAD";
            string[] items = ((XmlElement)common.SelectSingleNode("/Root/param[@key='" + key + "']")).GetAttribute("value").Split(',');
            string title = items[1];
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                if (s.money >= int.Parse(items[i]))
                {
                    title = items[i + 1];
                }
            }
            return title;
        }
    }
}
