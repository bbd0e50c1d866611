/*
 * Downloads two emulator packages, unpacks them under a relative emulators folder, and writes
 * launch commands that point into those folders to the auto-launch settings. Callers run Download,
 * then Extract, then SetEmulatorPaths, because each step uses the files the step before it leaves.
 * All three build their paths from the same static names, which pick 64- or 32-bit packages by the
 * operating system's bitness. Paths resolve against the process's current directory.
 */
using System;
using System.IO;
using System.Net;
using System.IO.Compression;
using System.Diagnostics;

namespace WinSeediForms {
    class AutoDownloadSetup {
        /// <summary>
        /// The folder is relative and ends in a backslash, so every path below is built by plain
        /// string concatenation.
        /// </summary>
        public const string emulatorsDir = "emulators\\";
        private const string mednafenFileName64 = "mednafen-1.21.3-win64";
        private const string mednafenFileName32 = "mednafen-1.21.3-win32";
        /// <summary>
        /// Used both as the downloaded file's name and as the folder the archive is unpacked into.
        /// </summary>
        public static string mednafenFileName =
          Environment.Is64BitOperatingSystem ? mednafenFileName64 : mednafenFileName32;
        private const string mednafenFileExt = ".zip";
        private const string mednafenProgramExe = "mednafen.exe";

        private const string mameFileName64 = "mame0201b_64bit";
        private const string mameFileName32 = "mame0201b_32bit";
        public static string mameFileName = Environment.Is64BitOperatingSystem ? mameFileName64 : mameFileName32;
        private const string mameFileExt = ".exe";
        private const string mameProgramExe64 = "mame64.exe";
        private const string mameProgramExe32 = "mame.exe";
        private static string mameProgramExe = Environment.Is64BitOperatingSystem ? mameProgramExe64 : mameProgramExe32;

        public void Download() {
            Directory.CreateDirectory(emulatorsDir);
            using (WebClient webclient = new WebClient()) {
                SeediLog.d("downloading emulators");
                // Each URL is the setting followed by the file name, so each URL setting must end
                // where a file name can be appended. Download errors propagate to the caller, and
                // if the first download fails the second is never tried.
                webclient.DownloadFile(Properties.Settings.Default.MednafenURL + mednafenFileName + mednafenFileExt, emulatorsDir + mednafenFileName + mednafenFileExt);
                webclient.DownloadFile(Properties.Settings.Default.MameURL + mameFileName + mameFileExt, emulatorsDir + mameFileName + mameFileExt);
            }
            SeediLog.d("downloading finished");
        }

        public void Extract() {
            SeediLog.d("extracting emulators");
            try
            {
                // Any exception here is ignored, including the one raised when extracted files
                // already exist, so the MAME step still runs.
                ZipFile.ExtractToDirectory(emulatorsDir + mednafenFileName + mednafenFileExt, emulatorsDir + mednafenFileName);
            } catch (Exception) {
            }

            using (Process proc = new Process()) {
                ProcessStartInfo procStart = new ProcessStartInfo();
                procStart.FileName = "cmd.exe";
                // /S makes cmd strip the outer quotes. On 64-bit this gives /S /C "
                // emulators\mame0201b_64bit.exe -o".\emulators\mame0201b_64bit" -y", which runs
                // the downloaded executable with its target folder after -o.
                procStart.Arguments = String.Format("/S /C \" {0} -o\".\\{1}\" -y\"", emulatorsDir + mameFileName + mameFileExt, emulatorsDir + mameFileName);
                procStart.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo = procStart;
                proc.Start();
                // Blocks the calling thread until the process exits, so the unpacking is finished
                // when Extract returns.
                proc.WaitForExit();
            }
            SeediLog.d("extraction finished");
        }

        public void SetEmulatorPaths() {
            Properties.AutoLaunchSettings.Default.PlayStationCommand =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;
            Properties.AutoLaunchSettings.Default.TG16Command =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;
            Properties.AutoLaunchSettings.Default.SaturnCommand =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;
            Properties.AutoLaunchSettings.Default.PCFXCommand =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;
            // MAME commands add a driver name and a ROM path inside the MAME folder. On 64-bit
            // this one reads emulators\mame0201b_64bit\mame64.exe neocdz -rompath
            // emulators\mame0201b_64bit\roms -cdrm.
            Properties.AutoLaunchSettings.Default.NeoGeoCDCommand = emulatorsDir + mameFileName + "\\" + mameProgramExe + " neocdz -rompath " + emulatorsDir + mameFileName + "\\roms -cdrm";
            Properties.AutoLaunchSettings.Default.PhilipsCDiCommand = emulatorsDir + mameFileName + "\\" + mameProgramExe + " cdimono1 -rompath " + emulatorsDir + mameFileName + "\\roms -cdrm";
            Properties.AutoLaunchSettings.Default.SegaCDCommand = emulatorsDir + mameFileName + "\\" + mameProgramExe + " segacd -rompath " + emulatorsDir + mameFileName + "\\roms -cdrm";
            Properties.AutoLaunchSettings.Default.MegaCD_E_RegionOverrideCommand = emulatorsDir + mameFileName + "\\" + mameProgramExe + " megacd -rompath " + emulatorsDir + mameFileName + "\\roms -cdrm";
            Properties.AutoLaunchSettings.Default.MegaCD_J_RegionOverrideCommand = emulatorsDir + mameFileName + "\\" + mameProgramExe + " megacdj -rompath " + emulatorsDir + mameFileName + "\\roms -cdrm";

            Properties.AutoLaunchSettings.Default.SNESCommand =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;
            Properties.AutoLaunchSettings.Default.GenesisCommand =
              emulatorsDir + mednafenFileName + "\\" + mednafenProgramExe;

            // Persists the eleven commands set above. Nothing here checks that the referenced
            // files exist.
            Properties.AutoLaunchSettings.Default.Save();
        }
    }
}
