/*
 * Settings window that edits the auto-launch settings in a property grid and offers a one-click
 * emulator setup. The Auto-Setup handler runs AutoDownloadSetup's download and extraction on a
 * background task, then sets and saves the paths on the UI thread and reloads the grid. The Save
 * button persists manual edits.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WinSeediForms {
    public class AutoLaunchOptionsForm : Form {
        private System.ComponentModel.IContainer components = null;
        private PropertyGrid propertyGrid1;
        private Button AutoLaunchOptionsSaveButton;
        private Label label1;
        private Button EmulatorOptionsAutoSetupButton;
        private Button BiosCheckButton;
        private GroupBox groupBox1;
        private GroupBox groupBox2;

        public AutoLaunchOptionsForm() {
            InitializeComponent();
            // The grid edits the shared Default instance in place, so changes stay in memory until
            // Save persists them.
            this.propertyGrid1.SelectedObject = Properties.AutoLaunchSettings.Default;
        }

        private void AutoLaunchOptionsSaveButton_Click(object sender, EventArgs e) {
            Properties.AutoLaunchSettings.Default.Save();
        }

        private async void EmulatorOptionsAutoSetupButton_Click(object sender, EventArgs e) {
            if (MessageBox.Show("This will download recommended emulators for you and set their paths!\r\n" +
              "The following emulators will be downloaded, only continue if you agree to their terms:\r\n" +
              "-Mednafen\r\n-MAME\r\n", "Auto-Setup", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                SeediLog.i("Starting Auto-setup");
                WaitForm form = new WaitForm();
                form.Show();
                // Downloading and extracting run off the UI thread, so the windows keep painting;
                // this one takes no input meanwhile, as when the set-up blocked it.
                Enabled = false;

                AutoDownloadSetup setup = new AutoDownloadSetup();
                string failure = null;
                try {
                    // Exceptions from Download or Extract are rethrown at this await and caught
                    // below. Execution resumes on the UI thread, where the settings and the grid
                    // are touched.
                    await Task.Factory.StartNew(() => {
                        setup.Download();
                        setup.Extract();
                    });
                    setup.SetEmulatorPaths();
                    this.propertyGrid1.SelectedObject = Properties.AutoLaunchSettings.Default;
                    // Mono's grid keeps showing the old values when the same object is selected again.
                    this.propertyGrid1.Refresh();
                } catch (Exception ex) {
                    // Only the message is kept, so the wait form closes and this form is
                    // re-enabled before the error box appears.
                    failure = ex.Message;
                }
                Enabled = true;
                form.Close();
                if (failure != null) {
                    MessageBox.Show("Auto-Setup failed: " + failure, "Auto-Setup failed");
                }
            }

        }

        private void BiosCheckButton_Click(object sender, EventArgs e) {
            BiosCheckForm form = new BiosCheckForm();
            form.Show();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two group boxes and their controls. The label text and the icon come from the
        /// form's resources.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoLaunchOptionsForm));
            this.propertyGrid1 = new PropertyGrid();
            this.AutoLaunchOptionsSaveButton = new Button();
            this.label1 = new Label();
            this.EmulatorOptionsAutoSetupButton = new Button();
            this.BiosCheckButton = new Button();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.propertyGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.propertyGrid1.Location = new System.Drawing.Point(6, 19);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = PropertySort.NoSort;
            this.propertyGrid1.Size = new System.Drawing.Size(671, 291);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            // 
            // AutoLaunchOptionsSaveButton
            // 
            this.AutoLaunchOptionsSaveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.AutoLaunchOptionsSaveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoLaunchOptionsSaveButton.Location = new System.Drawing.Point(542, 260);
            this.AutoLaunchOptionsSaveButton.Name = "AutoLaunchOptionsSaveButton";
            this.AutoLaunchOptionsSaveButton.Size = new System.Drawing.Size(128, 41);
            this.AutoLaunchOptionsSaveButton.TabIndex = 1;
            this.AutoLaunchOptionsSaveButton.Text = "Save";
            this.AutoLaunchOptionsSaveButton.UseVisualStyleBackColor = true;
            this.AutoLaunchOptionsSaveButton.Click += new EventHandler(this.AutoLaunchOptionsSaveButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 276);
            this.label1.MaximumSize = new System.Drawing.Size(600, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(496, 143);
            this.label1.TabIndex = 2;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // EmulatorOptionsAutoSetupButton
            // 
            this.EmulatorOptionsAutoSetupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmulatorOptionsAutoSetupButton.Location = new System.Drawing.Point(168, 45);
            this.EmulatorOptionsAutoSetupButton.Name = "EmulatorOptionsAutoSetupButton";
            this.EmulatorOptionsAutoSetupButton.Size = new System.Drawing.Size(128, 40);
            this.EmulatorOptionsAutoSetupButton.TabIndex = 3;
            this.EmulatorOptionsAutoSetupButton.Text = "Auto-Setup!";
            this.EmulatorOptionsAutoSetupButton.UseVisualStyleBackColor = true;
            this.EmulatorOptionsAutoSetupButton.Click += new EventHandler(this.EmulatorOptionsAutoSetupButton_Click);
            // 
            // BiosCheckButton
            // 
            this.BiosCheckButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BiosCheckButton.Location = new System.Drawing.Point(365, 45);
            this.BiosCheckButton.Name = "BiosCheckButton";
            this.BiosCheckButton.Size = new System.Drawing.Size(128, 40);
            this.BiosCheckButton.TabIndex = 4;
            this.BiosCheckButton.Text = "BIOS Check";
            this.BiosCheckButton.UseVisualStyleBackColor = true;
            this.BiosCheckButton.Click += new EventHandler(this.BiosCheckButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.EmulatorOptionsAutoSetupButton);
            this.groupBox1.Controls.Add(this.BiosCheckButton);
            this.groupBox1.Location = new System.Drawing.Point(15, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(683, 123);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Simple Setup";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.AutoLaunchOptionsSaveButton);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.propertyGrid1);
            this.groupBox2.Location = new System.Drawing.Point(15, 199);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(683, 434);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Advanced Setup";
            // 
            // AutoLaunchOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 645);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AutoLaunchOptionsForm";
            this.Text = "Emulator Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
