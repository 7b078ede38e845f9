/*
 * Opens the main window with the loaded configuration and checks its first state, then clicks the
 * folder button and expects the folder-select panel in pnlMain, with a tree whose root node has
 * the path "/". Each DoEvents lets queued window messages run before the controls are read.
 */
using System.Linq;
using System.Windows.Forms;
using ExtendTreeView.Folder;
using SinsuiTool.Config;
using SinsuiTool.View;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Searches all descendants of root; Single fails the test when the name is missing or
        /// occurs twice.
        /// </summary>
        static Control Find(Control root, string name) => root.Controls.Find(name, true).Single();

        [Fact]
        public void MainWindow_OpensAndShowsTheFolderTree()
        {
            TestUtil.LoadConfig();
            using (var form = new frmMain())
            {
                form.Show();
                Application.DoEvents();
                var select = (Button)Find(form, "btnSelectFolder");
                Assert.True(select.Enabled);
                Assert.False(Find(form, "btnCheckFormat").Enabled);
                Assert.NotNull(form.Icon);

                select.PerformClick();
                Application.DoEvents();

                var panel = form.Controls.Find("pnlMain", true).Single().Controls.OfType<SinsuiTool.View.Control.ucFolderSelect>().Single();
                Assert.True(panel.Visible);
                var tree = panel.Controls.Find("pnlFolderTree", true).Single().Controls.OfType<FolderTreeView>().Single();
                Assert.Contains(tree.Nodes.OfType<FolderTreeNode>(), n => n.FullFolderPath == "/");
            }
        }
    }
}
