/*
 * Stand-in for the Unity player's part: it loads the scene's first objects (a Manager object with
 * AndroidInterface, then GameManager), runs the frames, and feeds the player's input as typed
 * commands. After each command it runs frames for one second of game time, then prints each UILabel
 * whose text changed, or that is shown again, since the last command as `parent/name#id: text`.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using cn.sharesdk.unity3d;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.StandIn;

namespace UnityPlayer
{
    /// <summary>
    /// Execute trims a line, skips blank lines and # comments, and echoes the rest. It then acts on
    /// the object that find picks and advances Engine by one second or by the wait figure. find
    /// prefers an active object by name or #instance id, then a hidden one, then whatever
    /// GameObject.Find gives. Scripts named in a command are looked up in the game's assembly and
    /// added only where the object has none. The shown map and hidden set persist between calls to
    /// printLabels, so only changes and reappearances print.
    /// </summary>
    public class Host
    {
        readonly TextWriter output;
        readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
        readonly HashSet<UILabel> hidden = new HashSet<UILabel>();

        public Host(TextWriter output)
        {
            this.output = output;
        }

        public void Boot()
        {
            Engine.Reset();
            GameObject manager = GameObject.Find("Manager");
            manager.AddComponent<AndroidInterface>();
            manager.AddComponent<GameManager>();
            Engine.RunSeconds(1f);
            printLabels();
        }

        public void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            output.WriteLine("> " + line);
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            float seconds = 1f;
            switch (words[0])
            {
                case "click":
                    click(words);
                    break;
                case "show":
                    show(words);
                    break;
                case "hide":
                    find(words[1]).SetActive(false);
                    break;
                case "text":
                    text(find(words[1]), rest(line, 2));
                    break;
                case "submit":
                    find(words[1]).SendMessage("OnInputSubmit");
                    break;
                case "slide":
                    float value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    find(words[1]).GetComponent<UISlider>().value = value;
                    find(words[1]).SendMessage("OnSliderChange", value);
                    break;
                case "hover":
                    find(words[1]).SendMessage("OnHover", bool.Parse(words[2]));
                    break;
                case "attach":
                    attach(words);
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "share":
                    ResponseState state = (ResponseState)Enum.Parse(typeof(ResponseState), words[1], true);
                    if (!ShareSDK.Answer(state))
                    {
                        output.WriteLine("no share is waiting for an answer");
                    }
                    break;
                case "adclick":
                    if (BannerView.Current == null)
                    {
                        output.WriteLine("no banner ad is shown");
                    }
                    else
                    {
                        BannerView.Current.Click();
                    }
                    break;
                case "wait":
                    seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            Engine.RunSeconds(seconds);
            printLabels();
        }

        void click(string[] words)
        {
            GameObject go = find(words[1]);
            if (words.Length > 2 && addScript(go, words[2]))
            {
                Engine.RunFrame();
            }
            if (!go.activeInHierarchy)
            {
                output.WriteLine(words[1] + " is not shown");
                return;
            }
            go.SendMessage("OnClick");
        }

        // What typing into an input shows; where the object has a UIInput, its value and OnInputChange too.
        static void text(GameObject go, string value)
        {
            go.GetComponent<UILabel>().text = value;
            foreach (UIInput input in go.GetComponents(typeof(UIInput)))
            {
                input.value = value;
                go.SendMessage("OnInputChange");
            }
        }

        void show(string[] words)
        {
            GameObject go = find(words[1]);
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
            if (words.Length > 2)
            {
                addScript(go, words[2]);
            }
            go.SetActive(true);
        }

        void attach(string[] words)
        {
            GameObject go = find(words[1]);
            Type type = script(words[2]);
            addScript(go, words[2]);
            Component component = go.GetComponents(type)[0];
            for (int i = 3; i < words.Length; i++)
            {
                string[] pair = words[i].Split('=', 2);
                FieldInfo field = type.GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                object value;
                if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    value = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(field.FieldType).Invoke(find(pair[1]), null);
                }
                else
                {
                    value = Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture);
                }
                field.SetValue(component, value);
            }
        }

        // Adds the game's script where the object lacks one, as the scene would hold it.
        bool addScript(GameObject go, string name)
        {
            Type type = script(name);
            if (go.GetComponents(type).Length > 0)
            {
                return false;
            }
            go.AddComponent(type);
            return true;
        }

        static Type script(string name)
        {
            Type type = typeof(GameManager).Assembly.GetType(name);
            if (type == null)
            {
                throw new ArgumentException("no script named " + name);
            }
            return type;
        }

        /// <summary>The object named NAME (the first active one) or #id; where there is none, the one the scene would hold.</summary>
        public static GameObject find(string name)
        {
            GameObject hidden = null;
            foreach (GameObject go in Engine.Objects)
            {
                if (name.StartsWith("#") ? "#" + go.GetInstanceID() == name : go.name == name)
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    hidden = hidden ?? go;
                }
            }
            return hidden ?? GameObject.Find(name);
        }

        static string rest(string line, int skip)
        {
            string[] parts = line.Split((char[])null, skip + 1, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length > skip ? parts[skip] : string.Empty;
        }

        void printLabels()
        {
            foreach (GameObject go in Engine.Objects)
            {
                foreach (UILabel label in go.GetComponents(typeof(UILabel)))
                {
                    string before;
                    bool active = go.activeInHierarchy;
                    bool shownAgain = active && hidden.Remove(label);
                    if (!active)
                    {
                        hidden.Add(label);
                    }
                    if (!shown.TryGetValue(label, out before) || before != label.text || shownAgain)
                    {
                        shown[label] = label.text;
                        Transform parent = go.transform.parent;
                        output.WriteLine((parent != null ? parent.name + "/" : "") + go.name + "#" + go.GetInstanceID() + ": " + (label.text ?? "").Replace("\n", "\\n"));
                    }
                }
            }
        }
    }
}
