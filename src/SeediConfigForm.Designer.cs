namespace WinSeediForms
{
    partial class SeediConfigForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SeediConfigForm));
            this.AutoLaunchOptionsButton = new System.Windows.Forms.Button();
            this.DriveSettingsButton = new System.Windows.Forms.Button();
            this.CurrentStatusLabel = new System.Windows.Forms.Label();
            this.HelpButton = new System.Windows.Forms.Button();
            this.CurrentStatusValue = new System.Windows.Forms.Label();
            this.EjectButton = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ConfigureSeediToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitSeediToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CurrentDriveLetterValue = new System.Windows.Forms.Label();
            this.DiscStatusLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.LaunchEmulatorButton = new System.Windows.Forms.Button();
            this.LogTextBox = new System.Windows.Forms.TextBox();
            this.RetrodeGoButton = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // AutoLaunchOptionsButton
            // 
            resources.ApplyResources(this.AutoLaunchOptionsButton, "AutoLaunchOptionsButton");
            this.AutoLaunchOptionsButton.Name = "AutoLaunchOptionsButton";
            this.AutoLaunchOptionsButton.UseVisualStyleBackColor = true;
            this.AutoLaunchOptionsButton.Click += new System.EventHandler(this.AutoLaunchOptionsButton_Click);
            // 
            // DriveSettingsButton
            // 
            resources.ApplyResources(this.DriveSettingsButton, "DriveSettingsButton");
            this.DriveSettingsButton.Name = "DriveSettingsButton";
            this.DriveSettingsButton.UseVisualStyleBackColor = true;
            this.DriveSettingsButton.Click += new System.EventHandler(this.DriveSettingsButton_Click);
            // 
            // CurrentStatusLabel
            // 
            resources.ApplyResources(this.CurrentStatusLabel, "CurrentStatusLabel");
            this.CurrentStatusLabel.Name = "CurrentStatusLabel";
            // 
            // HelpButton
            // 
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.UseVisualStyleBackColor = true;
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // CurrentStatusValue
            // 
            resources.ApplyResources(this.CurrentStatusValue, "CurrentStatusValue");
            this.CurrentStatusValue.Name = "CurrentStatusValue";
            // 
            // EjectButton
            // 
            resources.ApplyResources(this.EjectButton, "EjectButton");
            this.EjectButton.Name = "EjectButton";
            this.EjectButton.UseVisualStyleBackColor = true;
            this.EjectButton.Click += new System.EventHandler(this.EjectButton_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConfigureSeediToolStripMenuItem,
            this.ExitSeediToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // ConfigureSeediToolStripMenuItem
            // 
            this.ConfigureSeediToolStripMenuItem.Name = "ConfigureSeediToolStripMenuItem";
            resources.ApplyResources(this.ConfigureSeediToolStripMenuItem, "ConfigureSeediToolStripMenuItem");
            this.ConfigureSeediToolStripMenuItem.Click += new System.EventHandler(this.ConfigureSeediToolStripMenuItem_Click);
            // 
            // ExitSeediToolStripMenuItem
            // 
            this.ExitSeediToolStripMenuItem.Name = "ExitSeediToolStripMenuItem";
            resources.ApplyResources(this.ExitSeediToolStripMenuItem, "ExitSeediToolStripMenuItem");
            this.ExitSeediToolStripMenuItem.Click += new System.EventHandler(this.ExitSeediToolStripMenuItem_Click);
            // 
            // CurrentDriveLetterValue
            // 
            resources.ApplyResources(this.CurrentDriveLetterValue, "CurrentDriveLetterValue");
            this.CurrentDriveLetterValue.Name = "CurrentDriveLetterValue";
            // 
            // DiscStatusLabel
            // 
            resources.ApplyResources(this.DiscStatusLabel, "DiscStatusLabel");
            this.DiscStatusLabel.Name = "DiscStatusLabel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.CurrentStatusLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.DiscStatusLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.CurrentDriveLetterValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.CurrentStatusValue, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // LaunchEmulatorButton
            // 
            resources.ApplyResources(this.LaunchEmulatorButton, "LaunchEmulatorButton");
            this.LaunchEmulatorButton.Name = "LaunchEmulatorButton";
            this.LaunchEmulatorButton.UseVisualStyleBackColor = true;
            this.LaunchEmulatorButton.Click += new System.EventHandler(this.LaunchEmulatorButton_Click);
            // 
            // LogTextBox
            // 
            resources.ApplyResources(this.LogTextBox, "LogTextBox");
            this.LogTextBox.Name = "LogTextBox";
            this.LogTextBox.ReadOnly = true;
            // 
            // RetrodeGoButton
            // 
            resources.ApplyResources(this.RetrodeGoButton, "RetrodeGoButton");
            this.RetrodeGoButton.Name = "RetrodeGoButton";
            this.RetrodeGoButton.UseVisualStyleBackColor = true;
            this.RetrodeGoButton.Click += new System.EventHandler(this.RetrodeGoButton_Click);
            // 
            // SeediConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RetrodeGoButton);
            this.Controls.Add(this.LogTextBox);
            this.Controls.Add(this.LaunchEmulatorButton);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.EjectButton);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.DriveSettingsButton);
            this.Controls.Add(this.AutoLaunchOptionsButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SeediConfigForm";
            this.Load += new System.EventHandler(this.SeediConfigForm_Load);
            this.Resize += new System.EventHandler(this.SeediConfigForm_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button AutoLaunchOptionsButton;
        private System.Windows.Forms.Button DriveSettingsButton;
        private System.Windows.Forms.Label CurrentStatusLabel;
        private System.Windows.Forms.Button HelpButton;
        private System.Windows.Forms.Label CurrentStatusValue;        
        private System.Windows.Forms.Button EjectButton;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ConfigureSeediToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExitSeediToolStripMenuItem;
        private System.Windows.Forms.Label CurrentDriveLetterValue;
        private System.Windows.Forms.Label DiscStatusLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button LaunchEmulatorButton;
        private System.Windows.Forms.TextBox LogTextBox;
        private System.Windows.Forms.Button RetrodeGoButton;
    }
}
