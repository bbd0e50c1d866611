using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using WinSeediForms.Properties;

namespace WinSeediForms.Tests
{
    /// <summary>
    /// Runs the tests from bin/, the program's folder, with settings in a folder of their own,
    /// and gives them the window helpers they share.
    /// </summary>
    [SetUpFixture]
    public class Ui
    {
        private static string settingsDir;

        [SetUp]
        public void RunFromProgramFolder()
        {
            settingsDir = Path.Combine(Path.GetTempPath(), "seedi-tests-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", settingsDir);
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        [TearDown]
        public void RemoveSettings()
        {
            Clean();
            if (Directory.Exists(settingsDir)) Directory.Delete(settingsDir, true);
        }

        /// <summary>Default settings, and a disc of this system (region RU) in D:.</summary>
        public static void Disc(string system)
        {
            Clean();
            Settings.Default.Reset();
            AutoLaunchSettings.Default.Reset();
            Directory.CreateDirectory("D:");
            foreach (string name in new[] { "Game.bin", "Game.cue", system, "RU" })
                File.WriteAllText(Path.Combine("D:", name), name);
        }

        private static void Clean()
        {
            foreach (string dir in Directory.GetDirectories(".").Where(d => Path.GetFileName(d) == "D:" || Path.GetFileName(d).StartsWith("emulators")))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(".").Where(f => Path.GetFileName(f).StartsWith("Z:\\") || Path.GetFileName(f).StartsWith("emulators")
                || f.EndsWith(".out") || f.EndsWith(".log") || f.EndsWith(".state")))
                File.Delete(file);
        }

        /// <summary>The main window as Program opens it, once it has analysed the disc.</summary>
        public static SeediConfigForm MainWindow()
        {
            var form = new SeediConfigForm();
            form.Show();
            Pump(() => Find<Label>(form, "CurrentStatusValue").Text != "Unknown");
            return form;
        }

        /// <summary>Ends the mount and the emulator as the program's exit does.</summary>
        public static void Exit(SeediConfigForm form)
        {
            Call(form, "OnApplicationExit", null, EventArgs.Empty);
            form.Dispose();
        }

        /// <summary>Runs the window's messages until done() holds or the seconds are up.</summary>
        public static bool Pump(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Runs act on the first open window that fits, once it is open (a modal one too).</summary>
        public static void WhenOpen(Func<Form, bool> fits, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && fits(f));
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static bool IsRunning(int pid)
        {
            string stat = "/proc/" + pid + "/stat";
            try
            {
                return File.ReadAllText(stat).Split(')')[1].Trim()[0] != 'Z';
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
