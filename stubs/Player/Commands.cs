// The start's commands (stand-in for a player's touches and the developer's view): one a line, results on the output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using PlayFab;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
    public class Commands
    {
        readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // Runs one command; false once the game should stop.
        public bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return true;
            }
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "click":
                        Click(rest);
                        Engine.Frame();
                        break;
                    case "tap":
                        Tap(rest);
                        Engine.Frame();
                        break;
                    case "key":
                        Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                        Engine.Frame();
                        Engine.Frame();
                        break;
                    case "mouse":
                        Mouse(rest.Split(' '));
                        Engine.Frame();
                        break;
                    case "drag":
                        Drag(rest);
                        break;
                    case "wait":
                        Engine.Run(Number(rest));
                        break;
                    case "pause":
                        Engine.Pause(Number(rest));
                        Engine.Frame();
                        break;
                    case "show":
                        Show();
                        break;
                    case "scene":
                        for (int i = 0; i < SceneManager.sceneCount; i++)
                        {
                            output.WriteLine(SceneManager.GetSceneAt(i).name);
                        }
                        break;
                    case "set":
                        Set(rest.Split(' '));
                        break;
                    case "quit":
                        return false;
                    default:
                        output.WriteLine("error: unknown command " + words[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e.Message);
            }
            output.Flush();
            return !Application.QuitRequested;
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        void Click(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, 2);
            int dot = parts[0].LastIndexOf('.');
            string typeName = parts[0].Substring(0, dot);
            string methodName = parts[0].Substring(dot + 1);
            Type type = new[] { typeof(DataManager).Assembly, typeof(Engine).Assembly }
                .Select(a => a.GetTypes().FirstOrDefault(t => t.Name == typeName || t.FullName == typeName))
                .FirstOrDefault(t => t != null);
            if (type == null)
            {
                output.WriteLine("error: no type " + typeName);
                return;
            }
            UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type);
            if (target == null)
            {
                output.WriteLine("error: no active " + typeName);
                return;
            }
            bool hasArg = parts.Length > 1;
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == methodName)
                .OrderBy(m => m.GetParameters().Length)
                .FirstOrDefault(m => hasArg ? m.GetParameters().Length >= 1 : m.GetParameters().All(p => p.IsOptional));
            if (method == null)
            {
                output.WriteLine("error: no method " + methodName + (hasArg ? " with an argument" : " without arguments"));
                return;
            }
            ParameterInfo[] ps = method.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = i == 0 && hasArg ? Convert(parts[1], ps[0].ParameterType) : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            }
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static object Convert(string text, Type type)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // "name#N": the Nth active button of that name or path, in `show` order (copies that the code makes share a name).
        void Tap(string name)
        {
            int hash = name.LastIndexOf('#');
            GameObject go = hash < 0 ? GameObject.Find(name) : Engine.AllObjects()
                .Where(g => g.activeInHierarchy && g.GetComponent<UIButton>() != null && ("/" + Path(g.transform)).EndsWith("/" + name.Substring(0, hash).Trim('/')))
                .Skip(int.Parse(name.Substring(hash + 1)) - 1).FirstOrDefault();
            UIButton button = go == null ? null : go.GetComponent<UIButton>();
            if (button == null)
            {
                output.WriteLine("error: no active button " + name);
                return;
            }
            // A real touch reaches a button only through NGUI's camera raycast against its
            // collider, so a button behind another panel or without a collider would not get it;
            // here the matched button's OnClick is called directly, with no raycast.
            button.OnClick();
        }

        // "name value": a finger drags that slider or scroll bar to value; a scroll view with that bar is dragging for that frame.
        void Drag(string rest)
        {
            int space = rest.LastIndexOf(' ');
            string name = rest.Substring(0, space);
            GameObject go = GameObject.Find(name);
            UIProgressBar bar = go == null ? null : go.GetComponent<UIProgressBar>();
            if (bar == null)
            {
                output.WriteLine("error: no active slider or scroll bar " + name);
                return;
            }
            UIScrollView[] views = UnityEngine.Object.FindObjectsOfType<UIScrollView>().Where(v => v.verticalScrollBar == bar).ToArray();
            float value = Number(rest.Substring(space + 1));
            // The finger's move is input: it comes at the start of the frame, before Update.
            Engine.Later(() =>
            {
                foreach (UIScrollView view in views)
                {
                    view.isDragging = true;
                }
                // A real finger moves a slider or scroll bar over several frames and passes
                // through the values in between, but here the value jumps to its end in one frame.
                bar.value = value;
            });
            Engine.Frame();
            foreach (UIScrollView view in views)
            {
                view.isDragging = false;
            }
        }

        static void Mouse(string[] args)
        {
            bool? pressed = null;
            if (args.Length > 2)
            {
                pressed = args[2] == "down";
            }
            Input.SetMouse(Number(args[0]), Number(args[1]), pressed);
        }

        void Show()
        {
            foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
            {
                foreach (UILabel label in go.GetComponents<UILabel>())
                {
                    if (label.enabled && !string.IsNullOrEmpty(label.text))
                    {
                        output.WriteLine(Path(go.transform) + ": " + label.text.Replace("\n", "\\n"));
                    }
                }
            }
            foreach (string text in GUI.Drawn.Where(t => !string.IsNullOrEmpty(t)))
            {
                output.WriteLine("GUI: " + text.Replace("\n", "\\n"));
            }
        }

        public static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }

        // The stand-ins' settings that a run changes on the way: the network, the server's clock, how the next Facebook login ends.
        void Set(string[] args)
        {
            switch (args[0])
            {
                case "network":
                    Engine.NetworkOn = args[1] == "on";
                    break;
                case "clock":
                    PlayFabServer.ClockOffset += TimeSpan.FromHours(Number(args[1]));
                    break;
                case "facebook":
                    Facebook.Unity.FacebookStandIn.Outcome = (Facebook.Unity.LoginOutcome)Enum.Parse(typeof(Facebook.Unity.LoginOutcome), args[1], true);
                    break;
                default:
                    output.WriteLine("error: unknown setting " + args[0]);
                    break;
            }
        }
    }
}
