/*
 * Walks the wizard forward and back with Next and Back. It then checks that leaving the resize
 * settings step writes its border to Settings.xml.
 */
using System.Windows.Forms;
using CommonLibrary.Components.Steps;
using EasyPhotoResize.Components;
using Xunit;

namespace EasyPhotoResize.Tests
{
    public class WizardTests
    {
        [Fact]
        public void NextWalksTheStepsAndLeavingResizeSettingsSavesThem()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Ui.Next(form);
                Ui.Next(form);
                // The welcome, explorer and target folder steps are left in turn, with no choice
                // made on any of them.
                Ui.Next(form);
                Assert.IsType<ucResizeSettingsStep>(form.Wizard.CurrentStep);
                Ui.Click(form, "< &Back");
                Assert.IsType<ucTargetFolderStep>(form.Wizard.CurrentStep);
                Ui.Next(form);

                Ui.Find<NumericUpDown>(form, control => control.Name == "nudBorder").Value = 12;
                Ui.Next(form);

                Assert.IsType<ucProgressStep>(form.Wizard.CurrentStep);
                Assert.Contains("<Border>12</Border>", Ui.ReadSaved("Settings.xml"));
                // Lets the run end before the form is disposed.
                Ui.WaitUntil(() => form.Wizard.CurrentStep.StepBottomText.StartsWith("Resizing is"));
            }
        }
    }
}
