// The start of the program: runs the game the way the engine would on the device, and reads the
// player's commands from standard input, one a line.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;

public static class Program
{
    static volatile bool inputEnded;

    /// <summary>
    /// GAME_DATA_PATH is the device's data folder (default ./playerdata). An argument starts another
    /// scene than the loading screen, as the editor plays any scene (2: the developer test scene).
    /// With commands piped in, time passes only through the commands (wait, click...); at a
    /// terminal the game also runs in real time between the lines typed.
    /// </summary>
    public static int Main(string[] args)
    {
        string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        int scene = GameHost.LoadingSceneIndex;
        if (args.Length > 0 && !int.TryParse(args[0], out scene))
        {
            Console.Error.WriteLine("usage: Host [scene index]");
            return 1;
        }
        GameHost.Start(Path.GetFullPath(string.IsNullOrEmpty(dataPath) ? "playerdata" : dataPath), scene);
        if (Console.IsInputRedirected)
        {
            RunScript();
        }
        else
        {
            RunLive();
        }
        return 0;
    }

    static void RunScript()
    {
        string line;
        while (!GameHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Print(GameHost.Command(line));
        }
    }

    static void RunLive()
    {
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string read;
            while ((read = Console.ReadLine()) != null)
            {
                lines.Enqueue(read);
            }
            inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        while (!GameHost.QuitRequested)
        {
            string line;
            while (lines.TryDequeue(out line) && !GameHost.QuitRequested)
            {
                Print(GameHost.Command(line));
            }
            if (inputEnded && lines.IsEmpty)
            {
                break;
            }
            GameHost.Frame();
            next += GameHost.Step;
            double wait = next - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }
    }

    static void Print(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            Console.WriteLine(text);
        }
    }
}
