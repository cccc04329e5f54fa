// The start: registers the scenes, loads LoadScene and runs the frame loop at 30 frames a second until the program
// quits (Application.Quit, or Ctrl+C / SIGTERM, which first sends OnApplicationQuit). Between frames it runs the
// player's commands (Commands.cs), read one a line from standard input on a background thread; after the input's
// end it keeps running. Tips, alerts and confirm boxes are printed as they appear.
// Settings, read from the environment by the stand-ins and src/:
//   GAME_SERVER  host:port of the game server (e.g. 127.0.0.1:1024)
//   GAME_WEB     base URL of the file list and maintenance notice (e.g. http://127.0.0.1:8080)
//   GAME_DATA    folder for Application.persistentDataPath and the stored PlayerPrefs
// Option: --fast runs the frames a millisecond apart instead of at real-time pace.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Launcher
{
    public static class Program
    {
        const float FrameTime = 1 / 30f;

        public static void Main(string[] args)
        {
            bool fast = Array.IndexOf(args, "--fast") >= 0;
            Action<PosixSignalContext> stop = context =>
            {
                context.Cancel = true;
                EngineLoop.QuitRequested = true;
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, stop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop))
            {
                var lines = new BlockingCollection<string>();
                var reader = new Thread(() =>
                {
                    string line;
                    while ((line = Console.In.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                });
                reader.IsBackground = true;
                reader.Start();

                Scenes.Register();
                SceneManager.LoadScene("LoadScene");
                Stopwatch clock = Stopwatch.StartNew();
                long frame = 0;
                Commands.Frame = () =>
                {
                    frame++;
                    EngineLoop.Frame(FrameTime);
                    Console.Write(Screen.Announce());
                    int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
                    // --fast: a millisecond a frame, so the server's replies keep up with the game time
                    Thread.Sleep(fast ? 1 : Math.Max(0, wait));
                };
                while (!EngineLoop.QuitRequested)
                {
                    Commands.Frame();
                    string command;
                    if (!EngineLoop.QuitRequested && lines.TryTake(out command))
                    {
                        Console.WriteLine("> " + command);
                        Console.Write(Commands.Run(command).TrimEnd('\n') + (command.Trim().Length > 0 ? "\n" : string.Empty));
                    }
                }
                EngineLoop.SendApplicationQuit();
            }
            // the socket and download threads of the game do not hold the process open
            Environment.Exit(0);
        }
    }
}
