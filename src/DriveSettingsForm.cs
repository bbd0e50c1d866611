/*
 * Shows and edits the optical drive settings, storing each choice in Settings.Default and applying
 * it to the drive by running the external sdparm program at SeediConfigForm.SdparmPath. The
 * constructor fills the info box from one sdparm run, then sets each control from the saved
 * settings. While a control is set this way its change handler is detached, so loading never saves
 * settings or sends a drive command. After loading, user changes flow from the handlers into
 * Settings.Default, are saved, and then reach the drive through the static helpers. Those helpers
 * read PhysicalDriveLetter from settings, so the drive letter must be saved before they run.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using WinSeediForms.Properties;

namespace WinSeediForms
{
    public partial class DriveSettingsForm : Form
    {
        public DriveSettingsForm()
        {
            InitializeComponent();

            // GetDriveInfo runs sdparm synchronously, so the form does not finish building until
            // that process exits.
            GetDriveInfo();
            UpdateReadSpeedTrackBar();
            UpdateOptimizeTimeoutsCheckBox();
            UpdateReadRetriesCheckBox();
            PopulateOpticalDriveComboBox();
            PopulateVirtualDriveComboBox();
        }

        /// <summary>
        /// Lists the saved mount letter first, followed by every letter from A to Z that no current
        /// drive uses.
        /// </summary>
        private void PopulateVirtualDriveComboBox()
        {
            VirtualMountDriveComboBox.SelectedIndexChanged -= VirtualMountDriveComboBox_SelectedIndexChanged;

            // figure out what drives aren't available
            var unusedLetters = new bool[26];
            // An entry set to true marks a letter held by an existing drive. For example, "D:\"
            // gives index 3.
            foreach (var drive in DriveInfo.GetDrives())
            {
                // strip off ':' & '\' from name
                var index = drive.Name[0] - 'A';
                // A mount point such as "/" names no drive letter.
                if (index < 0 || index >= unusedLetters.Length) continue;
                unusedLetters[index] = true;
            }

            // The saved letter is added without checking, so it stays selectable even when a drive
            // now uses it.
            VirtualMountDriveComboBox.Items.Add(Settings.Default.MountingDriveLetter);
            for (var i = 0; i < unusedLetters.Length; ++i)
            {
                if (!unusedLetters[i])
                {
                    // Index 5 becomes "F:", which matches the two-character form the settings
                    // store.
                    VirtualMountDriveComboBox.Items.Add((char)(i + 'A') + ":");
                }
            }

            // Setting Text while the handler is detached shows the saved value without saving it
            // again.
            VirtualMountDriveComboBox.Text = Settings.Default.MountingDriveLetter;
            VirtualMountDriveComboBox.SelectedIndexChanged += VirtualMountDriveComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Lists drives that Windows reports as CD-ROM type, in the same letter-and-colon form as
        /// the saved setting.
        /// </summary>
        private void PopulateOpticalDriveComboBox()
        {
            OpticalDriveComboBox.SelectedIndexChanged -= OpticalDriveComboBox_SelectedIndexChanged;

            // add cdroms identified by windows
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == System.IO.DriveType.CDRom) {
                    // Turns "E:\" into "E:".
                    OpticalDriveComboBox.Items.Add(drive.Name.Substring(0,2));
                }
            }

            // The saved letter is shown even when no drive with that letter appears in the list.
            OpticalDriveComboBox.Text = Settings.Default.PhysicalDriveLetter;
            
            OpticalDriveComboBox.SelectedIndexChanged += OpticalDriveComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Detaching the handler keeps the load from saving the setting and sending RRC or page
        /// defaults to the drive.
        /// </summary>
        private void UpdateReadRetriesCheckBox()
        {
            TurnOffReadRetriesCheckbox.CheckedChanged -= TurnOffReadRetriesCheckbox_CheckedChanged;
            TurnOffReadRetriesCheckbox.Checked = Settings.Default.TurnOffReadRetries;
            TurnOffReadRetriesCheckbox.CheckedChanged += TurnOffReadRetriesCheckbox_CheckedChanged;
        }

        private void UpdateOptimizeTimeoutsCheckBox()
        {
            OptimizeTimeoutsCheckBox.CheckedChanged -= OptimizeTimeoutsCheckBox_CheckedChanged;
            OptimizeTimeoutsCheckBox.Checked = Settings.Default.OptimizeTimeouts;
            OptimizeTimeoutsCheckBox.CheckedChanged += OptimizeTimeoutsCheckBox_CheckedChanged;
        }

        /// <summary>
        /// Shows sdparm's listing for the saved drive letter in the read-only box. The constructor
        /// and both checkbox handlers call it.
        /// </summary>
        private void GetDriveInfo()
        {
            var p = new System.Diagnostics.Process();
            var info = new System.Diagnostics.ProcessStartInfo();
            info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            info.FileName = SeediConfigForm.SdparmPath;
            info.Arguments = string.Format("{0} -a -l",
                Settings.Default.PhysicalDriveLetter);

            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            p.StartInfo = info;
            p.Start();
            // Reading all output before WaitForExit prevents a hang if the child fills the
            // redirected pipe and blocks.
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            DriveInfoTextBox.Text = output;
        }

        /// <summary>
        /// Runs on release rather than on every value change, so dragging sends one command. KeyUp
        /// does the same for keyboard moves.
        /// </summary>
        private void ReadSpeedTrackBar_MouseUp(object sender, MouseEventArgs e)
        {
            var speed = GetSpeedFromTrackBarPosition(ReadSpeedTrackBar.Value);
            Settings.Default.PreferredReadSpeed = speed;
            Settings.Default.Save();

            SetDriveReadSpeed(speed);
        }

        private void ReadSpeedTrackBar_KeyUp(object sender, KeyEventArgs e)
        {
            var speed = GetSpeedFromTrackBarPosition(ReadSpeedTrackBar.Value);
            Settings.Default.PreferredReadSpeed = speed;
            Settings.Default.Save();

            SetDriveReadSpeed(speed);
        }

        /// <summary>
        /// Positions 0 to 5 give 1, 2, 4, 8, 16 and 32, doubling at each step. Position 6 and any
        /// other value give 0. For example, position 3 returns 8.
        /// </summary>
        private int GetSpeedFromTrackBarPosition(int position)
        {
            switch (position)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                case 2:
                    return 4;
                case 3:
                    return 8;
                case 4:
                    return 16;
                case 5:
                    return 32;
                case 6:
                    return 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The inverse of GetSpeedFromTrackBarPosition. A saved speed outside the table, such as
        /// 12, falls back to Maximum (6), the same as 0.
        /// </summary>
        private void UpdateReadSpeedTrackBar()
        {
            var speed = Settings.Default.PreferredReadSpeed;

            var position = ReadSpeedTrackBar.Maximum;
            switch (speed)
            {
                case 0: position = 6; break;
                case 1: position = 0; break;
                case 2: position = 1; break;
                case 4: position = 2; break;
                case 8: position = 3; break;
                case 16: position = 4; break;
                case 32: position = 5; break;
            }
            ReadSpeedTrackBar.Value = position;
        }

        /// <summary>
        /// Static, so it can be called without this form. It uses the saved PhysicalDriveLetter,
        /// not the combo box.
        /// </summary>
        public static void SetDriveReadSpeed(int speed)
        {
            // The speed is scaled by 177 before being sent. For example, 8 becomes 1416 and 0
            // stays 0.
            var drivespeed = speed * 177;
            SeediLog.i("setting drive speed to " + drivespeed);

            var p = new System.Diagnostics.Process();
            var info = new System.Diagnostics.ProcessStartInfo();

            info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            info.FileName = SeediConfigForm.SdparmPath;
            info.Arguments = string.Format("{0} --command=speed={1}",
                Settings.Default.PhysicalDriveLetter, drivespeed);
            p.StartInfo = info;
            p.Start();
            // The exit code is only logged, and the method returns normally whatever sdparm
            // reports.
            p.WaitForExit();

            SeediLog.i("setting drive speed ExitCode: " + p.ExitCode);
        }

        /// <param name="sender">OptimizeTimeoutsCheckBox</param>
        /// <param name="e">checkbox event</param>
        private void OptimizeTimeoutsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Saves before OptimizeTimeouts runs, then calls GetDriveInfo so the info box shows
            // the drive state after the change.
            if (OptimizeTimeoutsCheckBox.Checked)
            {
                Settings.Default.OptimizeTimeouts = true;
            }
            else
            {
                Settings.Default.OptimizeTimeouts = false;
            }

            Settings.Default.Save();

            OptimizeTimeouts(Settings.Default.OptimizeTimeouts);
            GetDriveInfo();
        }

        private void TurnOffReadRetriesCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (TurnOffReadRetriesCheckbox.Checked)
            {
                Settings.Default.TurnOffReadRetries = true;
            }
            else
            {
                Settings.Default.TurnOffReadRetries = false;
            }

            Settings.Default.Save();

            TurnOffReadRetries(Settings.Default.TurnOffReadRetries);
            GetDriveInfo();
        }

        /// <summary>
        /// Enabling runs sdparm twice, setting ICT=6000 and then SCT=6100. Disabling runs it once,
        /// restoring the defaults of page po.
        /// </summary>
        public static void OptimizeTimeouts(bool enable)
        {
            // ICT
            SeediLog.i("setting drive timeout optimizations "+enable);
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
            info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            info.FileName = SeediConfigForm.SdparmPath;

            if (enable)
            {
                info.Arguments = string.Format("{0} -s ICT=6000",
                    Settings.Default.PhysicalDriveLetter);
            }
            else
            {
                info.Arguments = string.Format("{0} --page=po --defaults",
                    Settings.Default.PhysicalDriveLetter);
            }
            p.StartInfo = info;
            p.Start();
            p.WaitForExit();
            SeediLog.i("setting drive timeout optimizations ExitCode: " + p.ExitCode);

            // The second run happens only when enabling, because the defaults call on page po
            // already covers disabling.
            if (enable)
            {
                // SCT
                p = new System.Diagnostics.Process();
                info = new System.Diagnostics.ProcessStartInfo();
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.FileName = SeediConfigForm.SdparmPath;
                info.Arguments = string.Format("{0} -s SCT=6100",
                    Settings.Default.PhysicalDriveLetter);
                p.StartInfo = info;
                p.Start();
                p.WaitForExit();
                SeediLog.i("setting drive timeout optimizations ExitCode: " + p.ExitCode);
            }
        }

        // set to 0 to prevent unnecessary retries
        public static void TurnOffReadRetries(bool enable)
        {
            SeediLog.i("setting drive read retries to 0 " + enable);
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
            info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            info.FileName = SeediConfigForm.SdparmPath;

            // Enabling sets RRC to 0. Disabling restores page rw to its defaults rather than
            // setting a particular RRC value.
            if (enable)
            {
                info.Arguments = string.Format("{0} -s RRC=0",
                    Settings.Default.PhysicalDriveLetter);
            }
            else
            {
                info.Arguments = string.Format("{0} --page=rw --defaults",
                    Settings.Default.PhysicalDriveLetter);
            }
            p.StartInfo = info;
            p.Start();
            p.WaitForExit();
            SeediLog.i("setting drive read retries to 0 ExitCode: " + p.ExitCode);
        }

        /// <summary>
        /// Only saves the letter. Later sdparm calls use it, but the info box and drive settings
        /// are not refreshed here.
        /// </summary>
        private void OpticalDriveComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SeediLog.d("OpticalDriveComboBox_SelectedIndexChanged: " + OpticalDriveComboBox.Text);
            Settings.Default.PhysicalDriveLetter = OpticalDriveComboBox.Text;
            Settings.Default.Save();
        }

        /// <summary>
        /// Only saves the mount letter. Nothing on this form mounts anything.
        /// </summary>
        private void VirtualMountDriveComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SeediLog.d("VirtualMountDriveComboBox_SelectedIndexChanged: " + VirtualMountDriveComboBox.Text);
            Settings.Default.MountingDriveLetter = VirtualMountDriveComboBox.Text;
            Settings.Default.Save();
        }
    }
}
