// Stands in for CommonLibrary's finish step, which can't be had: written from its callers in src/.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// The last page: shows TargetFolder and opens it on a click. Its button raises ReInitApp so
    /// that the program can start over; Next (NextStep is null) closes the program.
    /// </summary>
    public class ucFinishStep : ucStep
    {
        private Label lblDone;
        private LinkLabel lnkFolder;
        private Button btnAgain;

        public event EventHandler ReInitApp;

        public string TargetFolder { get; set; }

        public ucFinishStep()
        {
            InitializeComponent();

            StepTitle = StringTranslator.Translate("Step 5 of 5: Finish");
            StepTitleDescription = StringTranslator.Translate("The photos are resized");
            StepBottomText = StringTranslator.Translate("Click Next to close the program");
            lblDone.Text = StringTranslator.Translate("The resized photos are in the folder:");
            btnAgain.Text = StringTranslator.Translate("Resize more photos");
        }

        public override void ShowStep()
        {
            lnkFolder.Text = TargetFolder;
            BtnsEnableChange(false, true);
            base.ShowStep();
        }

        private void lnkFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Mono's shell execute does not open folders; xdg-open does on Linux desktops.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + TargetFolder + "\"") { UseShellExecute = false });
            }
            else
            {
                Process.Start(TargetFolder);
            }
        }

        private void btnAgain_Click(object sender, EventArgs e)
        {
            if (ReInitApp != null)
            {
                ReInitApp(this, EventArgs.Empty);
            }
        }

        private void InitializeComponent()
        {
            this.lblDone = new Label();
            this.lnkFolder = new LinkLabel();
            this.btnAgain = new Button();
            this.SuspendLayout();
            // 
            // lblDone
            // 
            this.lblDone.AutoSize = true;
            this.lblDone.BackColor = Color.Transparent;
            this.lblDone.Location = new Point(10, 20);
            // 
            // lnkFolder
            // 
            this.lnkFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lnkFolder.BackColor = Color.Transparent;
            this.lnkFolder.Location = new Point(10, 44);
            this.lnkFolder.Size = new Size(560, 40);
            this.lnkFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkFolder_LinkClicked);
            // 
            // btnAgain
            // 
            this.btnAgain.AutoSize = true;
            this.btnAgain.Location = new Point(10, 100);
            this.btnAgain.Click += new EventHandler(this.btnAgain_Click);
            // 
            // ucFinishStep
            // 
            this.Controls.Add(this.lblDone);
            this.Controls.Add(this.lnkFolder);
            this.Controls.Add(this.btnAgain);
            this.Name = "ucFinishStep";
            this.Size = new Size(580, 400);
            this.ResumeLayout(false);
        }
    }
}
