// Stand-in for the Unity player (no Unity here): the host registers its scene builders and prefabs, loads a scene and
// runs frames, or types commands (load, tap, type, call, wait, show, pause, resume, offline, online, seed, quit) as a
// user would act on the running game. Tests use the same calls in process; Execute returns what a command printed.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public static TextWriter Out { get; set; } = Console.Out;

        public static bool Quitted { get; internal set; }

        internal static void Print(string line)
        {
            Out.WriteLine(line);
        }

        public static void Reset()
        {
            Engine.Reset();
            Resources.prefabs.Clear();
            Assets.cache.Clear();
            AssetBundle.loaded.Clear();
            PlayerPrefs.DeleteAll();
            Purchasing.UnityPurchasing.approveNext = false;
            WWW.offline = false;
            Time.Reset();
            Quitted = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.sceneNames.Add(name);
            Engine.sceneBuilders.Add(build);
        }

        public static void RegisterPrefab(string resourcesPath, Func<GameObject> build)
        {
            Engine.buildingAsset = true;
            try
            {
                Resources.prefabs[resourcesPath] = build();
            }
            finally
            {
                Engine.buildingAsset = false;
            }
        }

        public static void Load(string scene)
        {
            int index = Engine.sceneNames.IndexOf(scene);
            if (index < 0)
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.LoadNow(index);
        }

        public static void Frame()
        {
            Engine.Frame();
        }

        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-4);
            for (int i = 0; i < frames && !Quitted; i++)
            {
                Engine.Frame();
            }
        }

        public static void Run(TextReader input)
        {
            string line;
            while (!Quitted && (line = input.ReadLine()) != null)
            {
                Execute(line);
            }
        }

        public static GameObject FindAny(string nameOrPath)
        {
            GameObject first = null;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (Engine.PathMatches(go, nameOrPath))
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    first = first ?? go;
                }
            }
            return first;
        }

        public static string Execute(string line)
        {
            TextWriter previous = Out;
            StringWriter printed = new StringWriter();
            Out = printed;
            try
            {
                Command(line.Trim());
                // A scene that the command loaded has started before the next command.
                for (int i = 0; i < 10 && Engine.loaded && !Quitted; i++)
                {
                    Engine.Frame();
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Out = previous;
            }
            previous.Write(printed.ToString());
            return printed.ToString();
        }

        static void Command(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "load":
                    if (!Engine.sceneNames.Contains(rest))
                    {
                        Print("no scene " + rest + " (" + string.Join(", ", Engine.sceneNames) + ")");
                        return;
                    }
                    Load(rest);
                    Engine.Frame();
                    Print("scene " + rest);
                    return;
                case "tap":
                    Tap(rest);
                    return;
                case "type":
                    Type(rest);
                    return;
                case "call":
                    Call(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                    return;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "show":
                    foreach (GameObject go in Engine.SceneObjects())
                    {
                        if (go.tf.parentTf == null)
                        {
                            Show(go, go.name);
                        }
                    }
                    return;
                case "pause":
                case "resume":
                    Print(verb == "pause" ? "paused" : "resumed");
                    Engine.SendAll("OnApplicationPause", verb == "pause");
                    Engine.Frame();
                    return;
                case "offline":
                case "online":
                    PlayFab.PlayFabServer.Unreachable = WWW.offline = verb == "offline";
                    Print(verb);
                    return;
                case "seed":
                    Random.InitState(int.Parse(rest, CultureInfo.InvariantCulture));
                    Print("seed " + Random.seed);
                    return;
                case "quit":
                    Quitted = true;
                    return;
                default:
                    Print("commands: load SCENE | tap NAME | type NAME TEXT | call PATH Component.Method [ARG...] | wait SECONDS | show | pause | resume | offline | online | seed N | quit");
                    return;
            }
        }

        // The object named (by name or path) if it can take input; prints why not otherwise.
        static T Target<T>(string name) where T : Selectable
        {
            GameObject go = FindAny(name);
            T target = go != null ? go.GetComponent<T>() : null;
            if (target == null)
            {
                Print("no " + name);
            }
            else if (!go.activeInHierarchy)
            {
                Print(name + " is not active");
            }
            else if (!target.enabled || !target.IsInteractable())
            {
                Print(name + " is not interactable");
            }
            else
            {
                return target;
            }
            return null;
        }

        static void Tap(string name)
        {
            Button button = Target<Button>(name);
            if (button != null)
            {
                Print("tapped " + name);
                // The click goes straight to the button, even one covered by other UI, unlike a
                // touch in Unity, which reaches only the topmost raycast target.
                Engine.Frame(button.onClick.Invoke);
            }
        }

        static void Type(string rest)
        {
            // The text is the rest of the line after the field's name, as typed.
            int space = rest.IndexOf(' ');
            string name = space < 0 ? rest : rest.Substring(0, space);
            InputField field = name.Length > 0 ? Target<InputField>(name) : null;
            if (field != null)
            {
                Print("typed " + name);
                Engine.Frame(() =>
                {
                    field.text = space < 0 ? "" : rest.Substring(space + 1);
                    field.onEndEdit.Invoke(field.text);
                });
            }
        }

        static void Call(string[] words)
        {
            int dot = words.Length >= 2 ? words[1].LastIndexOf('.') : -1;
            if (dot < 0)
            {
                Print("call PATH Component.Method [ARG...]");
                return;
            }
            GameObject go = FindAny(words[0]);
            string typeName = words[1].Substring(0, dot), methodName = words[1].Substring(dot + 1);
            // Only the engine's own components, as the inspector shows them; never a game class.
            object target = typeName == "GameObject" ? go : go != null ? go.components.Find(c => c.GetType().Name == typeName
                && c.GetType().Assembly == typeof(Player).Assembly && c.GetType().Namespace.StartsWith("UnityEngine")) : null;
            if (target == null)
            {
                Print("no " + words[0] + (go != null ? " with " + typeName : ""));
                return;
            }
            int count = words.Length - 2;
            MethodInfo method = Array.Find(target.GetType().GetMethods(), m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null)
            {
                Print(typeName + " has no public " + methodName + " taking " + count + " argument(s)");
                return;
            }
            ParameterInfo[] ps = method.GetParameters();
            object[] args = new object[count];
            for (int i = 0; i < count; i++)
            {
                args[i] = Convert(words[i + 2], ps[i].ParameterType);
            }
            Print("called " + typeName + "." + methodName);
            Engine.Guard(() =>
            {
                object result = method.Invoke(target, args);
                if (method.ReturnType != typeof(void))
                {
                    Print("= " + (result ?? "null"));
                }
            });
            Engine.Frame();
        }

        static object Convert(string word, System.Type type)
        {
            if (type == typeof(string))
            {
                return word;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, word, true);
            }
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = FindAny(word);
                return go == null || type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }

        static void Show(GameObject go, string path)
        {
            if (!go.selfActive)
            {
                return;
            }
            string n = go.name;
            if (n.EndsWith("Panel", StringComparison.OrdinalIgnoreCase) || n.EndsWith("Dialog", StringComparison.OrdinalIgnoreCase) || n.EndsWith("PopUp", StringComparison.OrdinalIgnoreCase))
            {
                Print("[" + path + "]");
            }
            foreach (Component c in go.components)
            {
                Text text = c as Text;
                if (text != null && text.enabled && text.color.a > 0f && !string.IsNullOrWhiteSpace(text.text))
                {
                    Print(path + ": " + text.text.Replace("\r", "").Replace("\n", " / "));
                }
            }
            foreach (Transform child in go.tf.children)
            {
                Show(child.go, path + "/" + child.go.name);
            }
        }
    }
}
