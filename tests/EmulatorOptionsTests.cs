using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using NUnit.Framework;
using WinSeediForms.Properties;

namespace WinSeediForms.Tests
{
    [TestFixture]
    public class EmulatorOptionsTests
    {
        [Test]
        public void AutoSetupDownloadsExtractsAndSetsTheCommands()
        {
            Ui.Disc("PlayStation");
            string served = Path.Combine(Path.GetTempPath(), "seedi-served");
            if (Directory.Exists(served)) Directory.Delete(served, true);
            Directory.CreateDirectory(served);
            // The zip holds one mednafen.exe entry with the text "mednafen"; that text is read
            // back from the extracted file at the end.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(served, "mednafen-1.21.3-win64.zip"), ZipArchiveMode.Create))
            using (StreamWriter entry = new StreamWriter(zip.CreateEntry("mednafen.exe").Open()))
                entry.Write("mednafen");
            File.WriteAllText(Path.Combine(served, "mame0201b_64bit.exe"), "mame");
            // Port 0 lets the system pick a free port. The listener is stopped at once, so the
            // port is free but nothing answers on it for the first run.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Both URLs point at the one server, since both files are served from the same folder.
            Settings.Default["MednafenURL"] = Settings.Default["MameURL"] = "http://127.0.0.1:" + port + "/";
            Action<Form> ok = f => f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            Func<bool> waiting = () => Application.OpenForms.OfType<WaitForm>().Any();
            using (var form = new AutoLaunchOptionsForm())
            {
                form.Show();
                Button autoSetup = Ui.Find<Button>(form, "EmulatorOptionsAutoSetupButton");

                // Nothing serves the port yet: the failure is told and the wait window closes.
                bool told = false;
                // Any message box is answered with OK. The "Auto-Setup failed" window also records
                // that the failure was shown.
                Ui.WhenOpen(f => f.GetType().Name == "MessageBoxForm", ok);
                Ui.WhenOpen(f => f.Text == "Auto-Setup failed", f => { told = true; ok(f); });
                autoSetup.PerformClick();
                Assert.IsTrue(Ui.Pump(() => told && !waiting()));

                Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 --directory " + served + " " + port) { UseShellExecute = false, RedirectStandardError = true });
                try
                {
                    // Waits until the server accepts a connection, since python3 is started
                    // without waiting for it to listen.
                    Assert.IsTrue(Ui.Pump(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }));
                    Ui.WhenOpen(f => f.GetType().Name == "MessageBoxForm", ok);

                    autoSetup.PerformClick();
                    // The set-up runs off the UI thread, under the wait window.
                    Assert.IsTrue(waiting());
                    Assert.IsTrue(Ui.Pump(() => !waiting()));
                }
                finally
                {
                    // Killed in finally, so that a failed assertion does not leave the server
                    // running on the port.
                    server.Kill();
                    server.WaitForExit();
                }
            }

            Assert.AreEqual("mame", File.ReadAllText(@"emulators\mame0201b_64bit.exe"));
            Assert.AreEqual("mednafen", File.ReadAllText(Path.Combine(@"emulators\mednafen-1.21.3-win64", "mednafen.exe")));
            // cmd.log must hold just this one line, so cmd.exe ran once, for the MAME executable.
            // Its -o argument arrives without backslashes, as it reaches cmd.exe under Mono.
            Assert.AreEqual(@"emulators\mame0201b_64bit.exe -o.emulatorsmame0201b_64bit -y", File.ReadAllText("cmd.log").Trim());
            // Reload reads the saved file, so the asserts below see what Auto-Setup saved and not
            // values still in memory.
            AutoLaunchSettings.Default.Reload();
            Assert.AreEqual(@"emulators\mednafen-1.21.3-win64\mednafen.exe", AutoLaunchSettings.Default.PlayStationCommand);
            Assert.AreEqual(@"emulators\mame0201b_64bit\mame64.exe megacdj -rompath emulators\mame0201b_64bit\roms -cdrm", AutoLaunchSettings.Default.MegaCD_J_RegionOverrideCommand);
        }

        [Test]
        public void ACommandSavedInEmulatorOptionsIsTheOneLaunchEmulatorUses()
        {
            Ui.Disc("PlayStation");
            var main = Ui.MainWindow();
            Ui.WhenOpen(f => f is AutoLaunchOptionsForm, f => {
                var grid = Ui.Find<PropertyGrid>(f, "propertyGrid1");
                // The value is set through the grid's property descriptor, as an edit in the grid
                // would set it, and is then saved with the form's Save button.
                TypeDescriptor.GetProperties(grid.SelectedObject)["PlayStationCommand"].SetValue(grid.SelectedObject, "cp SEEDICUE options.out");
                Ui.Find<Button>(f, "AutoLaunchOptionsSaveButton").PerformClick();
                f.Close();
            });
            Ui.Find<Button>(main, "AutoLaunchOptionsButton").PerformClick();
            // The handler has saved the command by the time Launch Emulator is clicked. cp puts
            // the image in place of SEEDICUE, so options.out appearing shows that the saved
            // command ran.
            Ui.Find<Button>(main, "LaunchEmulatorButton").PerformClick();

            Assert.IsTrue(Ui.Pump(() => File.Exists("options.out")));
            Ui.Exit(main);
            AutoLaunchSettings.Default.Reload();
            // After exit the reloaded setting still holds the command, so Save wrote it to the
            // settings file.
            Assert.AreEqual("cp SEEDICUE options.out", AutoLaunchSettings.Default.PlayStationCommand);
        }

        [Test]
        public void BiosCheckShowsWhichFilesArePresent()
        {
            Ui.Disc("PlayStation");
            // Only scph5501.bin is written, so its row is OK and the other rows are MISSING.
            File.WriteAllText(@"emulators\mednafen-1.21.3-win64\firmware\scph5501.bin", "bios");
            var form = new AutoLaunchOptionsForm();
            form.Show();
            Ui.Find<Button>(form, "BiosCheckButton").PerformClick();
            Form bios = Application.OpenForms.OfType<BiosCheckForm>().Single();
            // Rows are keyed by the File column's path and map to the Status column.
            var rows = Ui.Find<ListView>(bios, "biosListView").Items.Cast<ListViewItem>().ToDictionary(i => i.SubItems[1].Text, i => i.SubItems[2].Text);

            Assert.AreEqual("OK", rows[@"emulators\mednafen-1.21.3-win64\firmware\scph5501.bin"]);
            Assert.AreEqual("MISSING", rows[@"emulators\mednafen-1.21.3-win64\firmware\scph5500.bin"]);
            Assert.AreEqual("MISSING", rows[@"emulators\mame0201b_64bit\roms\segacd.zip"]);
            bios.Dispose();
            form.Dispose();
        }
    }
}
