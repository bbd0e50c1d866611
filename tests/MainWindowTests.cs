/*
 * NUnit tests of the main window, SeediConfigForm, driven through its controls and through the Ui
 * helpers that reach its non-public fields and methods. Each test sets up a disc and the
 * auto-launch commands, then opens the window. It then checks the status label, the log box, the
 * mount and emulator processes, and the files that commands such as cp write once the image path
 * is put in for SEEDICUE. Drive arrival and removal are imitated by calling WndProc with a
 * WM_DEVICECHANGE message that carries a volume structure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;
using WinSeediForms.Properties;

namespace WinSeediForms.Tests
{
    [TestFixture]
    public class MainWindowTests
    {
        private SeediConfigForm form;

        [TearDown]
        public void CloseMainWindow()
        {
            // Runs after every test, also a failing one, so that no window, mount or emulator
            // carries over into the next test. Tests that exit the window themselves set form to
            // null.
            if (form != null) Ui.Exit(form);
            form = null;
        }

        private string Status { get { return Ui.Find<Label>(form, "CurrentStatusValue").Text; } }

        private Process Emulator { get { return Ui.Field<Process>(form, "EmulatorProcess"); } }

        private Process Mount { get { return Ui.Field<Process>(form, "SeedifsProcess"); } }

        private void Click(string button)
        {
            Ui.Find<Button>(form, button).PerformClick();
        }

        [Test]
        public void StartMountsAndAnalysesTheDiscAndAppliesTheDriveSettings()
        {
            Ui.Disc("PlayStation");
            Settings.Default.PreferredReadSpeed = 8;
            form = Ui.MainWindow();

            Assert.AreEqual("PlayStation", Status);
            Assert.AreEqual("D:", Ui.Find<Label>(form, "CurrentDriveLetterValue").Text);
            Assert.IsFalse(Mount.HasExited);
            // The PreferredReadSpeed of 8, set before the window opens, reaches the drive as
            // speed=1416 at start.
            Assert.That(File.ReadAllText("sdparm.log"), Is.StringContaining("D: --command=speed=1416"));
            TextBox log = Ui.Find<TextBox>(form, "LogTextBox");
            // The log box is polled, since lines can reach it after the window has opened; the log
            // text serves as the failure message.
            Assert.IsTrue(Ui.Pump(() => log.Text.Contains("FsDriver ct: 0")), log.Text);
            StringAssert.Contains("Seedi starting up", log.Text);
            StringAssert.Contains("Region is RU", log.Text);
        }

        [Test]
        public void LaunchEmulatorRunsTheSystemsCommandWithTheImagePath()
        {
            Ui.Disc("PlayStation");
            AutoLaunchSettings.Default.PlayStationCommand = "cp SEEDICUE launched.out";
            form = Ui.MainWindow();

            Click("LaunchEmulatorButton");

            Assert.IsTrue(Ui.Pump(() => File.Exists("launched.out")));
            // cp received the image path in place of SEEDICUE, so launched.out is a copy of the
            // mounted Game.cue.
            Assert.AreEqual("Game.cue", File.ReadAllText("launched.out"));
        }

        private void DeviceChange(int arrivalOrRemoval, char drive)
        {
            var volume = new UsbDriveDetector.DevBroadcastVolume();
            // Size holds the structure's marshalled size, as the DEV_BROADCAST_VOLUME header
            // requires.
            volume.Size = Marshal.SizeOf(volume);
            // 2 is the volume device type (DBT_DEVTYP_VOLUME).
            volume.DeviceType = 2;
            // Mask has one bit per drive letter, bit 0 for A:. For D, 'D' - 'A' = 3, which gives
            // 8.
            volume.Mask = 1 << (drive - 'A');
            // The structure is copied to unmanaged memory as lParam, as Windows hands it over, and
            // freed in finally once WndProc returns.
            IntPtr lParam = Marshal.AllocHGlobal(volume.Size);
            try
            {
                Marshal.StructureToPtr(volume, lParam, false);
                // 0x0219 is WM_DEVICECHANGE. The wParam gives the event: 0x8000 for arrival and
                // 0x8004 for removal complete.
                Message m = Message.Create(form.Handle, 0x0219, (IntPtr)arrivalOrRemoval, lParam);
                Ui.Call(form, "WndProc", m);
            }
            finally
            {
                Marshal.FreeHGlobal(lParam);
            }
        }

        [Test]
        public void RemovalEndsMountAndEmulatorAndArrivalMountsAnalysesAndLaunches()
        {
            Ui.Disc("PlayStation");
            AutoLaunchSettings.Default.PlayStationCommand = "sleep 30";
            AutoLaunchSettings.Default.SaturnCommand = "cp SEEDICUE arrived.out";
            form = Ui.MainWindow();
            Click("LaunchEmulatorButton");
            // Both processes are kept here because the form drops its references to them on
            // removal.
            Process mount = Mount, emulator = Emulator;

            DeviceChange(0x8004, 'D');

            Assert.IsTrue(Ui.Pump(() => mount.HasExited && emulator.HasExited && !File.Exists(@"Z:\Game.bin")));
            Assert.AreEqual("Unknown", Status);
            // Forgotten, so that the exit's teardown cannot reach their pids once reused.
            Assert.IsTrue(Mount == null && Emulator == null);

            // Renaming D:/PlayStation to D:/SegaSaturn makes the arrival below analyse the disc as
            // SegaSaturn, so SaturnCommand runs.
            File.Move(Path.Combine("D:", "PlayStation"), Path.Combine("D:", "SegaSaturn"));
            DeviceChange(0x8000, 'D');

            // The status is checked without polling, so it is set by the time WndProc returns;
            // only the launch is waited for.
            Assert.AreEqual("SegaSaturn", Status);
            Assert.IsTrue(Ui.Pump(() => File.Exists("arrived.out")));
            Assert.AreEqual("Game.cue", File.ReadAllText("arrived.out"));
        }

        [Test]
        public void RetrodeLaunchRunsTheSnesCommandWithTheCartridgeFile()
        {
            Ui.Disc("PlayStation");
            Directory.CreateDirectory("D:/retrode");
            File.WriteAllText("D:/retrode/Tom&Jerry.sfc", "cartridge");
            AutoLaunchSettings.Default.SNESCommand = "cp SEEDICUE retrode.out";
            form = Ui.MainWindow();

            // Only the cartridge folder is passed, and SNESCommand runs with the .sfc file found
            // there.
            Ui.Call(form, "RetrodeLaunch", "D:/retrode");

            // Quoted, so that cmd.exe takes the & as part of the name.
            StringAssert.Contains("\"D:/retrode/Tom&Jerry.sfc\"", Emulator.StartInfo.Arguments);
            Assert.IsTrue(Ui.Pump(() => File.Exists("retrode.out")));
            Assert.AreEqual("cartridge", File.ReadAllText("retrode.out"));
        }

        [Test]
        public void MinimisingHidesTheWindowAndTheTraysConfigureBringsItBack()
        {
            Ui.Disc("PlayStation");
            form = Ui.MainWindow();

            form.WindowState = FormWindowState.Minimized;
            // The window hides some time after the minimise, so this is polled.
            Assert.IsTrue(Ui.Pump(() => !form.Visible));

            // The tray menu item is read as a field rather than found among the form's controls.
            Ui.Field<ToolStripMenuItem>(form, "ConfigureSeediToolStripMenuItem").PerformClick();
            Assert.IsTrue(Ui.Pump(() => form.Visible && form.WindowState == FormWindowState.Normal));
        }

        [Test]
        public void ExitEndsTheMountAndTheEmulatorWithItsChildren()
        {
            Ui.Disc("PlayStation");
            // The script starts a child sleep, writes its pid followed by a newline, and waits, so
            // the emulator process has a child of its own.
            File.WriteAllText("emulator.out", "sleep 30 & echo $! > child.out; wait");
            AutoLaunchSettings.Default.PlayStationCommand = "sh emulator.out";
            form = Ui.MainWindow();
            Click("LaunchEmulatorButton");
            // Waiting for the newline makes sure the pid is fully written before it is parsed.
            Assert.IsTrue(Ui.Pump(() => File.Exists("child.out") && File.ReadAllText("child.out").EndsWith("\n")));
            int child = int.Parse(File.ReadAllText("child.out"));
            Process mount = Mount, emulator = Emulator;

            Ui.Exit(form);
            form = null;

            // The child is checked by its pid, so exit has to end the emulator's whole process
            // tree, not just the emulator.
            Assert.IsTrue(Ui.Pump(() => mount.HasExited && emulator.HasExited && !Ui.IsRunning(child)));
        }

        [Test]
        public void LaunchRules()
        {
            Ui.Disc("PlayStation");
            // The sleep keeps the emulator running for the checks that follow.
            AutoLaunchSettings.Default.PlayStationCommand = "sleep NOSEEDICUE 30";
            AutoLaunchSettings.Default.SegaCDCommand = "segacd";
            AutoLaunchSettings.Default.MegaCD_E_RegionOverrideCommand = "megacd";
            form = Ui.MainWindow();

            // Only SegaCD has region overrides, and only where one is set.
            Assert.AreEqual("megacd", Ui.Call(form, "LookupEmulator", SeediConfigForm.GameTypes.SegaCD, SeediConfigForm.GameRegions.RE));
            Assert.AreEqual("segacd", Ui.Call(form, "LookupEmulator", SeediConfigForm.GameTypes.SegaCD, SeediConfigForm.GameRegions.RJ));
            // P3DO has no command set here and gives an empty string.
            Assert.AreEqual("", Ui.Call(form, "LookupEmulator", SeediConfigForm.GameTypes.P3DO, SeediConfigForm.GameRegions.RE));

            // Dreamcast and JaguarCD use the .cdi image and SegaCD the .cue one; each name starts
            // with a backslash.
            Assert.AreEqual(@"\Game.cdi", Ui.Call(form, "GetImageNameForSystem", SeediConfigForm.GameTypes.Dreamcast));
            Assert.AreEqual(@"\Game.cdi", Ui.Call(form, "GetImageNameForSystem", SeediConfigForm.GameTypes.JaguarCD));
            Assert.AreEqual(@"\Game.cue", Ui.Call(form, "GetImageNameForSystem", SeediConfigForm.GameTypes.SegaCD));

            // NOSEEDICUE gives the emulator no image (sleep would fail on one) and ends the mount.
            Process mount = Mount;
            Click("LaunchEmulatorButton");
            Process emulator = Emulator;
            Assert.IsTrue(Ui.Pump(() => mount.HasExited));
            // False means the emulator was still running when this shorter poll ended.
            Assert.IsFalse(Ui.Pump(() => emulator.HasExited, 2));

            // No second launch while the emulator runs.
            Click("LaunchEmulatorButton");
            Assert.AreSame(emulator, Emulator);

            // No launch without a command.
            form.KillProcessAndChildren(emulator.Id);
            emulator.WaitForExit();
            AutoLaunchSettings.Default.PlayStationCommand = "";
            Ui.WhenOpen(f => f is AutoLaunchOptionsForm, f => f.Close());
            Click("AutoLaunchOptionsButton");
            Click("LaunchEmulatorButton");
            // With an empty command no new process starts, so Emulator still refers to the ended
            // one.
            Assert.AreSame(emulator, Emulator);
        }
    }
}
