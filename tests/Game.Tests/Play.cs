using System;
using System.IO;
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

        public void Dispose()
        {
            Console.SetOut(consoleOut);
            Console.SetError(consoleError);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            Directory.Delete(DataPath, true);
        }
    }
}
