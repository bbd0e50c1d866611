/*
 * Shows a window that lists every BIOS file named in the table below, with its full path and
 * whether a file exists there. The constructor fills the list once, from File.Exists checks, so a
 * file added while the window is open only shows in a new window.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WinSeediForms {
    /// <summary>
    /// Lists each BIOS file that the emulators of Auto-Setup need and whether it is present.
    /// </summary>
    public class BiosCheckForm : Form {
        private static readonly string mednafenBiosDir =
          AutoDownloadSetup.emulatorsDir + AutoDownloadSetup.mednafenFileName + "\\firmware\\";
        private static readonly string mameBiosDir =
          AutoDownloadSetup.emulatorsDir + AutoDownloadSetup.mameFileName + "\\roms\\";

        /// <summary>
        /// Each row holds a system name, a folder and a file name. The folder and file name are
        /// joined by plain concatenation, so each folder ends in a backslash: mednafenBiosDir +
        /// "scph5501.bin" gives the File column's path.
        /// </summary>
        private static readonly string[,] biosFiles = {
            { "PlayStation (J)", mednafenBiosDir, "scph5500.bin" },
            { "PlayStation (U)", mednafenBiosDir, "scph5501.bin" },
            { "PlayStation (E)", mednafenBiosDir, "scph5502.bin" },
            { "Saturn (J)", mednafenBiosDir, "sega_101.bin" },
            { "Saturn (U/E)", mednafenBiosDir, "mpr-17933.bin" },
            { "TG16 CD", mednafenBiosDir, "syscard3.pce" },
            { "PC-FX", mednafenBiosDir, "pcfx.rom" },
            { "NeoGeo CD", mameBiosDir, "neocdz.zip" },
            { "Philips CD-i", mameBiosDir, "cdimono1.zip" },
            { "SegaCD", mameBiosDir, "segacd.zip" },
            { "MegaCD (E)", mameBiosDir, "megacd.zip" },
            { "MegaCD (J)", mameBiosDir, "megacdj.zip" },
        };

        private ListView biosListView;

        public BiosCheckForm() {
            InitializeComponent();
            for (int i = 0; i < biosFiles.GetLength(0); i++) {
                bool present = File.Exists(biosFiles[i, 1] + biosFiles[i, 2]);
                this.biosListView.Items.Add(new ListViewItem(new string[] {
                    biosFiles[i, 0], biosFiles[i, 1] + biosFiles[i, 2], present ? "OK" : "MISSING" }));
            }
        }

        private void InitializeComponent() {
            this.biosListView = new ListView();
            this.SuspendLayout();
            // 
            // biosListView
            // 
            this.biosListView.Columns.Add("System", 140);
            this.biosListView.Columns.Add("File", 400);
            this.biosListView.Columns.Add("Status", 90);
            this.biosListView.Dock = DockStyle.Fill;
            this.biosListView.FullRowSelect = true;
            this.biosListView.Name = "biosListView";
            this.biosListView.View = View.Details;
            // 
            // BiosCheckForm
            // 
            this.ClientSize = new System.Drawing.Size(660, 300);
            this.Controls.Add(this.biosListView);
            this.Name = "BiosCheckForm";
            this.Text = "BIOS Check";
            this.ResumeLayout(false);
        }
    }
}
