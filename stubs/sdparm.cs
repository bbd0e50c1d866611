// Stand-in for sdparm, the drive tool, and for the optical drive it talks to (a device).
// Takes the forms the program sends: "D: -a -l", "D: -s ICT=6000", "D: --page=po --defaults",
// "D: --page=rw --defaults", "D: --command=speed=N", "D: --command=eject". Each drive's values
// are kept in sdparm.state beside this file, so that -a -l prints them as last set, and each
// call is written as a line to sdparm.log beside this file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

class Sdparm
{
    // The fields each mode page holds, with their defaults.
    static readonly Dictionary<string, string[]> Pages = new Dictionary<string, string[]> {
        { "po", new[] { "ICT=0", "SCT=0" } },
        { "rw", new[] { "RRC=1" } },
    };

    static int Main(string[] args)
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string statePath = Path.Combine(dir, "sdparm.state");
        File.AppendAllText(Path.Combine(dir, "sdparm.log"), string.Join(" ", args) + Environment.NewLine);
        if (args.Length < 2)
        {
            Console.Error.WriteLine("usage: sdparm DEVICE OPTIONS");
            return 1;
        }

        string drive = args[0];
        // One line per drive and field: "D: ICT=6000".
        var state = new Dictionary<string, string>();
        foreach (string field in Pages.Values.SelectMany(f => f).Concat(new[] { "speed=0" }))
            state[field.Split('=')[0]] = field.Split('=')[1];
        if (File.Exists(statePath))
            foreach (string line in File.ReadAllLines(statePath).Where(l => l.StartsWith(drive + " ")))
                state[line.Substring(drive.Length + 1).Split('=')[0]] = line.Split('=')[1];

        string option = string.Join(" ", args.Skip(1));
        if (option == "-a -l")
        {
            Console.WriteLine("    " + drive + " optical drive (sdparm stand-in)");
            Console.WriteLine("Power condition [po] mode page:");
            Console.WriteLine("  ICT   " + state["ICT"] + "  Idle condition timer (100 ms)");
            Console.WriteLine("  SCT   " + state["SCT"] + "  Standby condition timer (100 ms)");
            Console.WriteLine("Read write error recovery [rw] mode page:");
            Console.WriteLine("  RRC   " + state["RRC"] + "  Read retry count");
            Console.WriteLine("Read speed: " + state["speed"] + " kB/s");
            return 0;
        }
        if (args[1] == "-s" && args.Length == 3 && state.ContainsKey(args[2].Split('=')[0]) && args[2].Contains("="))
            state[args[2].Split('=')[0]] = args[2].Split('=')[1];
        else if (args.Length == 3 && args[2] == "--defaults" && args[1].StartsWith("--page=") && Pages.ContainsKey(args[1].Substring(7)))
            foreach (string field in Pages[args[1].Substring(7)])
                state[field.Split('=')[0]] = field.Split('=')[1];
        else if (args[1].StartsWith("--command=speed="))
            state["speed"] = args[1].Split('=')[2];
        else if (args[1] == "--command=eject")
            Console.WriteLine("    " + drive + " ejected");
        else
        {
            Console.Error.WriteLine("sdparm: unknown option: " + option);
            return 1;
        }

        var lines = File.Exists(statePath) ? File.ReadAllLines(statePath).Where(l => !l.StartsWith(drive + " ")).ToList() : new List<string>();
        lines.AddRange(state.Select(f => drive + " " + f.Key + "=" + f.Value));
        File.WriteAllLines(statePath, lines);
        return 0;
    }
}
