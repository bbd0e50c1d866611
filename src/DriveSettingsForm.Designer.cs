namespace WinSeediForms
{
    partial class DriveSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DriveSettingsForm));
            this.OpticalDriveComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OpticalDriveToUseLabel = new System.Windows.Forms.Label();
            this.MountToUseLabel = new System.Windows.Forms.Label();
            this.VirtualMountDriveComboBox = new System.Windows.Forms.ComboBox();
            this.ReadSpeedTrackBar = new System.Windows.Forms.TrackBar();
            this.DriveInfoTextBox = new System.Windows.Forms.TextBox();
            this.OptimizeTimeoutsCheckBox = new System.Windows.Forms.CheckBox();
            this.TurnOffReadRetriesCheckbox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReadSpeedTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // OpticalDriveComboBox
            // 
            this.OpticalDriveComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.OpticalDriveComboBox, "OpticalDriveComboBox");
            this.OpticalDriveComboBox.Name = "OpticalDriveComboBox";
            this.OpticalDriveComboBox.SelectedIndexChanged += new System.EventHandler(this.OpticalDriveComboBox_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.OpticalDriveComboBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.OpticalDriveToUseLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.MountToUseLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.VirtualMountDriveComboBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // OpticalDriveToUseLabel
            // 
            resources.ApplyResources(this.OpticalDriveToUseLabel, "OpticalDriveToUseLabel");
            this.OpticalDriveToUseLabel.Name = "OpticalDriveToUseLabel";
            // 
            // MountToUseLabel
            // 
            resources.ApplyResources(this.MountToUseLabel, "MountToUseLabel");
            this.MountToUseLabel.Name = "MountToUseLabel";
            // 
            // VirtualMountDriveComboBox
            // 
            this.VirtualMountDriveComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.VirtualMountDriveComboBox, "VirtualMountDriveComboBox");
            this.VirtualMountDriveComboBox.Name = "VirtualMountDriveComboBox";
            this.VirtualMountDriveComboBox.SelectedIndexChanged += new System.EventHandler(this.VirtualMountDriveComboBox_SelectedIndexChanged);
            // 
            // ReadSpeedTrackBar
            // 
            this.ReadSpeedTrackBar.LargeChange = 1;
            resources.ApplyResources(this.ReadSpeedTrackBar, "ReadSpeedTrackBar");
            this.ReadSpeedTrackBar.Maximum = 6;
            this.ReadSpeedTrackBar.Name = "ReadSpeedTrackBar";
            this.ReadSpeedTrackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.ReadSpeedTrackBar.Value = 6;
            this.ReadSpeedTrackBar.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ReadSpeedTrackBar_KeyUp);
            this.ReadSpeedTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ReadSpeedTrackBar_MouseUp);
            // 
            // DriveInfoTextBox
            // 
            resources.ApplyResources(this.DriveInfoTextBox, "DriveInfoTextBox");
            this.DriveInfoTextBox.Name = "DriveInfoTextBox";
            this.DriveInfoTextBox.ReadOnly = true;
            // 
            // OptimizeTimeoutsCheckBox
            // 
            resources.ApplyResources(this.OptimizeTimeoutsCheckBox, "OptimizeTimeoutsCheckBox");
            this.OptimizeTimeoutsCheckBox.Name = "OptimizeTimeoutsCheckBox";
            this.toolTip1.SetToolTip(this.OptimizeTimeoutsCheckBox, resources.GetString("OptimizeTimeoutsCheckBox.ToolTip"));
            this.OptimizeTimeoutsCheckBox.UseVisualStyleBackColor = true;
            this.OptimizeTimeoutsCheckBox.CheckedChanged += new System.EventHandler(this.OptimizeTimeoutsCheckBox_CheckedChanged);
            // 
            // TurnOffReadRetriesCheckbox
            // 
            resources.ApplyResources(this.TurnOffReadRetriesCheckbox, "TurnOffReadRetriesCheckbox");
            this.TurnOffReadRetriesCheckbox.Name = "TurnOffReadRetriesCheckbox";
            this.toolTip1.SetToolTip(this.TurnOffReadRetriesCheckbox, resources.GetString("TurnOffReadRetriesCheckbox.ToolTip"));
            this.TurnOffReadRetriesCheckbox.UseVisualStyleBackColor = true;
            this.TurnOffReadRetriesCheckbox.CheckedChanged += new System.EventHandler(this.TurnOffReadRetriesCheckbox_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // DriveSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TurnOffReadRetriesCheckbox);
            this.Controls.Add(this.OptimizeTimeoutsCheckBox);
            this.Controls.Add(this.DriveInfoTextBox);
            this.Controls.Add(this.ReadSpeedTrackBar);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DriveSettingsForm";
            this.TopMost = true;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReadSpeedTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox OpticalDriveComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label OpticalDriveToUseLabel;
        private System.Windows.Forms.Label MountToUseLabel;
        private System.Windows.Forms.ComboBox VirtualMountDriveComboBox;
        private System.Windows.Forms.TrackBar ReadSpeedTrackBar;
        private System.Windows.Forms.TextBox DriveInfoTextBox;
        private System.Windows.Forms.CheckBox OptimizeTimeoutsCheckBox;
        private System.Windows.Forms.CheckBox TurnOffReadRetriesCheckbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
