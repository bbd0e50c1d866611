// Stand-in for seedifs, the filesystem driver that mounts the disc in the optical drive as a
// virtual drive. Here the disc is a folder in the working folder named like the drive (D:).
// "-d "D:" "Z:"" shows its files under the mount: each is copied to the mount letter + "\" + its
// name, which under Mono is one file name in the working folder. It then stays running while
// mounted, as the driver does, and ends by itself once the program that started it has ended.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

class Seedifs
{
    static int Main(string[] args)
    {
        if (args.Length != 3 || args[0] != "-d")
        {
            Console.Error.WriteLine("usage: seedifs -d PHYSICALDRIVE MOUNTDRIVE");
            return 1;
        }
        string parent = ParentPid();
        // A new mount shows only this disc's files.
        foreach (string old in Directory.GetFiles(".").Where(f => Path.GetFileName(f).StartsWith(args[2] + "\\")))
            File.Delete(old);
        string[] disc = Directory.Exists(args[1]) ? Directory.GetFiles(args[1]) : new string[0];
        string[] mounted = disc.Select(f => args[2] + "\\" + Path.GetFileName(f)).ToArray();
        for (int i = 0; i < disc.Length; i++)
            File.Copy(disc[i], mounted[i], true);
        // The driver's mount vanishes with its process, also when that is killed: a shell that
        // outlives this process removes the files then.
        Process.Start(new ProcessStartInfo("sh", "-c \"(while kill -0 $0; do sleep 0.2; done; rm -f -- $@) 2>/dev/null &\" "
            + Process.GetCurrentProcess().Id + " " + string.Join(" ", mounted.Select(m => "\"" + m + "\""))) { UseShellExecute = false });
        while (ParentPid() == parent)
            Thread.Sleep(500);
        return 0;
    }

    // The field after the state in /proc/self/stat; it changes when the parent ends.
    static string ParentPid()
    {
        string stat = File.ReadAllText("/proc/self/stat");
        return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1];
    }
}
