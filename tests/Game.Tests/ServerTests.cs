/*
 * Tests the game's exchanges with a local server. ServerRun copies the server's data files to a
 * temporary folder and runs the server on port 8088, and Set edits those files in place. A
 * ServerRun is created before a Play so the game can reach the server when it boots. Several
 * checks depend on the next Launch, since boot is when the game asks the server for values,
 * messages and content.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>What talks to the game's server (the stand-in, started in the test on the configured port).</summary>
    public sealed class ServerRun : IDisposable
    {
        /// <summary>
        /// Each run gets a folder of its own, so edits never touch the copied originals or another
        /// run.
        /// </summary>
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests", "server-" + Guid.NewGuid().ToString("N"));
        public GameServer.Server Server;

        public ServerRun()
        {
            Directory.CreateDirectory(DataDir);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
            {
                File.Copy(file, Path.Combine(DataDir, Path.GetFileName(file)));
            }
            Start();
        }

        public void Start()
        {
            // The port is fixed and matches the URLs the tests request. Start may be called again
            // after Stop to bring the server back.
            Server = new GameServer.Server(8088, DataDir);
            Server.Start();
        }

        /// <summary>Sets a value in one of the server's files.</summary>
        public void Set(string file, string element, string attribute, string value)
        {
            string path = Path.Combine(DataDir, file);
            XDocument doc = XDocument.Load(path);
            // An element is matched first by its key attribute, then by its tag name. If neither
            // matches, e is null and the next line throws.
            XElement e = doc.Root.Elements().FirstOrDefault(x => (string)x.Attribute("key") == element) ?? doc.Root.Element(element);
            e.SetAttributeValue(attribute, value);
            doc.Save(path);
        }

        public void Dispose()
        {
            // The server is stopped before its folder is deleted.
            Server.Stop();
            Directory.Delete(DataDir, true);
        }
    }

    public class ServerTests
    {
        [Fact]
        public void LaunchStoresTheServersValuesAndDownloadsANewerContentVersion()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play(launch: false))
            {
                server.Set("game_common.xml", "WORD_GAME_INTRO_TITLE", "value", "新版简介");
                play.Launch();
                // The server's value has been stored over the config's.
                Assert.Equal("server-banner-0001", PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID"));
                // The newer content version, 2, has been downloaded into the save folder.
                Assert.True(File.Exists(Path.Combine(play.DataPath, "game_event_2.xml")));
                // The system message is closed first, which brings up the content-update notice.
                play.Do("click Button_Message_Board_Cancel MessageBoardAction");
                Assert.Equal("游戏内容已更新，开始新游戏即可体验。", Play.MessageBoard);
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click StartButton MainMenuAction", "click Button_DialogBig_OK DialogBigAction");
                // The intro now uses the title from the downloaded content.
                Assert.Equal("新版简介", Play.Label("Title_Dialog"));
                play.Do("click fm_btn_backMainMenu GamePlayFunctionAction", "click ExitButton MainMenuAction");
                // The label shows engine version 10 and content version 2.
                Assert.Equal("城际行商\n引擎版本：10\n内容版本：2", Play.Label("CompanyLabel"));
            }
        }

        [Fact]
        public void SystemMessageShowsOncePerIdAlwaysOrNever()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play())
            {
                Assert.Equal("欢迎来到城际行商！新的城市行情每天都在变化。", Play.MessageBoard);
                Assert.Contains("OpenURL: http://127.0.0.1:8088/news", play.Do("click Button_Message_Board_Link MessageBoardAction"));
                play.Launch();
                // A message with the same id is not shown on a later launch.
                Assert.Null(Play.MessageBoard);
                server.Set("sys_msg.xml", "msg", "show_type", "always");
                play.Launch();
                // With always, the message shows on every launch.
                Assert.NotNull(Play.MessageBoard);
                play.Launch();
                Assert.NotNull(Play.MessageBoard);
                server.Set("sys_msg.xml", "msg", "id", "2");
                server.Set("sys_msg.xml", "msg", "show_type", "no");
                play.Launch();
                // A new id set to no is never shown.
                Assert.Null(Play.MessageBoard);
            }
        }

        [Fact]
        public void EngineGateStopsThePlayOrTheContentUpdateAtTheNextLaunch()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play(launch: false))
            {
                // The system message is silenced so the board shows only the gate notices.
                server.Set("sys_msg.xml", "msg", "show_type", "no");
                // The content gate is raised above engine version 10.
                server.Set("server_info.xml", "ANDROID_LOWEST_CONTENT_UPDATE_GAME_ENGINE_VERSION", "value", "11");
                play.Launch();
                // The gate takes effect only on the second launch.
                play.Launch();
                Assert.Equal("当前版本过低，无法更新游戏内容，请下载新版本。", Play.MessageBoard);
                Assert.False(File.Exists(Path.Combine(play.DataPath, "game_event_2.xml")));
                server.Set("server_info.xml", "ANDROID_LOWEST_ENGINE_RUN_GAME_ENGINE_VERSION", "value", "11");
                play.Launch();
                play.Launch();
                Assert.Equal("当前版本过低，无法继续游戏，请下载新版本。", Play.MessageBoard);
                // A cancel button scaled to zero leaves the board impossible to dismiss.
                Assert.Equal(0f, Util.Find(GameManager.goMessageBoard, "Button_Message_Board_Cancel").transform.localScale.x);
            }
        }

        [Fact]
        public void ScoreGoesToTheServerAndItsPlaceComesBackOrItIsSentAtTheNextGame()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play())
            {
                // Both boards shown at boot are closed before play starts.
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click Button_Message_Board_Cancel MessageBoardAction");
                play.FinishGame("张三");
                // The only score on the server ranks first of one.
                Assert.Equal("张三，你的成绩排在第1名（共1人）。", Play.MessageBoard);
                // With the server down, the upload fails and the score is kept for later.
                server.Server.Stop();
                play.Do("click Button_Message_Board_Cancel MessageBoardAction");
                play.FinishGame("李四");
                Assert.Equal("成绩上传失败，网络恢复后将自动上传。", Play.MessageBoard);
                server.Start();
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click StartButton MainMenuAction");
                // Starting a new game sent the kept score once the server was back.
                Assert.Contains("NAME=\"李四\"", new WWW("http://127.0.0.1:8088/ranking_fetch?limit=10").text);
            }
        }

        [Fact]
        public void ServerRankingListsThePlayersScoreAmongTheServers()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play())
            {
                foreach (string score in new[] { "money=100000&health=100&name=A", "money=-9000&health=100&name=B", "money=50000&health=0&name=C" })
                {
                    // Each new WWW sends one request that posts a score straight to the server.
                    new WWW("http://127.0.0.1:8088/ranking_update?reputation=-1&device=other&" + score);
                }
                play.Do("click Button_Message_Board_Cancel MessageBoardAction", "click Button_Message_Board_Cancel MessageBoardAction");
                play.FinishGame("张三");
                play.Do("show Ranking_Server Ranking_Server_ContentEnable");
                string[] names = Play.Find("Ranking_Server_UIGrid").transform.Cast<Transform>().Select(item => Util.Find(item.gameObject, "Label_Ranking_Name").GetComponent<UILabel>().text).ToArray();
                // Living players come first by money, the player's own among them, then the dead
                // C.
                Assert.Equal(new[] { "A", "张三", "B", "C" }, names);
            }
        }

        [Fact]
        public void LaunchReportsTheAdIdsAndTheDevice()
        {
            using (ServerRun server = new ServerRun())
            using (Play play = new Play())
            {
                // Single also checks that boot sent exactly one report, carrying the ad ids, the
                // device id and the platform.
                Assert.Contains("/client_report?banner=test-banner-0001&interstitial=test-interstitial-0001&device=" + AndroidInterface.DEVICE_ID + "&type=ANDROID", server.Server.Requests.Single(r => r.StartsWith("/client_report")));
            }
        }
    }
}
