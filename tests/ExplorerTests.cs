/*
 * Marks a folder, a file inside it and a file elsewhere in the explorer step's tree, then chooses
 * a target folder. It checks which files reach the progress step and what the target folder step
 * saved. The files hold only zero bytes, and their distinct lengths identify each one in the
 * progress step's list.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EasyPhotoResize.Components;
using Xunit;

namespace EasyPhotoResize.Tests
{
    public class ExplorerTests
    {
        /// <summary>
        /// Creates folder if needed, with a file of length zero bytes in it, and returns the
        /// folder, not the file.
        /// </summary>
        private static string Write(string folder, string name, int length)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, name), new byte[length]);
            return folder;
        }

        [Fact]
        public void MarkedFilesAndFoldersReachTheProgressStepOnceEachAndTheTargetFolderIsSaved()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string set = Path.Combine(root, "set");
            string other = Write(Path.Combine(root, "other"), "d.jpeg", 6);
            Write(set, "a.jpg", 3);
            Write(set, "b.JPG", 4);
            Write(set, "c.tif", 5);
            // notes.txt, .hidden.jpg and sub/e.jpg are absent from every expected list below.
            Write(set, "notes.txt", 7);
            Write(set, ".hidden.jpg", 8);
            Write(Path.Combine(set, "sub"), "e.jpg", 9);
            string target = Path.Combine(root, "out");
            Directory.CreateDirectory(target);

            using (MainForm form = new MainForm())
            {
                form.Show();
                Ui.Next(form);
                TreeView tree = Ui.Find<TreeView>(form, control => true);
                // a.jpg is marked both through its folder and by itself, yet it must reach the
                // progress step once.
                Ui.Open(tree, set).Checked = true;
                Ui.Open(tree, Path.Combine(set, "a.jpg")).Checked = true;
                Assert.Equal(new[] { "sub", "a.jpg", "b.JPG", "c.tif" }, Ui.Open(tree, set).Nodes.Cast<TreeNode>().Select(node => node.Text));
                Ui.Open(tree, Path.Combine(other, "d.jpeg")).Checked = true;

                Ui.Next(form);
                Ui.Find<RadioButton>(form, control => control.Text == "Save in this folder:").Checked = true;
                Ui.Find<TextBox>(form, control => true).Text = target;
                Ui.Next(form);
                // Leaves the resize settings step as it is, which opens the progress step.
                Ui.Next(form);

                ucProgressStep progress = (ucProgressStep)form.Wizard.CurrentStep;
                Assert.Equal(
                    new[] { other + "/d.jpeg .jpeg 6", set + "/a.jpg .jpg 3", set + "/b.JPG .JPG 4", set + "/c.tif .tif 5" },
                    progress.Files.Select(file => file.GetFullPath() + " " + file.Extension + " " + file.Length));
                Assert.Contains("<TargetFolder>" + target + "</TargetFolder>", Ui.ReadSaved("TargetFolderSettings.xml"));
                Assert.Contains("<SaveInTarget>true</SaveInTarget>", Ui.ReadSaved("TargetFolderSettings.xml"));
                // Lets the run end before the form is disposed.
                Ui.WaitUntil(() => progress.StepBottomText.StartsWith("Resizing is"));
            }
        }
    }
}
