/*
 * Helpers that drive the program's windows from the tests: they find controls by type and test,
 * open paths in the explorer tree, click buttons and pump the message loop while waiting. Settings
 * the program saves go under a random temporary folder, which ReadSaved searches.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyPhotoResize.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would, with settings in a folder of the test run.
    /// </summary>
    static class Ui
    {
        private static readonly string configHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        static Ui()
        {
            // Runs on first use of Ui, so only config paths the program works out after that use
            // fall under configHome, where .NET takes the user's config folder from
            // XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        }

        public static string ReadSaved(string fileName)
        {
            // Takes the first match at any depth; with none, indexing the empty array throws.
            return File.ReadAllText(Directory.GetFiles(configHome, fileName, SearchOption.AllDirectories)[0]);
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                // Depth first: a child is tested before its own descendants, which all come before
                // the next sibling.
                T found = child as T != null && match((T)child) ? (T)child : Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Expands the explorer step's tree from "/" down to path and returns its node.
        /// </summary>
        public static TreeNode Open(TreeView tree, string path)
        {
            TreeNode node = tree.Nodes.Cast<TreeNode>().First(root => root.Text == "/");
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each node is expanded before its children are searched for the next part; a part
                // with no matching child makes First throw InvalidOperationException.
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().First(child => child.Text == part);
            }
            return node;
        }

        public static void Click(Control parent, string text)
        {
            Find<Button>(parent, button => button.Text == text).PerformClick();
            Application.DoEvents();
        }

        public static void Next(Control parent)
        {
            Click(parent, "&Next >");
        }

        public static void WaitUntil(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException();
                }
                // Pumps messages so the form handles pending work while the condition is polled
                // every 10 ms, for up to 60 seconds.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
