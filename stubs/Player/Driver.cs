// Plain stand-in for the Unity player: boot and the typed commands (the screen and the finger), also
// called by the tests. A path is names joined by '/': each name is a direct active child first, else
// the first active descendant of that name (breadth first); the first name is looked up among the
// roots the same way. "X" also matches "X(Clone)", and "X#2" is the third match (as tree shows it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using StubServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StubPlayer
{
    public static class Driver
    {
        private static float s_hallSeenAt = -1f;

        // Starts the stand-in server unless options.ServerUrl names one, applies the settings,
        // registers the scenes and loads the first one (built after one frame). Returns the
        // in-process server, or null.
        public static StandInServer Boot(PlayerOptions options)
        {
            if (options == null)
            {
                options = new PlayerOptions();
            }
            StandInServer server = null;
            string url = options.ServerUrl;
            if (string.IsNullOrEmpty(url))
            {
                server = StandInServer.Start();
                url = server.HttpUrl;
            }
            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            Application.DataFolder = options.DataFolder ?? Path.Combine(Path.GetTempPath(), "standin-player");
            if (!string.IsNullOrEmpty(options.Platform))
            {
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), options.Platform, true);
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                StubSdk.AndroidSdk.Register();
            }
            AppConst.UpdateMode = options.Update;
            AppConst.WebUrl = url;

            Scenes.Register();
            Engine.QuitRequested = false;
            Engine.OnFrame -= StartSingleGameInHall;
            if (options.Single)
            {
                s_hallSeenAt = -1f;
                Engine.OnFrame += StartSingleGameInHall;
            }
            SceneManager.LoadScene(string.IsNullOrEmpty(options.FirstScene) ? "Loading" : options.FirstScene);
            Engine.Step();
            return server;
        }

        // Two seconds after the hall is shown: the single game against the AI, opened the way
        // HallMediator.GotoGame opens the table.
        private static void StartSingleGameInHall()
        {
            if (SceneManager.GetActiveScene().name != "Hall" || AppFacade.Instance.RetrieveMediator(HallMediator.NAME) == null)
            {
                return;
            }
            if (s_hallSeenAt < 0f)
            {
                s_hallSeenAt = Time.time;
            }
            if (Time.time - s_hallSeenAt < 2f)
            {
                return;
            }
            Engine.OnFrame -= StartSingleGameInHall;
            SingleGame.Instance.InitSingleGame();
            AppFacade.Instance.SendNotification("command_close_hall");
            SceneUtil.ReplaceScene("B2Game");
        }

        // One typed line; returns what to print (null for a blank line or a '#' comment).
        public static string Execute(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return null;
            }
            string[] parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = parts[0];
            string path = parts.Length > 1 ? parts[1] : null;
            string rest = parts.Length > 2 ? parts[2] : null;
            try
            {
                switch (command)
                {
                    case "tree":
                        return Tree(path).TrimEnd('\n');
                    case "click":
                        return path == null ? "usage: click PATH" : ClickResult(path);
                    case "toggle":
                        if (path == null || (rest != "on" && rest != "off")) return "usage: toggle PATH on|off";
                        return ToggleResult(path, rest == "on");
                    case "type":
                        return path == null ? "usage: type PATH TEXT" : TypeResult(path, rest ?? "");
                    case "slide":
                        float value;
                        if (path == null || !float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return "usage: slide PATH VALUE";
                        return SlideResult(path, value);
                    case "wait":
                        float seconds;
                        if (path == null || !float.TryParse(path, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "usage: wait SECONDS";
                        Wait(seconds);
                        return "ok";
                    case "quit":
                        Engine.QuitRequested = true;
                        return "ok";
                    default:
                        return "unknown command: " + command + " (tree [PATH], click PATH, toggle PATH on|off, type PATH TEXT, slide PATH VALUE, wait SECONDS, quit)";
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "exception: " + e.GetType().Name + ": " + e.Message;
            }
        }

        // ---- commands ----

        // The active hierarchy below path (every root when path is null), one object a line.
        public static string Tree(string path = null)
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                WriteLevel(sb, ActiveRoots(), 0);
                return sb.ToString();
            }
            GameObject go = Find(path);
            if (go == null)
            {
                return "not found: " + path;
            }
            WriteObject(sb, go, go.name, 0);
            return sb.ToString();
        }

        public static bool Click(string path)
        {
            return ClickResult(path) == "ok";
        }

        public static bool Toggle(string path, bool on)
        {
            return ToggleResult(path, on) == "ok";
        }

        public static bool Type(string path, string text)
        {
            return TypeResult(path, text) == "ok";
        }

        public static bool Slide(string path, float value)
        {
            return SlideResult(path, value).StartsWith("ok");
        }

        public static void Wait(float seconds)
        {
            Engine.RunFor(seconds);
        }

        // Finds the control at path (get picks its component) and checks that it is active and
        // interactable. Returns null, or the refusal as the command prints it.
        private static string Reach<T>(string path, string kind, Func<GameObject, T> get, out T target) where T : Selectable
        {
            target = null;
            GameObject go = Find(path);
            if (go == null)
            {
                return "not found: " + path;
            }
            target = get(go);
            if (target == null)
            {
                return kind + ": " + path;
            }
            if (!target.IsActive() || !target.IsInteractable())
            {
                return "not interactable: " + path;
            }
            return null;
        }

        // A Button is clicked, a Toggle toggled; EventSystem's selected object is the clicked one.
        private static string ClickResult(string path)
        {
            Selectable target;
            string refused = Reach(path, "not a button", go => (Selectable)Get<Button>(go) ?? Get<UnityEngine.UI.Toggle>(go), out target);
            if (refused != null)
            {
                return refused;
            }
            EventSystem.current.currentSelectedGameObject = target.gameObject;
            var data = new PointerEventData(EventSystem.current);
            if (target is Button button)
            {
                button.OnPointerClick(data);
            }
            else
            {
                ((UnityEngine.UI.Toggle)target).OnPointerClick(data);
            }
            return "ok";
        }

        private static string ToggleResult(string path, bool on)
        {
            UnityEngine.UI.Toggle toggle;
            string refused = Reach(path, "not a toggle", Get<UnityEngine.UI.Toggle>, out toggle);
            if (refused != null)
            {
                return refused;
            }
            EventSystem.current.currentSelectedGameObject = toggle.gameObject;
            toggle.isOn = on;
            return "ok";
        }

        // Sets the text (onValueChanged when it changes), then ends the edit (onEndEdit).
        private static string TypeResult(string path, string text)
        {
            InputField input;
            string refused = Reach(path, "not an input field", Get<InputField>, out input);
            if (refused != null)
            {
                return refused;
            }
            EventSystem.current.currentSelectedGameObject = input.gameObject;
            input.text = text;
            input.onEndEdit.Invoke(input.text);
            return "ok";
        }

        private static string SlideResult(string path, float value)
        {
            Slider slider;
            string refused = Reach(path, "not a slider", Get<Slider>, out slider);
            if (refused != null)
            {
                return refused;
            }
            slider.value = value;
            return "ok " + slider.value.ToString(CultureInfo.InvariantCulture);
        }

        // ---- paths ----

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            List<GameObject> level = ActiveRoots();
            GameObject found = null;
            foreach (string segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                found = Resolve(level, segment);
                if (found == null)
                {
                    return null;
                }
                level = ActiveChildren(found);
            }
            return found;
        }

        // Among the given siblings first, else breadth first below them.
        private static GameObject Resolve(List<GameObject> siblings, string segment)
        {
            string name = segment;
            int index = 0;
            int hash = segment.LastIndexOf('#');
            if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out int n) && n >= 0)
            {
                name = segment.Substring(0, hash);
                index = n;
            }
            int seen = 0;
            foreach (GameObject go in siblings)
            {
                if (Matches(go, name) && seen++ == index) return go;
            }
            var queue = new Queue<GameObject>(siblings);
            seen = 0;
            while (queue.Count > 0)
            {
                foreach (GameObject child in ActiveChildren(queue.Dequeue()))
                {
                    if (Matches(child, name) && seen++ == index) return child;
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        // The name itself, or the name followed by "(Clone)" once or more.
        private static bool Matches(GameObject go, string name)
        {
            string n = go.name ?? "";
            if (n == name) return true;
            while (n.EndsWith("(Clone)"))
            {
                n = n.Substring(0, n.Length - 7);
                if (n == name) return true;
            }
            return false;
        }

        private static List<GameObject> ActiveRoots()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.Roots)
            {
                if (go != null && go.activeInHierarchy) list.Add(go);
            }
            return list;
        }

        private static List<GameObject> ActiveChildren(GameObject go)
        {
            var list = new List<GameObject>();
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject child = t.GetChild(i).gameObject;
                if (child != null && child.activeInHierarchy) list.Add(child);
            }
            return list;
        }

        // GetComponents does not make components on placeholders (GetComponent<T> would).
        private static T Get<T>(GameObject go) where T : Component
        {
            Component[] found = go.GetComponents(typeof(T));
            return found.Length > 0 ? (T)found[0] : null;
        }

        // ---- tree ----

        // Siblings sharing a name are shown as name#0, name#1 ..., the form Find takes.
        private static void WriteLevel(StringBuilder sb, List<GameObject> level, int depth)
        {
            var counts = new Dictionary<string, int>();
            foreach (GameObject go in level)
            {
                counts.TryGetValue(go.name, out int c);
                counts[go.name] = c + 1;
            }
            var seen = new Dictionary<string, int>();
            foreach (GameObject go in level)
            {
                string label = go.name;
                if (counts[go.name] > 1)
                {
                    seen.TryGetValue(go.name, out int i);
                    seen[go.name] = i + 1;
                    label += "#" + i;
                }
                WriteObject(sb, go, label, depth);
            }
        }

        private static void WriteObject(StringBuilder sb, GameObject go, string label, int depth)
        {
            sb.Append(' ', depth * 2).Append(label);
            foreach (Component c in go.GetComponents(typeof(Component)))
            {
                Describe(sb, c);
            }
            sb.Append('\n');
            WriteLevel(sb, ActiveChildren(go), depth + 1);
        }

        private static void Describe(StringBuilder sb, Component c)
        {
            if (c is Text text)
            {
                sb.Append(" \"").Append(Escape(text.text)).Append('"');
            }
            else if (c is Image image)
            {
                if (image.sprite != null) sb.Append(" [sprite ").Append(image.sprite.name).Append(']');
            }
            else if (c is Button button)
            {
                sb.Append(" [button").Append(State(button)).Append(']');
            }
            else if (c is UnityEngine.UI.Toggle toggle)
            {
                sb.Append(" [toggle ").Append(toggle.isOn ? "on" : "off").Append(State(toggle)).Append(']');
            }
            else if (c is Slider slider)
            {
                sb.Append(" [slider ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append(State(slider)).Append(']');
            }
            else if (c is InputField input)
            {
                sb.Append(" [input \"").Append(Escape(input.text)).Append('"').Append(State(input)).Append(']');
            }
        }

        private static string State(Selectable s)
        {
            if (!s.enabled) return ", disabled";
            return s.interactable ? "" : ", not interactable";
        }

        private static string Escape(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "").Replace("\"", "\\\"");
        }
    }
}
