/*
 * Runs the resize on JPEG files written into temporary folders and checks the output sizes and the
 * white border. It also checks how an unreadable file and a name already taken in the target are
 * handled, and what stopping a run and running again do. The last test sets values on the object
 * Settings.GetSettings returns and calls ResizeImage directly.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary.Components.Steps;
using EasyPhotoResize.Components;
using Xunit;

namespace EasyPhotoResize.Tests
{
    public class RunTests
    {
        private static string NewFolder()
        {
            // A new folder with a random name under the temp path; its full path is returned.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// Writes an all-black JPEG of the given pixel size, so a white border shows up against it.
        /// </summary>
        private static void Photo(string folder, string name, int width, int height)
        {
            using (Bitmap photo = new Bitmap(width, height))
            {
                using (Graphics graphics = Graphics.FromImage(photo))
                {
                    graphics.Clear(Color.Black);
                }
                photo.Save(Path.Combine(folder, name), ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Marks the folder in the explorer step and leaves the target folder step with the given
        /// choice; ends on the resize settings step.
        /// </summary>
        private static void ChooseFilesAndTarget(MainForm form, string source, string target)
        {
            form.Show();
            Ui.Next(form);
            Ui.Open(Ui.Find<TreeView>(form, control => true), source).Checked = true;
            Ui.Next(form);
            // A null target picks saving beside the source photos and leaves the folder box empty.
            Ui.Find<RadioButton>(form, control => control.Text == (target == null ? "Save beside the source photos" : "Save in this folder:")).Checked = true;
            Ui.Find<TextBox>(form, control => true).Text = target ?? string.Empty;
            Ui.Next(form);
        }

        [Fact]
        public void RunResizesIntoTheTargetFolderWithoutOverwritingAndFinishStartsOver()
        {
            string source = NewFolder();
            Photo(source, "land.jpg", 3000, 2001);
            Photo(source, "portrait.jpg", 1200, 1600);
            // This file is not an image, so it must fail without stopping the run for the other
            // two.
            File.WriteAllText(Path.Combine(source, "broken.jpg"), "no image");
            string target = NewFolder();
            // Takes the name land.jpg in the target; the run must leave it as it is and write
            // land_1.jpg instead.
            File.WriteAllText(Path.Combine(target, "land.jpg"), "kept");

            using (MainForm form = new MainForm())
            {
                ChooseFilesAndTarget(form, source, target);
                Ui.Find<RadioButton>(form, control => control.Name == "rbAbsoluteSize").Checked = true;
                Ui.Find<NumericUpDown>(form, control => control.Name == "nudMaxSize").Value = 800;
                Ui.Find<NumericUpDown>(form, control => control.Name == "nudBorder").Value = 10;
                Ui.Next(form);

                ucProgressStep progress = (ucProgressStep)form.Wizard.CurrentStep;
                Ui.WaitUntil(() => progress.StepBottomText == "Resizing is Completed. Click Next to continue...");
                Assert.False(Ui.Find<Button>(form, button => button.Text == "< &Back").Enabled);
                Assert.True(Ui.Find<Button>(form, button => button.Text == "&Next >").Enabled);

                ucProgressStep.FileItem broken = progress.Files.Single(file => file.Name == "broken.jpg");
                Assert.Equal(1, broken.ImgIndex);
                Assert.Contains(broken.Status, Ui.ReadSaved("log.txt"));
                Assert.Equal(new[] { "Success", "Success" }, progress.Files.Where(file => file != broken).Select(file => file.Status));

                Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "land.jpg")));
                using (Bitmap land = new Bitmap(Path.Combine(target, "land_1.jpg")))
                using (Bitmap portrait = new Bitmap(Path.Combine(target, "portrait.jpg")))
                {
                    // Scaling 3000 x 2001 to a longer side of 800 gives a height of 2001 * 800 /
                    // 3000 = 533.6, expected as 534; 1200 x 1600 gives 600 x 800.
                    Assert.Equal(new Size(800, 534), land.Size);
                    Assert.Equal(new Size(600, 800), portrait.Size);
                    // (5, 5) lies inside the 10-pixel border and must be near white, while the
                    // centre (400, 267) keeps the black photo.
                    Assert.True(land.GetPixel(5, 5).GetBrightness() > 0.9f);
                    Assert.True(land.GetPixel(400, 267).GetBrightness() < 0.1f);
                }

                // Shown again, the step counts the next run from the start.
                progress.ShowStep();
                Ui.WaitUntil(() => progress.StepBottomText == "Resizing is Completed. Click Next to continue...");
                // Three files in this run give 3 of 3, and land_1.jpg, left by the first run,
                // pushes the new copy to land_2.jpg.
                Assert.Equal("3 of 3", Ui.Find<Label>(form, control => control.Name == "lblProgress").Text);
                Assert.True(File.Exists(Path.Combine(target, "land_2.jpg")));

                Ui.Next(form);
                // The finish step links to the target folder with a trailing slash.
                Assert.Equal(target + "/", Ui.Find<LinkLabel>(form, control => true).Text);
                Ui.Click(form, "Resize more photos");
                Assert.IsType<ucWelcomeStep>(form.Wizard.CurrentStep);
            }
        }

        [Fact]
        public void StopFinishesTheFileInProgressAndCancelsTheNext()
        {
            string source = NewFolder();
            for (int i = 0; i < 6; i++)
            {
                Photo(source, "p" + i + ".jpg", 3000, 2000);
            }
            // With confirmation on, Stop asks in a modal message box first.
            Settings.GetSettings().ConfirmProgressCancel = false;

            using (MainForm form = new MainForm())
            {
                ChooseFilesAndTarget(form, source, null);
                Ui.Next(form);
                ucProgressStep progress = (ucProgressStep)form.Wizard.CurrentStep;
                Ui.Click(form, "&Stop");
                Ui.WaitUntil(() => progress.StepBottomText.StartsWith("Resizing is"));

                Assert.Equal("Resizing is Cancelled. Click Next to continue...", progress.StepBottomText);
                string[] statuses = progress.Files.Select(file => file.Status).ToArray();
                int canceled = System.Array.IndexOf(statuses, "Canceled");
                // At least one file finishes before the stop, and the first Canceled file splits
                // Success before it from Wait after it.
                Assert.True(canceled > 0);
                Assert.All(statuses.Take(canceled), status => Assert.Equal("Success", status));
                Assert.All(statuses.Skip(canceled + 1), status => Assert.Equal("Wait", status));
                // Saved beside the source, p0.jpg's copy is named p0_1.jpg because p0.jpg already
                // exists there.
                Assert.True(File.Exists(Path.Combine(source, "p0_1.jpg")));
            }
            // Restores confirmation for the tests that follow, which share the settings object.
            Settings.GetSettings().ConfirmProgressCancel = true;
        }

        [Fact]
        public void ResizeImageSetsTheLongerSideOrThePercentageAndDrawsInsideTheBorder()
        {
            Settings settings = Settings.GetSettings();
            settings.AbsoluteSize = true;
            settings.MaxSize = 800;
            settings.Border = 0;
            // MaxSize bounds the longer side, whichever side that is; the border does not change
            // the size, as the framed case below shows.
            Assert.Equal(new Size(800, 534), ucProgressStep.ResizeImage(new Bitmap(3000, 2001)).Size);
            Assert.Equal(new Size(600, 800), ucProgressStep.ResizeImage(new Bitmap(1200, 1600)).Size);

            settings.AbsoluteSize = false;
            settings.Percentage = 50;
            // 50% of 1001 x 601 is 500.5 x 300.5, expected as 500 x 300.
            Assert.Equal(new Size(500, 300), ucProgressStep.ResizeImage(new Bitmap(1001, 601)).Size);

            settings.Border = 10;
            Bitmap black = new Bitmap(100, 60);
            using (Graphics graphics = Graphics.FromImage(black))
            {
                graphics.Clear(Color.Black);
            }
            Bitmap framed = ucProgressStep.ResizeImage(black);
            // At 50% the 100 x 60 picture becomes 50 x 30 whatever the border; the border is drawn
            // inside it, so (5, 5) is pure white and the centre (25, 15) stays black.
            Assert.Equal(new Size(50, 30), framed.Size);
            Assert.Equal(Color.White.ToArgb(), framed.GetPixel(5, 5).ToArgb());
            Assert.True(framed.GetPixel(25, 15).GetBrightness() < 0.1f);
        }
    }
}
