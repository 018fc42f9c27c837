// Stands in for CommonLibrary's target folder step, which can't be had: written from its callers in src/.
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonLibrary.BaseClasses;

namespace CommonLibrary.Components.Steps
{
    public class TargetFolderSettings : BaseSettings<TargetFolderSettings>
    {
        public string TargetFolder { get; set; }
        public bool SaveInTarget { get; set; }

        public TargetFolderSettings()
            : base(string.Empty)
        {
        }
    }

    /// <summary>
    /// The user saves beside the source files or in a folder, typed or picked; the choice is saved
    /// to TargetFolderSettings when the step is left. The bool parameters keep their place in the
    /// signature; only the values that the program passes are served.
    /// </summary>
    public class ucTargetFolderStep : ucStep
    {
        private RadioButton rbBesideSource;
        private RadioButton rbInFolder;
        private TextBox txtFolder;
        private Button btnBrowse;

        public ucTargetFolderStep(bool showBesideSource, bool createSubfolder)
        {
            InitializeComponent();

            StepTitle = StringTranslator.Translate("Step 2 of 5: Target folder");
            StepTitleDescription = StringTranslator.Translate("Choose where the resized photos are saved");
            StepBottomText = StringTranslator.Translate("Click Next to continue...");
            rbBesideSource.Text = StringTranslator.Translate("Save beside the source photos");
            rbInFolder.Text = StringTranslator.Translate("Save in this folder:");
            btnBrowse.Text = StringTranslator.Translate("Browse...");

            BeforeStepChange += new BeforeStepChangeEventHandler(ucTargetFolderStep_BeforeStepChange);
        }

        public override void ShowStep()
        {
            TargetFolderSettings settings = TargetFolderSettings.GetSettings();
            rbInFolder.Checked = settings.SaveInTarget;
            rbBesideSource.Checked = !settings.SaveInTarget;
            txtFolder.Text = settings.TargetFolder;
            base.ShowStep();
        }

        private void ucTargetFolderStep_BeforeStepChange(ucStep step, bool next, ref bool cancel)
        {
            TargetFolderSettings settings = TargetFolderSettings.GetSettings();
            settings.SaveInTarget = rbInFolder.Checked;
            settings.TargetFolder = txtFolder.Text;
            settings.Save();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = txtFolder.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtFolder.Text = dialog.SelectedPath;
                    rbInFolder.Checked = true;
                }
            }
        }

        private void InitializeComponent()
        {
            this.rbBesideSource = new RadioButton();
            this.rbInFolder = new RadioButton();
            this.txtFolder = new TextBox();
            this.btnBrowse = new Button();
            this.SuspendLayout();
            // 
            // rbBesideSource
            // 
            this.rbBesideSource.AutoSize = true;
            this.rbBesideSource.BackColor = Color.Transparent;
            this.rbBesideSource.Location = new Point(10, 20);
            // 
            // rbInFolder
            // 
            this.rbInFolder.AutoSize = true;
            this.rbInFolder.BackColor = Color.Transparent;
            this.rbInFolder.Location = new Point(10, 56);
            // 
            // txtFolder
            // 
            this.txtFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFolder.Location = new Point(28, 82);
            this.txtFolder.Size = new Size(430, 20);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Location = new Point(464, 80);
            this.btnBrowse.Size = new Size(90, 24);
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // ucTargetFolderStep
            // 
            this.Controls.Add(this.rbBesideSource);
            this.Controls.Add(this.rbInFolder);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnBrowse);
            this.Name = "ucTargetFolderStep";
            this.Size = new Size(580, 400);
            this.ResumeLayout(false);
        }
    }
}
