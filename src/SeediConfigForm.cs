/*
 * Runs a tray-resident helper window for a disc drive and a cartridge reader. At startup, and
 * whenever media arrives in the configured physical drive, it starts seedifs to mount that drive
 * at a second drive letter. It then waits for the mount, reads the console and region from marker
 * files in the mount's root, and can launch a configured emulator through cmd.exe with the image
 * path. WndProc receives Windows device-change messages and routes them to mounting, to teardown,
 * or to a scan for a drive labelled RETRODE, whose dump file is launched instead. The mount and
 * emulator processes live in fields, are replaced on each launch, and are killed with their
 * descendants on removal or exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinSeediForms.Properties;

namespace WinSeediForms
{
    public partial class SeediConfigForm : Form
    {
        /// <summary>
        /// Each name doubles as a marker file name that Analyze looks for in the mount's root, and
        /// the first match in declaration order wins, so reordering members changes which type is
        /// picked when several markers exist.
        /// </summary>
        public enum GameTypes {
            PlayStation,
            SegaCD,
            SegaSaturn,
            P3DO,
            TG16,
            PhilipsCDi,
            NeoGeoCD,
            Dreamcast,
            DOS,
            AmigaCD32,
            JaguarCD,
            PCFX,
            SNES,
            Genesis,
            Audio,
            DVD,
            BlankCD,
            PS2,
            GCN,
            Unknown
        }
        /// <summary>
        /// Region names are also marker file names in the mount's root; Analyze checks them in this
        /// order and keeps the first one present.
        /// </summary>
        public enum GameRegions {
            RU,
            RE,
            RJ,
            Unknown
        }
        public const string VERSION = "00000009";

        private const int WM_DEVICECHANGE = 0x0219;       // device change event  
        private const int DBT_DEVICEARRIVAL = 0x8000;     // system detected a new device        
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004; // device is gone  
        private const int DBT_DEVTYP_VOLUME = 0x00000002; // drive type is logical volume  
        /// <summary>
        /// BaseDirectory normally ends with a directory separator, which is why the paths below
        /// append names directly without one.
        /// </summary>
        public static string SeediAppDir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// The 64-bit or 32-bit copy is chosen by the operating system's bitness, not by this
        /// process's bitness.
        /// </summary>
        public static string SeedifsPath = SeediAppDir + (Environment.Is64BitOperatingSystem ? "seedifs64" : "seedifs32") + @"\seedifs.exe";
        public static string SdparmPath = SeediAppDir + "sdparm.exe";

        /// <summary>
        /// Holds the mount process from the latest Mount call; null before any mount and after
        /// KillAndForget clears it.
        /// </summary>
        private Process SeedifsProcess;
        /// <summary>
        /// Set by each LaunchEmu call that gets past its empty-path check;
        /// LaunchEmulatorButton_Click uses it to avoid starting a second emulator while one is
        /// running.
        /// </summary>
        private Process EmulatorProcess;
        /// <summary>
        /// Written by UpdateUiForGameTypeAndRegion and read by the launch paths, so a launch uses
        /// whatever the most recent analysis or teardown left here.
        /// </summary>
        private GameTypes CurrentGameType = GameTypes.Unknown;
        private GameRegions CurrentGameRegion = GameRegions.Unknown;
        /// <summary>
        /// Maps a game type to its configured command; types missing here, such as DOS, Audio or
        /// Unknown, make LookupEmulator return an empty string.
        /// </summary>
        private Dictionary<GameTypes, string> EmulatorPathLookup = new Dictionary<GameTypes, string>();
        /// <summary>
        /// Per-type, per-region command replacements; only SegaCD with RE or RJ is filled by
        /// PopulateEmulatorPathLookup.
        /// </summary>
        private Dictionary<GameTypes, Dictionary<GameRegions, string>> EmulatorRegionOverrides = new Dictionary<GameTypes, Dictionary<GameRegions, string>>();
        private SeediPrettyUiLogListener logListener;

        public SeediConfigForm()
        {
            InitializeComponent();

            // The listener is installed before the first log call so that the startup messages
            // below appear in LogTextBox.
            logListener = new SeediPrettyUiLogListener(LogTextBox);
            SeediLog.Instance.SetListener(logListener);

            SeediLog.i("Seedi starting up - version: " + SeediConfigForm.VERSION + " OSVersion: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " 64-bit" : " 32-bit"));
            Application.ApplicationExit += new EventHandler(this.OnApplicationExit);

            SeediLog.d("SeediAppDir: " + SeediAppDir);

            // Both tables must be filled before any launch path runs, and
            // PopulateEmulatorPathLookup uses Add, so it is called once here and again only after
            // the tables are cleared.
            PopulateEmulatorPathLookup();
            ApplyUserDriveSettings();


            // The driver check only logs a count, so it runs on its own task and nothing waits for
            // it.
            Task.Factory.StartNew(() => FsDriverCheck());

            // use factory here just to be absolutely sure it's not blocking the UI
            Task.Factory.StartNew(() => {
                // The mount and analysis sleep for up to ten seconds, so they run off the UI
                // thread; the returned game type is not read by anyone.
                return AttemptMountAndAnalyze();
            });
        }

        private void SeediConfigForm_Load(object sender, EventArgs e) {
            // Shows the configured drive as soon as the window loads, whether or not the mount has
            // finished.
            UpdateUiForCurrentDrive(Properties.Settings.Default.PhysicalDriveLetter);
            // Called only for its side effect of revealing RetrodeGoButton when a RETRODE volume
            // is already present; the returned path is ignored.
            RetrodeScan();
        }

        /// <summary>
        /// Reads each command from AutoLaunchSettings into the tables; Add throws on a duplicate
        /// key, so the tables must be empty when this is called.
        /// </summary>
        private void PopulateEmulatorPathLookup() {
            EmulatorPathLookup.Add(GameTypes.PlayStation, AutoLaunchSettings.Default.PlayStationCommand);
            EmulatorPathLookup.Add(GameTypes.SegaCD, AutoLaunchSettings.Default.SegaCDCommand);
            EmulatorPathLookup.Add(GameTypes.SegaSaturn, AutoLaunchSettings.Default.SaturnCommand);
            EmulatorPathLookup.Add(GameTypes.P3DO, AutoLaunchSettings.Default.P3DOCommand);
            EmulatorPathLookup.Add(GameTypes.TG16, AutoLaunchSettings.Default.TG16Command);
            EmulatorPathLookup.Add(GameTypes.PhilipsCDi, AutoLaunchSettings.Default.PhilipsCDiCommand);
            EmulatorPathLookup.Add(GameTypes.NeoGeoCD, AutoLaunchSettings.Default.NeoGeoCDCommand);
            EmulatorPathLookup.Add(GameTypes.Dreamcast, AutoLaunchSettings.Default.DreamcastCommand);
            EmulatorPathLookup.Add(GameTypes.AmigaCD32, AutoLaunchSettings.Default.AmigaCD32Command);
            EmulatorPathLookup.Add(GameTypes.JaguarCD, AutoLaunchSettings.Default.JaguarCDCommand);
            EmulatorPathLookup.Add(GameTypes.PCFX, AutoLaunchSettings.Default.PCFXCommand);
            EmulatorPathLookup.Add(GameTypes.SNES, AutoLaunchSettings.Default.SNESCommand);
            EmulatorPathLookup.Add(GameTypes.Genesis, AutoLaunchSettings.Default.GenesisCommand);
            EmulatorPathLookup.Add(GameTypes.PS2, AutoLaunchSettings.Default.PS2Command);

            Dictionary<GameRegions, string> segaCdOverrides = new Dictionary<GameRegions, string>();
            segaCdOverrides.Add(GameRegions.RE, AutoLaunchSettings.Default.MegaCD_E_RegionOverrideCommand);
            segaCdOverrides.Add(GameRegions.RJ, AutoLaunchSettings.Default.MegaCD_J_RegionOverrideCommand);
            EmulatorRegionOverrides.Add(GameTypes.SegaCD, segaCdOverrides);
        }

		/// <summary>
		/// The base handler runs first so normal window messages are processed before device events
		/// are inspected.
		/// </summary>
		protected override void WndProc(ref Message m)  
        {  
            base.WndProc(ref m);  
            if (m.Msg == WM_DEVICECHANGE)  
            {  
                int eventType = (int)m.WParam;  
                if (eventType == DBT_DEVICEARRIVAL || eventType == DBT_DEVICEREMOVECOMPLETE)  
                {  
                    // Offset 4 in the broadcast header holds the device type, after the leading
                    // size field; only logical volumes are handled further.
                    int deviceType = Marshal.ReadInt32(m.LParam, 4);  
                    if (deviceType == DBT_DEVTYP_VOLUME)  
                    {  
                        UsbDriveDetector.DevBroadcastVolume volume = (UsbDriveDetector.DevBroadcastVolume)Marshal.PtrToStructure(m.LParam, typeof(UsbDriveDetector.DevBroadcastVolume));  
                        char driveLetter = FirstDriveFromMask(volume.Mask);  
                        SeediLog.d(eventType == DBT_DEVICEARRIVAL ? "Device Arrived: " + driveLetter : "Device Removed: " + driveLetter);  

                        // Only the first character of the setting is compared, and
                        // FirstDriveFromMask yields an upper-case letter, so the setting must
                        // begin with the upper-case drive letter to match.
                        if(Settings.Default.PhysicalDriveLetter[0] == driveLetter) {
                            SeediLog.d("this is the user physical drive");
                            UpdateUiForCurrentDrive(Settings.Default.PhysicalDriveLetter); // don't wait for mount                            
                            if(eventType == DBT_DEVICEARRIVAL) {
                                SeediLog.d("DBT_DEVICEARRIVAL - going to mount and do stuff");
                                ApplyUserDriveSettings();
                                // This call runs synchronously, including Analyze's wait, so
                                // CurrentGameType and CurrentGameRegion are up to date for the
                                // lookup just below.
                                AttemptMountAndAnalyze();
                                if(AutoLaunchSettings.Default.AutoLaunchEnabled) {
                                    string emulatorPath = LookupEmulator(CurrentGameType, CurrentGameRegion);                                    
                                    if(emulatorPath.Length > 0) {
                                        // The image path is the mount letter plus the file name
                                        // for the type, for example "M:" plus "\Game.cue" becomes
                                        // "M:\Game.cue".
                                        LaunchEmu(emulatorPath, Settings.Default.MountingDriveLetter + GetImageNameForSystem(CurrentGameType));
                                    }
                                }
                            } else if(eventType == DBT_DEVICEREMOVECOMPLETE) {
                                SeediLog.d("DBT_DEVICEREMOVECOMPLETE - going to tear down");
                                // The status is reset to Unknown after teardown so a later manual
                                // launch does not reuse the type of the removed disc.
                                SeediTearDown();
                                UpdateUiForGameTypeAndRegion(GameTypes.Unknown, GameRegions.Unknown);
                            }
                        } else {
                            // not the user physical drive but it might be a RETRODE
                            if(eventType == DBT_DEVICEARRIVAL) {
                                // A volume label can appear after the arrival, so the whole drive
                                // list is rescanned; the launch happens only if the first RETRODE
                                // drive found is the one that just arrived.
                                string potentialRetrodePath = RetrodeScan();
                                if(potentialRetrodePath.StartsWith(driveLetter.ToString())) {
                                    SeediLog.i("RETRODE found!");
                                    RetrodeLaunch(potentialRetrodePath);
                                }
                            }
                        }                        
                    }  
                }  
            }  
        }  

        /// <summary>
        /// The order matters: Analyze polls the mount drive that Mount has just begun creating, and
        /// the UI and fields are updated from its result.
        /// </summary>
        private GameTypes AttemptMountAndAnalyze() {
            Mount(Settings.Default.PhysicalDriveLetter, Settings.Default.MountingDriveLetter);
            var results = Analyze(Settings.Default.MountingDriveLetter);
            UpdateUiForGameTypeAndRegion(results.Item1, results.Item2);
            return results.Item1;
        }

        /// <summary>
        /// Takes the first file in the drive root ending in .sfc (SNES) or .gen (Genesis), using a
        /// case-sensitive suffix test. With no match it returns Unknown and a null path, which
        /// RetrodeLaunch then skips because Unknown has no emulator entry.
        /// </summary>
        private Tuple<GameTypes, string> AttemptRetrodeFileScan(string drive) {
            GameTypes gameType = GameTypes.Unknown;
            string filePath = null;
            string[] fileNames = System.IO.Directory.GetFiles(drive);
            foreach (string fileName in fileNames) {
                if (fileName.EndsWith(".sfc")) {
                    gameType = GameTypes.SNES;
                    filePath = fileName;
                    break;
                } else if (fileName.EndsWith(".gen")) {
                    gameType = GameTypes.Genesis;
                    filePath = fileName;
                    break;
                }
            }
            return new Tuple<GameTypes, string>(gameType, filePath);
        }

        /// <summary>
        /// The kills run on background tasks, so this returns before the processes are gone.
        /// OnApplicationExit sleeps afterwards for that reason. The processes are forgotten, so a
        /// later teardown cannot reach their pids once another process has them.
        /// </summary>
        private void SeediTearDown() {
            if(SeedifsProcess != null) {                
                KillAndForget(ref SeedifsProcess);
            }
            if(EmulatorProcess != null) {
                KillAndForget(ref EmulatorProcess);
            }
        }

        /// <summary>
        /// The pid is copied before the field is nulled so the background kill still has it; the
        /// ref parameter lets this clear the caller's field.
        /// </summary>
        private void KillAndForget(ref Process process) {
            int pid = process.Id;
            Task.Factory.StartNew(() => KillProcessAndChildren(pid));
            process = null;
        }

        /// <summary>
        /// The fields are set on the calling thread, and Invoke marshals only the label write to
        /// the UI thread, blocking until it has run.
        /// </summary>
        private void UpdateUiForGameTypeAndRegion(GameTypes gameType, GameRegions gameRegion) {            
            CurrentGameType = gameType;
            CurrentGameRegion = gameRegion;
            CurrentStatusValue.Invoke((MethodInvoker)delegate
            {
                CurrentStatusValue.Text = gameType.ToString();
            });
        }

        private void UpdateUiForCurrentDrive(string drivePath) {
            CurrentDriveLetterValue.Invoke((MethodInvoker)delegate
            {
                CurrentDriveLetterValue.Text = drivePath;
            });
        }

        /// <summary>
        /// Replaces SeedifsProcess with a new hidden process and returns right after starting it;
        /// the mount's readiness is checked later by Analyze.
        /// </summary>
        private void Mount(string physicalDrive, string mountDrive) {
            SeediLog.i("mounting drive " + physicalDrive + " on virtual path " + mountDrive);
            SeedifsProcess = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = SeedifsPath;
            startInfo.Arguments = String.Format("-d \"{0}\" \"{1}\"", physicalDrive, mountDrive);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            SeedifsProcess.StartInfo = startInfo;
            SeedifsProcess.Start();            
        }

        /// <summary>
        /// Polls up to ten times, a second apart, for Game.bin in the mount. If it never appears,
        /// the marker checks still run and normally fall through to Unknown. A region is searched
        /// for only after a type marker is found, so a disc with no type marker always gets Unknown
        /// for both.
        /// </summary>
        private Tuple<GameTypes, GameRegions> Analyze(string mountDir) {
            SeediLog.i("Analyzing Disc");
            GameTypes resultGameType = GameTypes.Unknown;
            GameRegions resultGameRegion = GameRegions.Unknown;
            for(int i=0; i<10; i++) {
                if(System.IO.File.Exists(mountDir + @"\Game.bin")) {
                    break;
                }
                Thread.Sleep(1000);
            }
            foreach(GameTypes gameType in Enum.GetValues(typeof(GameTypes))) {
                if(System.IO.File.Exists(mountDir + @"\" + gameType.ToString())) {
                    SeediLog.i(String.Concat("Disc is ", gameType.ToString()));
                    resultGameType = gameType;

                    foreach (GameRegions gameRegion in Enum.GetValues(typeof(GameRegions))) {
                        if (System.IO.File.Exists(mountDir + @"\" + gameRegion.ToString())) {
                            SeediLog.i(String.Concat("Region is ", gameRegion.ToString()));
                            resultGameRegion = gameRegion;
                            break;
                        }
                    }

                    break;
                }
            }            
            return new Tuple<GameTypes, GameRegions>(resultGameType, resultGameRegion);
        }

        /// <summary>
        /// The checks must keep this order because "SEEDICUE" is a substring of "NOSEEDICUE".
        /// Example: the command "emu.exe -x SEEDICUE" with the image "M:\Game.cue" becomes /S /C
        /// "emu.exe -x M:\Game.cue", while a command without either marker gets the image appended
        /// after a space.
        /// </summary>
        private void LaunchEmu(string emuPath, string cuePath) {
            if (emuPath == null || emuPath.Length == 0) {
                return;
            }            
            EmulatorProcess = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();            
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.FileName = "cmd.exe";
            if (emuPath.Contains("NOSEEDICUE")) {
                // sometimes we see some weird behavior with the commands, launching without /S /C and with no quotes around our emuPath seems to work better in such cases
                // e.g. /S /C "cmd.exe" seems to have some rendering issues of sorts, the quotes get lost with /S i believe.
                startInfo.Arguments = String.Format("/S /C \"{0}\"", emuPath.Replace("NOSEEDICUE", ""));
                // With NOSEEDICUE the emulator gets no image path, so the mount process is killed
                // right after launch, and forgotten as in SeediTearDown.
                if (SeedifsProcess != null) { // if we want to skip the cue, we know we don't need the seeditd anymore                
                    KillAndForget(ref SeedifsProcess);
                }
            } else if(emuPath.Contains("SEEDICUE")) {
                startInfo.Arguments = String.Format("/S /C \"{0}\"", emuPath.Replace("SEEDICUE", cuePath));
            } else {
                startInfo.Arguments = String.Format("/S /C \"{0} {1}\"", emuPath, cuePath);
            }
            SeediLog.i("Launching emulator with cmd " + startInfo.Arguments);            
            EmulatorProcess.StartInfo = startInfo;
            EmulatorProcess.Start();
        }

        /// <summary>
        /// Children are found through WMI by parent pid and killed depth-first before the parent,
        /// so the whole tree started through cmd.exe goes down. A process that has already exited
        /// throws, and that exception is swallowed.
        /// </summary>
        public void KillProcessAndChildren(int pid) {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid)) {
                foreach (ManagementObject mo in searcher.Get()) {
                    KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
                }
                try {
                    Process proc = Process.GetProcessById(pid);
                    proc.Kill();
                } catch (Exception) {
                    // Process already exited.
                }
            }
        }        

        /// <summary>
        /// Returns the letter of the lowest set bit: a mask of 4 (binary 100) stops at i = 2 and
        /// gives 'C'. With no bit set in the low 26 bits, the loop ends at 26 and returns the
        /// character after 'Z'.
        /// </summary>
        private char FirstDriveFromMask(int unitmask)
        {
            char i;
            for (i = (char)0; i < 26; ++i)
            {
                if ((unitmask & 0x1) == 1)
                    break;
                unitmask = unitmask >> 1;
            }
            return (char)(i + 'A');
        }

        private void HelpButton_Click(object sender, EventArgs e) {
            MessageBox.Show("Seedi (c) 2018\nSeedi Helper for Windows version " + SeediConfigForm.VERSION + "\nwww.helper-site.example\nOpen Source Software used (full text included as .txt):\nDokany (LGPL)\nPthreads-win32 (LGPL)\nSdparm (Copyright (c) 2005-2010 Pat Example)\n");
        }

        private void EjectButton_Click(object sender, EventArgs e) {
            SeediLog.i("Ejecting");
            // The process object is disposed right after Start without waiting, so the eject runs
            // on its own and its result is not read.
            using (Process sdparmProcess = new Process()) {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.FileName = SdparmPath;
                startInfo.Arguments = String.Format("\"{0}\" --command=eject", Properties.Settings.Default.PhysicalDriveLetter);
                sdparmProcess.StartInfo = startInfo;
                sdparmProcess.Start();
            }
        }

        private void ConfigureSeediToolStripMenuItem_Click(object sender, EventArgs e) {
            // Mono's Show() re-applies the minimised state, and SeediConfigForm_Resize would hide
            // the window again, so it is left out until the window is Normal.
            Resize -= SeediConfigForm_Resize;
            Show();
            WindowState = FormWindowState.Normal;
            Resize += SeediConfigForm_Resize;
        }

        private void ExitSeediToolStripMenuItem_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        private void DriveSettingsButton_Click(object sender, EventArgs e) {
            var driveSettingsForm = new DriveSettingsForm();
            driveSettingsForm.ShowDialog();
        }

        /// <summary>
        /// Minimizing hides the window, leaving only the tray icon, whose double-click or menu item
        /// restores it.
        /// </summary>
        private void SeediConfigForm_Resize(object sender, EventArgs e) {
            if (WindowState == FormWindowState.Minimized) {
                this.Hide();
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
            // Mono's Show() re-applies the minimised state, and SeediConfigForm_Resize would hide
            // the window again, so it is left out until the window is Normal.
            Resize -= SeediConfigForm_Resize;
            Show();
            WindowState = FormWindowState.Normal;
            Resize += SeediConfigForm_Resize;
        }

        private void OnApplicationExit(object sender, EventArgs e) {
            // wait a sec, give some time for it to exit if it's not dead yet, eh            
            SeediTearDown();
            Thread.Sleep(1000);
        }

        /// <summary>
        /// ShowDialog blocks until the options form closes, and then the tables are emptied and
        /// rebuilt, so edited commands take effect without restarting.
        /// </summary>
        private void AutoLaunchOptionsButton_Click(object sender, EventArgs e) {
            var autoLaunchOptionsForm = new AutoLaunchOptionsForm();
            autoLaunchOptionsForm.ShowDialog();
            EmulatorPathLookup.Clear();
            EmulatorRegionOverrides.Clear();
            PopulateEmulatorPathLookup();
        }

        /// <summary>
        /// These static helpers apply the saved read speed, timeout and retry preferences; they are
        /// called before each mount so the drive is configured before it is read.
        /// </summary>
        private void ApplyUserDriveSettings() {
            SeediLog.i("ApplyUserDriveSettings");
            DriveSettingsForm.SetDriveReadSpeed(Settings.Default.PreferredReadSpeed);
            DriveSettingsForm.OptimizeTimeouts(Settings.Default.OptimizeTimeouts);
            DriveSettingsForm.TurnOffReadRetries(Settings.Default.TurnOffReadRetries);
        }

        private void LaunchEmulatorButton_Click(object sender, EventArgs e) {
            // A new emulator starts only if none was launched here or the last one has exited.
            if(EmulatorProcess == null || EmulatorProcess.HasExited) {
                string emuPath = LookupEmulator(CurrentGameType, CurrentGameRegion);
                if(emuPath.Length > 0) {
                    LaunchEmu(emuPath, Settings.Default.MountingDriveLetter + GetImageNameForSystem(CurrentGameType));
                }
            }
        }

        /// <summary>
        /// Starts with the type's command and replaces it with a non-empty region override when one
        /// exists. For example, SegaCD with RJ uses the Mega CD J command if set, while SegaCD with
        /// RU throws KeyNotFoundException, which is caught, and keeps the base command. Returns an
        /// empty string for types not in the table.
        /// </summary>
        private string LookupEmulator(GameTypes gameType, GameRegions gameRegion) {            
            string path = "";
            if(EmulatorPathLookup.ContainsKey(gameType)) {
                path = EmulatorPathLookup[gameType];
                try {
                    string pathOverride = EmulatorRegionOverrides[gameType][gameRegion];
                    if(pathOverride != null && pathOverride.Length > 0) {
                        path = pathOverride;
                    }
                } catch (Exception) {
                    // no override setup or .Net err?
                }
            }
            return path;
        }

        private string GetImageNameForSystem(GameTypes gameType) {
            // Dreamcast and JaguarCD images are exposed as .cdi and every other type as .cue; the
            // result is appended to the mount drive letter.
            if(gameType == GameTypes.Dreamcast || gameType == GameTypes.JaguarCD) {
                return @"\Game.cdi";
            }
            return @"\Game.cue";
        }

        private void RetrodeGoButton_Click(object sender, EventArgs e) {
            string drivePath = RetrodeScan();
            if(drivePath.Length > 0) {
                RetrodeLaunch(drivePath);
            }
        }

        private void RetrodeLaunch(string retrodeDrive) {
            SeediLog.i("RETRODE GO!");
            Tuple<GameTypes, string> analysisResult = AttemptRetrodeFileScan(retrodeDrive);
            // The Retrode path uses the base command without region overrides, and it is gated by
            // AutoLaunchEnabled even when started from the button.
            if (EmulatorPathLookup.ContainsKey(analysisResult.Item1) && AutoLaunchSettings.Default.AutoLaunchEnabled) {
                string emuPath = EmulatorPathLookup[analysisResult.Item1];                
                // The file name comes from the cartridge, so it is quoted for cmd.exe, which would
                // otherwise take a character such as & in it as its own.
                LaunchEmu(emuPath, "\"" + analysisResult.Item2 + "\"");
            }
        }

        /// <summary>
        /// Returns the root name, such as "E:\", of the first drive whose label contains RETRODE,
        /// or an empty string if none does. The button is only ever shown here, never hidden again.
        /// </summary>
        private string RetrodeScan() {
            string retrodeDrive = "";
            foreach (DriveInfo d in DriveInfo.GetDrives()) {
                if (safeGetVolumeLabel(d).Contains("RETRODE")) {
                    RetrodeGoButton.Invoke((MethodInvoker)delegate {
                        RetrodeGoButton.Visible = true;
                    });
                    retrodeDrive = d.Name;
                    break;
                }
            }
            return retrodeDrive;
        }
        /// <summary>
        /// Reading the label of a drive that is not ready, such as an empty optical drive, throws,
        /// so such drives count as having an empty label.
        /// </summary>
        private string safeGetVolumeLabel(DriveInfo driveInfo) {
            try {
                return driveInfo.VolumeLabel;
            } catch(Exception) {
                return "";
            }
        }

        /// <summary>
        /// Counts the system drivers whose name matches the query and logs the number; nothing else
        /// reads the result.
        /// </summary>
        private void FsDriverCheck() {
            SelectQuery query = new SelectQuery("Win32_SystemDriver");
            query.Condition = "Name = 'dokan1'";
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection queryCollection = searcher.Get()) {
                SeediLog.i("FsDriver ct: " + queryCollection.Count);
            }
        }
    }
}
