/*
 * Sets up the photo resize wizard: six steps are created, chained through their NextStep types and
 * added in order as welcome, file selection, target folder, resize settings, progress and finish.
 * Two handlers pass data between steps: the selected files go to the progress step when the
 * explorer step is left, and the last output folder goes to the finish step when it loads.
 * Restarting from the finish step runs Init again, which clears the wizard and builds fresh steps.
 */
using System;
using System.Windows.Forms;
using CommonLibrary.BaseForms;
using CommonLibrary.Components.Steps;
using EasyPhotoResize.Components;
using System.Drawing;
using CommonLibrary.Forms;

namespace EasyPhotoResize
{
    public class MainForm : BaseWizardForm
    {
        ucWelcomeStep welcomeStep;
        ucExplorerStep<EasyPhotoResize.Components.ucProgressStep.FileItem> explorerStep;
        ucTargetFolderStep targetfolderStep;
        ucResizeSettingsStep resizesettingsStep;
        ucProgressStep progressStep;
        ucFinishStep finishStep;

        private System.ComponentModel.IContainer components = null;

        public MainForm()
        {
            InitializeComponent();

            ProgrammSettigsType = ProjectSettingsType.Global;

            Init();
        }

        private void Init()
        {
            welcomeStep = new ucWelcomeStep();
            welcomeStep.NextStep = typeof(ucExplorerStep<EasyPhotoResize.Components.ucProgressStep.FileItem>);

            // The filter string lists the file patterns offered for selection.
            explorerStep = new ucExplorerStep<EasyPhotoResize.Components.ucProgressStep.FileItem>(true, false, "*.jpg|*.jpeg|*.exif|*.tiff|*.tif", false);
            explorerStep.StepTitleDescription = StringTranslator.Translate("Mark the files or folders with photos (JPG,TIFF,EXIF)");
            explorerStep.NextStep = typeof(ucTargetFolderStep);
            explorerStep.AfterStepChange += new ucStep.AfterStepChangeEventHandler(explorerStep_AfterStepChange);

            targetfolderStep = new ucTargetFolderStep(true, false);
            targetfolderStep.NextStep = typeof(ucResizeSettingsStep);

            resizesettingsStep = new ucResizeSettingsStep();
            resizesettingsStep.NextStep = typeof(ucProgressStep);
            resizesettingsStep.StepBottomText = StringTranslator.Translate("Click Next to continue...");
            resizesettingsStep.StepTitle = StringTranslator.Translate("Step 3 of 5: Resize settings");
            
            progressStep = new ucProgressStep();
            progressStep.NextStep = typeof(ucFinishStep);
            progressStep.StepTitle = StringTranslator.Translate("Step 4 of 5: Correction");
            progressStep.StepBottomText = StringTranslator.Translate("Click Next to continue...");

            finishStep = new ucFinishStep();
            finishStep.ReInitApp += new EventHandler(finishStep_ReInitApp);
            finishStep.OnLoadStep += new ucStep.OnLoadStepEventHandler(finishStep_OnLoadStep);
            
            Wizard.Clear();

            Wizard.AddStep(welcomeStep);
            Wizard.AddStep(explorerStep);
            Wizard.AddStep(targetfolderStep);
            Wizard.AddStep(resizesettingsStep);
            Wizard.AddStep(progressStep);
            Wizard.AddStep(finishStep);
        }

        /// <summary>
        /// Runs on every step change away from the explorer step, in either direction, since the
        /// next flag is not checked, so the progress step always receives the latest selection.
        /// </summary>
        private void explorerStep_AfterStepChange(ucStep step, bool next)
        {
            progressStep.Files = explorerStep.Files;
        }

        private void finishStep_OnLoadStep(ucStep step)
        {
            string lastFolder = progressStep.LastFolder;
            // Falls back to the configured target folder when no output name has been built yet,
            // for example when no file was processed.
            finishStep.TargetFolder = string.IsNullOrEmpty(lastFolder) ? TargetFolderSettings.GetSettings().TargetFolder : lastFolder;
        }

        private void finishStep_ReInitApp(object sender, EventArgs e)
        {
            Init();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.SuspendLayout();
            // 
            // Wizard
            // 
            this.Wizard.LeftSplashBottomBackGround = Color.Black;
            this.Wizard.LeftSplashImageCenter = EasyPhotoResize.Properties.Resources.center;
            this.Wizard.LeftSplashImageTop = EasyPhotoResize.Properties.Resources.top;
            this.Wizard.LeftSplashTopBackGround = Color.Black;
            this.Wizard.Size = new Size(784, 562);
            this.Wizard.StepControlBackgroundImage = EasyPhotoResize.Properties.Resources.paper_fibers_white;
            this.Wizard.StepHeadBackgroundImage = EasyPhotoResize.Properties.Resources.paper_fibers_white;
            this.Wizard.StepHeaderBorderColor = Color.Silver;
            this.Wizard.StepHeadTextColor = Color.Gray;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 562);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(800, 600);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Easy Photo Resize";
            this.ResumeLayout(false);
        }
    }
}
