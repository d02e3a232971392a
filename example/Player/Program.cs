using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The example player: the host's part. It registers the scenes, loads the one named on its
/// command line (default LoginScene), runs the frame loop in real time on the main thread and
/// takes a player's commands from standard input, one line at a time (see Commands).
/// </summary>
public static class Program
{
    const int FrameMilliseconds = 33;

    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "LoginScene";

        PlayerHost.RegisterScene("CardDealDemo", CardDealDemoScene.Build);
        PlayerHost.RegisterScene("LoginScene", LoginScene.Build);
        PlayerHost.RegisterScene("3PattiGame", TeenPattiScene.Build);
        PlayerHost.RegisterScene("RummyGame", RummyScene.Build);
        PlayerHost.RegisterScene("PokerGame", PokerScene.Build);
        PlayerHost.RegisterScene("AndarBaharGame", AndarBaharScene.Build);
        SceneManager.LoadScene(scene);

        // Standard input is read on its own thread; the lines wait here for the main thread.
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            var input = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
            string line;
            while ((line = input.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        var output = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false));
        output.NewLine = "\n";
        var commands = new Commands(output);

        var clock = Stopwatch.StartNew();
        double waitUntil = -1;   // the end of a running `wait`, in seconds on the clock; -1: none
        while (true)
        {
            long frameStart = clock.ElapsedMilliseconds;
            GameObject lastRoot = LastRoot();
            PlayerHost.RunFrame();
            // Objects that have just come (a scene load) get their first frame, and with it Start,
            // before any input reaches them, as in Unity.
            bool fresh = LastRoot() != lastRoot;

            // Between frames: the queued commands, in order, until one waits.
            while (!fresh)
            {
                if (waitUntil >= 0)
                {
                    if (clock.Elapsed.TotalSeconds < waitUntil)
                    {
                        break;
                    }
                    waitUntil = -1;
                    output.WriteLine("ok");
                    output.Flush();
                }
                string line;
                if (!lines.TryTake(out line))
                {
                    break;
                }
                Commands.Result result = commands.Run(line);
                output.Flush();
                if (result == Commands.Result.Quit)
                {
                    Environment.Exit(0);
                }
                if (result == Commands.Result.Wait)
                {
                    waitUntil = clock.Elapsed.TotalSeconds + commands.WaitSeconds;
                }
            }
            if (waitUntil < 0 && lines.IsCompleted)
            {
                output.Flush();
                Environment.Exit(0);
            }

            long rest = frameStart + FrameMilliseconds - clock.ElapsedMilliseconds;
            if (rest > 0)
            {
                Thread.Sleep((int)rest);
            }
        }
    }

    static GameObject LastRoot()
    {
        var roots = PlayerHost.RootObjects;
        return roots.Count > 0 ? roots[roots.Count - 1] : null;
    }
}
