using System;

namespace WinSeediForms
{
    /// <summary>
    /// The program's one log: d() for debug lines, i() for info lines. Each line goes to the
    /// console and to the listener that the main window sets.
    /// </summary>
    public class SeediLog
    {
        public static readonly SeediLog Instance = new SeediLog();

        private SeediPrettyUiLogListener listener;

        public void SetListener(SeediPrettyUiLogListener listener)
        {
            this.listener = listener;
        }

        public static void d(string message)
        {
            Instance.Write("D", message);
        }

        public static void i(string message)
        {
            Instance.Write("I", message);
        }

        private void Write(string level, string message)
        {
            Console.WriteLine(level + "/Seedi: " + message);
            if (listener != null)
            {
                listener.Log(level, message);
            }
        }
    }
}
