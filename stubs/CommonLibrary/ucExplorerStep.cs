// Stands in for CommonLibrary's explorer step, which can't be had: written from its callers in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CommonLibrary.BaseClasses;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// A tree of the file system with check boxes, each folder filled when it is expanded. When the
    /// step is left, Files holds one T for each marked file and for each file in a marked folder
    /// that matches the filter ("*.jpg|*.tif", any letter case). The bool parameters keep their
    /// place in the signature; hidden folders and files show only with showHidden.
    /// </summary>
    public class ucExplorerStep<T> : ucStep where T : FileRecordBase, new()
    {
        private readonly string[] patterns;
        private readonly bool showHidden;
        private TreeView tvFiles;

        public List<T> Files { get; private set; }

        public ucExplorerStep(bool showFiles, bool showHidden, string filter, bool singleSelection)
        {
            InitializeComponent();

            patterns = filter.Split('|');
            this.showHidden = showHidden;
            Files = new List<T>();
            StepTitle = StringTranslator.Translate("Step 1 of 5: Photos");
            StepBottomText = StringTranslator.Translate("Click Next to continue...");

            AddFolderNode(tvFiles.Nodes, new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)), true);
            foreach (string drive in Directory.GetLogicalDrives())
            {
                AddFolderNode(tvFiles.Nodes, new DirectoryInfo(drive), true);
            }

            BeforeStepChange += new BeforeStepChangeEventHandler(ucExplorerStep_BeforeStepChange);
        }

        private bool Matches(string fileName)
        {
            foreach (string pattern in patterns)
            {
                if (fileName.EndsWith(pattern.TrimStart('*'), StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsShown(FileSystemInfo item)
        {
            return showHidden || (item.Attributes & FileAttributes.Hidden) == 0;
        }

        private static void AddFolderNode(TreeNodeCollection nodes, DirectoryInfo folder, bool fullName)
        {
            TreeNode node = nodes.Add(fullName ? folder.FullName : folder.Name);
            node.Tag = folder;
            // A placeholder child gives the node its expand box until it is filled.
            node.Nodes.Add(string.Empty);
        }

        private void tvFiles_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            DirectoryInfo folder = (DirectoryInfo)e.Node.Tag;
            if (e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
            {
                return;
            }
            e.Node.Nodes.Clear();
            try
            {
                DirectoryInfo[] folders = folder.GetDirectories();
                Array.Sort(folders, (a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
                foreach (DirectoryInfo child in folders)
                {
                    if (IsShown(child))
                    {
                        AddFolderNode(e.Node.Nodes, child, false);
                    }
                }
                foreach (FileInfo file in MatchingFiles(folder))
                {
                    e.Node.Nodes.Add(file.Name).Tag = file;
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A folder the user may not read is shown empty.
            }
        }

        private List<FileInfo> MatchingFiles(DirectoryInfo folder)
        {
            List<FileInfo> files = new List<FileInfo>(folder.GetFiles());
            files.RemoveAll(file => !IsShown(file) || !Matches(file.Name));
            files.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
            return files;
        }

        private void ucExplorerStep_BeforeStepChange(ucStep step, bool next, ref bool cancel)
        {
            List<T> files = new List<T>();
            CollectMarked(tvFiles.Nodes, files, new HashSet<string>());
            Files = files;
        }

        private void CollectMarked(TreeNodeCollection nodes, List<T> files, HashSet<string> added)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Tag is FileInfo)
                {
                    AddFile((FileInfo)node.Tag, files, added);
                }
                else if (node.Checked && node.Tag is DirectoryInfo)
                {
                    foreach (FileInfo file in MatchingFiles((DirectoryInfo)node.Tag))
                    {
                        AddFile(file, files, added);
                    }
                }
                CollectMarked(node.Nodes, files, added);
            }
        }

        private static void AddFile(FileInfo file, List<T> files, HashSet<string> added)
        {
            if (added.Add(file.FullName))
            {
                files.Add(new T { Name = file.Name, Path = file.DirectoryName, Length = file.Length, Extension = file.Extension });
            }
        }

        private void InitializeComponent()
        {
            this.tvFiles = new TreeView();
            this.SuspendLayout();
            // 
            // tvFiles
            // 
            this.tvFiles.CheckBoxes = true;
            this.tvFiles.Dock = DockStyle.Fill;
            this.tvFiles.BeforeExpand += new TreeViewCancelEventHandler(this.tvFiles_BeforeExpand);
            // 
            // ucExplorerStep
            // 
            this.Controls.Add(this.tvFiles);
            this.Name = "ucExplorerStep";
            this.ResumeLayout(false);
        }
    }
}
