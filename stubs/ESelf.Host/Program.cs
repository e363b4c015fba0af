// The phone stand-in: creates the app with the bridge stand-in, sends start, prints the screen as
// text whenever it changes, and reads the user's lines (see README).
using System;
using System.Text.RegularExpressions;
using System.Threading;

namespace ESelf.Host
{
    /// <summary>
    /// Main builds the platform, screen and bridge, starts a thread that reads console commands,
    /// and runs the main loop on its own thread until a command quits it. The reader thread in turn
    /// starts a poller that reprints the screen whenever its text changes, ignoring changes in
    /// mm:ss countdowns.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            var platform = PlatformServices.Init();
            var screen = new Screen(platform);
            var bridge = new NativeBridge();
            new Thread(() => ReadCommands(platform, screen)) { IsBackground = true }.Start();
            platform.Run(() => new App(bridge).SendStart());
            return 0;
        }

        private static void ReadCommands(PlatformServices platform, Screen screen)
        {
            new Thread(() => PrintChanges(screen)) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var parts = line.Trim().Split(' ', 2);
                var argument = parts.Length > 1 ? parts[1] : string.Empty;
                bool done = true;
                switch (parts[0])
                {
                    case "tap":
                        done = screen.Tap(argument);
                        break;
                    case "type":
                        var typed = argument.Split(' ', 2);
                        done = int.TryParse(typed[0], out var number) && screen.Type(number, typed.Length > 1 ? typed[1] : string.Empty);
                        break;
                    case "back":
                        if (!screen.Back())
                        {
                            Console.WriteLine("(app closed)");
                            platform.Quit();
                            return;
                        }
                        break;
                    case "ok":
                    case "cancel":
                        done = screen.Answer(parts[0] == "ok");
                        break;
                    case "sleep":
                        screen.Sleep();
                        break;
                    case "resume":
                        screen.Resume();
                        break;
                    case "wait":
                        done = screen.WaitFor(argument) != null;
                        break;
                    case "quit":
                        platform.Quit();
                        return;
                    case "":
                        break;
                    default:
                        done = false;
                        break;
                }
                if (!done)
                    Console.WriteLine($"(nothing to do for: {line})");
            }
            platform.Quit();
        }

        /// <summary>
        /// Prints the screen whenever it changes, a countdown's ticking aside.
        /// </summary>
        private static void PrintChanges(Screen screen)
        {
            string last = null;
            while (true)
            {
                Thread.Sleep(400);
                var now = screen.Render();
                if (Regex.Replace(now, "\\d\\d:\\d\\d", "") == Regex.Replace(last ?? "", "\\d\\d:\\d\\d", ""))
                    continue;
                Console.WriteLine("=====");
                Console.Write(now);
                Console.Out.Flush();
                last = now;
            }
        }
    }
}
