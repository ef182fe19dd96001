// Plain stand-in for the Unity player: the program users start. It reads the options, boots the game
// (Driver.Boot), runs frames and runs the commands typed on stdin one a frame, printing the results.
// The scene table (Scenes) and the loading logo animation (LogoAnimation) are the engine data that a
// Unity build holds in its scene files.
//   dotnet run --project stubs/Player [-- --server URL] [--data DIR] [--platform android] [--update]
//                                     [--scene Login] [--single]
using System;
using System.Collections.Concurrent;
using System.Threading;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StubPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new PlayerOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--server": options.ServerUrl = value; i++; break;
                    case "--data": options.DataFolder = value; i++; break;
                    case "--platform": options.Platform = value; i++; break;
                    case "--scene": options.FirstScene = value; i++; break;
                    case "--update": options.Update = true; break;
                    case "--single": options.Single = true; break;
                    default:
                        Console.Error.WriteLine("usage: Player [--server URL] [--data DIR] [--platform android] [--update] [--scene Login] [--single]");
                        return 2;
                }
                if (i >= args.Length)
                {
                    Console.Error.WriteLine("missing value for " + args[i - 1]);
                    return 2;
                }
            }

            StandInServer server = Driver.Boot(options);

            // Lines come in on a background thread and run on the main thread between frames.
            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!Engine.QuitRequested)
            {
                Engine.Step();
                if (lines.IsCompleted)
                {
                    break;
                }
                if (lines.TryTake(out string command))
                {
                    string result = Driver.Execute(command);
                    if (result != null)
                    {
                        Console.WriteLine(result);
                        Console.Out.Flush();
                    }
                }
                Thread.Sleep(10);
            }
            if (server != null) server.Stop();
            Console.Out.Flush();
            // Game sockets and server threads must not keep the process alive.
            Environment.Exit(0);
            return 0;
        }
    }

    public class PlayerOptions
    {
        // An already running stand-in server; null starts one in-process on a free port.
        public string ServerUrl;
        // Application.DataFolder; null: a folder under the temp dir.
        public string DataFolder;
        // A RuntimePlatform name ("android"); null keeps the default.
        public string Platform;
        public bool Update;
        public string FirstScene = "Loading";
        // Once the hall is shown, start the single game against the AI.
        public bool Single;
    }

    // What each scene holds.
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.RegisterScene("Loading", BuildLoading);
            SceneManager.RegisterScene("Hall", BuildHall);
            SceneManager.RegisterScene("B2Game", BuildB2Game);
            SceneManager.RegisterScene("Login", BuildLogin);
            Prefabs.Register();
        }

        // The Main object and the loading screen; the logo animation on its UILogo ends the logo.
        private static void BuildLoading()
        {
            new GameObject("Main").AddComponent<Main>();
            GameObject view = Placeholder("Scenes/LoadingView", "LoadingView");
            view.AddComponent<LoadingView>();
            view.transform.Find("UILogo").gameObject.AddComponent<LogoAnimation>();
        }

        private static void BuildHall()
        {
            UIView.ShowUI<HallView>();
        }

        // B2TableView looks up the six special_card_* objects by name and finds TableCamera under its
        // grandparent; CardSelectView and FunctionAutoPlayView find "TableRoot/TableCamera".
        private static void BuildB2Game()
        {
            var root = new GameObject("TableRoot");
            var camera = new GameObject("TableCamera");
            camera.transform.SetParent(root.transform, false);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            var canvas = new GameObject("Canvas");
            canvas.transform.SetParent(root.transform, false);

            GameObject view = Placeholder("Scenes/B2TableView", "B2TableView");
            view.transform.SetParent(canvas.transform, false);
            foreach (string card in new[] { "special_card_normal", "special_card_bigtwo", "special_card_FullHouse",
                "special_card_FourOfAKind", "special_card_Straight", "special_card_Flush" })
            {
                view.transform.Find(card);
            }
            view.AddComponent<B2TableView>();
        }

        // LoginScene shows its page through UIView, whose root (UIRoot) comes from Main's StartUp.
        private static void BuildLogin()
        {
            new GameObject("Main").AddComponent<Main>();
            Placeholder("Scenes/LoginScene", "LoginScene").AddComponent<LoginScene>();
        }

        // A blank placeholder object (children made on demand) in the scene.
        private static GameObject Placeholder(string path, string name)
        {
            var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
            go.name = name;
            return go;
        }
    }

    // The loading logo's animation: when it ends (after about a second) it sends LOAIDNG_LOGO_END, as
    // the animation event does in Unity.
    public class LogoAnimation : MonoBehaviour
    {
        public float length = 1f;
        private float m_end;
        private bool m_done;

        void Start()
        {
            m_end = Time.time + length;
        }

        void Update()
        {
            if (m_done || Time.time < m_end)
            {
                return;
            }
            m_done = true;
            AppFacade.Instance.SendNotification(NotiConst.LOAIDNG_LOGO_END);
        }
    }
}
