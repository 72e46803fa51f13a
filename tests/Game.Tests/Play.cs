using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Boots the game as UnityPlayer does, in a save folder of its own, and drives it with the same
    /// commands; every command must run without an exception in the game's code.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly StringWriter Out = new StringWriter();
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        readonly TextWriter consoleOut = Console.Out;
        readonly TextWriter consoleError = Console.Error;
        Host host;

        public Play(int seed = 1, bool launch = true)
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", DataPath);
            Console.SetOut(Out);
            Console.SetError(new StringWriter());
            Application.platform = RuntimePlatform.Android;
            Admob.m_turnOn = true;
            UnityEngine.Random.InitState(seed);
            if (launch)
            {
                Launch();
            }
        }

        /// <summary>Starts the program (again), on the same save folder.</summary>
        public void Launch()
        {
            host = new Host(Out);
            host.Boot();
            Assert.Empty(Engine.errors);
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            int start = Out.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                host.Execute(command);
            }
            Assert.Empty(Engine.errors);
            return Out.ToString().Substring(start);
        }

        public static GameObject Find(string name)
        {
            return Host.find(name);
        }

        public static string Label(string name)
        {
            return Find(name).GetComponent<UILabel>().text;
        }

        public static bool Shown(string name)
        {
            return Find(name).activeInHierarchy;
        }

        /// <summary>A value stored over the config's, as the server's values are.</summary>
        public static void Set(string key, object value)
        {
            PersistenceManager.setParam(key, value.ToString());
        }

        public static Player Player
        {
            get { return GameManager.gameLogic.getPlayer(); }
        }

        public static string DialogTitle
        {
            get { return Util.Find(GameManager.gameLogic.goDialog, "Title_Dialog").GetComponent<UILabel>().text; }
        }

        public static string DialogContent
        {
            get { return Util.Find(GameManager.gameLogic.goDialog, "Content_Dialog").GetComponent<UILabel>().text; }
        }

        public static bool DialogShown
        {
            get { return GameManager.gameLogic.goDialog != null && GameManager.gameLogic.goDialog.activeSelf; }
        }

        /// <summary>Start, through the statement and the intro, to the choose-a-city prompt closed.</summary>
        public void NewGame()
        {
            Do("click StartButton MainMenuAction", "click Button_DialogBig_OK DialogBigAction", "click Button_DialogBig_OK DialogBigAction", "click Button_Dialog_OK DialogAction");
        }

        /// <summary>Back to the menu, Restart accepted, through the intro.</summary>
        public void Restart()
        {
            Do("click fm_btn_backMainMenu GamePlayFunctionAction", "click RestartButton MainMenuAction", "click Button_Accept RestartAcceptAction",
                "click Button_DialogBig_OK DialogBigAction", "click Button_DialogBig_OK DialogBigAction", "click Button_Dialog_OK DialogAction");
        }

        /// <summary>
        /// A new game (a restart where one is on) with no events, in the first city with its dialogs
        /// closed, with these values (key, value, ...) over the config's.
        /// </summary>
        public void InCity(params object[] settings)
        {
            for (int i = 0; i < settings.Length; i += 2)
            {
                Set((string)settings[i], settings[i + 1]);
            }
            Set("HAPPEN_GAME_EVENT_PROBABILITY", -1);
            if (GameManager.gameMainState == GameManager.GAME_MAINSTATE.GAME_PLAY)
            {
                Restart();
            }
            else
            {
                NewGame();
            }
            Travel(2);
            CloseDialogs();
        }

        /// <summary>A game over on the first day, through the name entry with that name.</summary>
        public void FinishGame(string name)
        {
            Set("MAX_GAME_DAYS", 0);
            NewGame();
            Travel(2);
            Ok();
            Do("text Label_YourName " + name, "click Button_EnterName_Accept EnterNameAcceptAction");
        }

        /// <summary>The message board's text, null while it is hidden.</summary>
        public static string MessageBoard
        {
            get { return GameManager.goMessageBoard.activeSelf ? Util.Find(GameManager.goMessageBoard, "Message_Board_Content").GetComponent<UILabel>().text : null; }
        }

        public string Travel(int city)
        {
            return Do("attach City_" + city + " City Id=" + city, "click City_" + city + " CityAction");
        }

        public string Ok()
        {
            return Do("click Button_Dialog_OK DialogAction");
        }

        /// <summary>Dialog OK until no dialog shows.</summary>
        public void CloseDialogs()
        {
            for (int i = 0; i < 10 && DialogShown; i++)
            {
                Ok();
            }
        }

        /// <summary>
        /// The next new game uses a content version of the game's own files holding only the named
        /// events, one of which happens every day.
        /// </summary>
        public void OnlyEvents(params string[] names)
        {
            string data = Path.Combine(AppContext.BaseDirectory, "Resources", "Data");
            XDocument events = XDocument.Load(Path.Combine(data, "game_event.xml"));
            events.Root.Elements().Where(e => !names.Contains((string)e.Attribute("name"))).Remove();
            File.WriteAllText(Path.Combine(DataPath, "game_event_9.xml"), events.ToString());
            File.Copy(Path.Combine(data, "game_goods.xml"), Path.Combine(DataPath, "game_goods_9.xml"));
            File.Copy(Path.Combine(data, "game_common.xml"), Path.Combine(DataPath, "game_common_9.xml"));
            Set("TCFSJ_GAME_CONFIG_VERSION", 9);
            Set("HAPPEN_GAME_EVENT_PROBABILITY", 100);
        }

        /// <summary>The list item (made from that prefab) of the goods on today's market that is the cheapest.</summary>
        public static string CheapestItem(string prefab)
        {
            GameObject item = UnityEngine.StandIn.Engine.Objects.Where(go => go.name == prefab + "(Clone)" && go.activeInHierarchy)
                .Where(go => GameManager.gameLogic.getSellGoodsById(go.GetComponent<Goods>().Id) != null)
                .OrderBy(go => GameManager.gameLogic.getSellGoodsById(go.GetComponent<Goods>().Id).getCurrentPrice()).First();
            return "#" + item.GetInstanceID();
        }

        public void Dispose()
        {
            Console.SetOut(consoleOut);
            Console.SetError(consoleError);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            Directory.Delete(DataPath, true);
        }
    }
}
