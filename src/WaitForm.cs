/*
 * Fixed window without a close box, showing the emulator set-up wait message.
 */
using System.Windows.Forms;

namespace WinSeediForms {
    public class WaitForm : Form {
        private Label label1;

        public WaitForm() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Name = "label1";
            this.label1.Text = "Please wait, downloading and setting up emulators...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitForm
            // 
            this.ClientSize = new System.Drawing.Size(420, 120);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "WaitForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Auto-Setup";
            this.ResumeLayout(false);
        }
    }
}
