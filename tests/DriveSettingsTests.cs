using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using WinSeediForms.Properties;

namespace WinSeediForms.Tests
{
    [TestFixture]
    public class DriveSettingsTests
    {
        [Test]
        public void DriveSettingsSavesAndSendsEachChoiceAndShowsTheDriveInfo()
        {
            Ui.Disc("PlayStation");
            var form = new DriveSettingsForm();
            form.Show();
            TextBox info = Ui.Find<TextBox>(form, "DriveInfoTextBox");
            StringAssert.Contains("ICT   0", info.Text);

            Ui.Find<CheckBox>(form, "OptimizeTimeoutsCheckBox").Checked = true;
            Assert.IsTrue(Settings.Default.OptimizeTimeouts);
            // Checking the box sends 6000 for ICT and 6100 for SCT, and the info box then shows
            // both.
            StringAssert.Contains("ICT   6000", info.Text);
            StringAssert.Contains("SCT   6100", info.Text);
            Ui.Find<CheckBox>(form, "TurnOffReadRetriesCheckbox").Checked = true;
            StringAssert.Contains("RRC   0", info.Text);
            Ui.Find<CheckBox>(form, "OptimizeTimeoutsCheckBox").Checked = false;
            StringAssert.Contains("ICT   0", info.Text);

            // Slider position 3 stands for speed 8, which reaches the drive as speed=1416.
            Ui.Find<TrackBar>(form, "ReadSpeedTrackBar").Value = 3;
            Ui.Call(form, "ReadSpeedTrackBar_MouseUp", null, null);
            Assert.AreEqual(8, Settings.Default.PreferredReadSpeed);
            StringAssert.EndsWith("D: --command=speed=1416", File.ReadAllLines("sdparm.log").Last());

            ComboBox mount = Ui.Find<ComboBox>(form, "VirtualMountDriveComboBox");
            mount.SelectedItem = "Y:";
            // As the next start reads them: the choice, and the drive left at its default.
            Settings.Default.Reload();
            Assert.AreEqual("Y:", Settings.Default.MountingDriveLetter);
            Assert.AreEqual("D:", Settings.Default.PhysicalDriveLetter);
            form.Dispose();
        }

        [Test]
        public void SpeedMapsToTheSliderBothWays()
        {
            Ui.Disc("PlayStation");
            var form = new DriveSettingsForm();
            TrackBar slider = Ui.Find<TrackBar>(form, "ReadSpeedTrackBar");
            Assert.AreEqual(8, Ui.Call(form, "GetSpeedFromTrackBarPosition", 3));
            // Position 6 maps to 0. Going the other way, a saved 16 puts the slider at 4 and a
            // saved 12 at 6.
            Assert.AreEqual(0, Ui.Call(form, "GetSpeedFromTrackBarPosition", 6));

            Settings.Default.PreferredReadSpeed = 16;
            Ui.Call(form, "UpdateReadSpeedTrackBar");
            Assert.AreEqual(4, slider.Value);
            Settings.Default.PreferredReadSpeed = 12;
            Ui.Call(form, "UpdateReadSpeedTrackBar");
            Assert.AreEqual(6, slider.Value);
            form.Dispose();
        }

        [Test]
        public void EjectSendsTheEjectToThePhysicalDrive()
        {
            Ui.Disc("PlayStation");
            var main = Ui.MainWindow();
            Ui.Find<Button>(main, "EjectButton").PerformClick();
            // Polled with Ui.Pump, so the eject may reach sdparm after the click has returned.
            Assert.IsTrue(Ui.Pump(() => File.ReadAllLines("sdparm.log").Last() == "D: --command=eject"));
            Ui.Exit(main);
        }
    }
}
