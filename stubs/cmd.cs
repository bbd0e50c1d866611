// Stand-in for cmd.exe, the Windows shell that starts emulators and the MAME self-extractor.
// Given "/S /C "<command>"", it runs the command's first word as the program with the rest as
// its arguments, waits for it and exits with its exit code (9009 when there is no such program).
// Mono drops a backslash outside double quotes, so each argument is handed on quoted. Each
// command is written as a line to cmd.log beside this file.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

class Cmd
{
    static int Main(string[] args)
    {
        int c = Array.FindIndex(args, a => a.Equals("/C", StringComparison.OrdinalIgnoreCase));
        string[] words = string.Join(" ", args.Skip(c + 1)).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (c < 0 || words.Length == 0)
        {
            Console.Error.WriteLine("usage: cmd.exe /S /C \"command\"");
            return 1;
        }
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cmd.log"), string.Join(" ", words) + Environment.NewLine);
        var info = new ProcessStartInfo(words[0], string.Join(" ", words.Skip(1).Select(w => "\"" + w + "\"")));
        info.UseShellExecute = false;
        try
        {
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }
        catch (Win32Exception)
        {
            Console.Error.WriteLine("'" + words[0] + "' is not recognized as an internal or external command.");
            return 9009;
        }
    }
}
