using System;
using System.Threading;
using System.Windows.Forms;

namespace WinSeediForms
{
    /// <summary>
    /// Appends each log line, marked with its level, to the main window's log box. Lines from
    /// the background tasks are posted to the UI thread, also before the box has its handle.
    /// </summary>
    public class SeediPrettyUiLogListener
    {
        private TextBox textBox;
        private Thread uiThread = Thread.CurrentThread;
        private SynchronizationContext uiContext = SynchronizationContext.Current;

        public SeediPrettyUiLogListener(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public void Log(string level, string message)
        {
            string line = "[" + level + "] " + message + Environment.NewLine;
            if (Thread.CurrentThread == uiThread)
            {
                textBox.AppendText(line);
            }
            else
            {
                uiContext.Post(delegate { textBox.AppendText(line); }, null);
            }
        }
    }
}
