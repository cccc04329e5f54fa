// The start: registers the scenes, loads LoadScene and runs the frame loop at 30 frames a second until the program
// quits (Application.Quit, or Ctrl+C / SIGTERM, which first sends OnApplicationQuit).
// Settings, read from the environment by the stand-ins and src/:
//   GAME_SERVER  host:port of the game server (e.g. 127.0.0.1:1024)
//   GAME_WEB     base URL of the file list and maintenance notice (e.g. http://127.0.0.1:8080)
//   GAME_DATA    folder for Application.persistentDataPath and the stored PlayerPrefs
// Option: --fast runs the frames back to back instead of at real-time pace.
using System;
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
            bool signalled = false;
            Action<PosixSignalContext> stop = context =>
            {
                context.Cancel = true;
                signalled = true;
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, stop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop))
            {
                Scenes.Register();
                SceneManager.LoadScene("LoadScene");
                Stopwatch clock = Stopwatch.StartNew();
                for (long frame = 1; !EngineLoop.QuitRequested && !signalled; frame++)
                {
                    EngineLoop.Frame(FrameTime);
                    int wait = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
                    if (!fast && wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                }
                EngineLoop.SendApplicationQuit();
            }
            // the socket and download threads of the game do not hold the process open
            Environment.Exit(0);
        }
    }
}
