/*
 * A folder tree control. Init lists the drives as root nodes. Each node starts with a single
 * placeholder child so the expand sign shows, and its real subfolders replace that placeholder the
 * first time it is about to expand. SelectNode walks a path down from its drive, expanding each
 * level so its children get loaded. After each selection of a folder node, NodeSelected is raised
 * with that node.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ExtendTreeView.Folder
{
    /// <summary>
    /// The machine's folders as a tree. A node's subfolders are read when it is first opened.
    /// </summary>
    public class FolderTreeView : TreeView
    {
        public delegate void FolderTreeViewHandler(object sender, FolderTreeViewArgs e);

        /// <summary>
        /// ノード選択時に発生する
        /// </summary>
        public event FolderTreeViewHandler NodeSelected;

        /// <summary>
        /// This hides the base property. The getter returns null when the selected node is not a
        /// FolderTreeNode, such as the placeholder child.
        /// </summary>
        public new FolderTreeNode SelectedNode
        {
            get { return base.SelectedNode as FolderTreeNode; }
            set { base.SelectedNode = value; }
        }

        public FolderTreeView()
        {
            // Keeps the selected folder highlighted when the control loses focus.
            this.HideSelection = false;
        }

        /// <summary>
        /// ドライブ（ルートフォルダ）を読み込む
        /// </summary>
        public void Init()
        {
            // Stops redrawing while the drive nodes are rebuilt.
            this.BeginUpdate();
            this.Nodes.Clear();
            foreach (string drive in Directory.GetLogicalDrives())
            {
                this.Nodes.Add(new FolderTreeNode(drive, drive));
            }
            this.EndUpdate();
        }

        /// <summary>
        /// 指定フォルダまでツリーを開いて選択する
        /// </summary>
        public void SelectNode(string path)
        {
            // Empty or missing paths are ignored and the selection stays as it was.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return;
            }
            // Normalises to a full path without trailing separators, so "C:\Data\" becomes
            // "C:\Data" before it is split.
            path = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string root = Path.GetPathRoot(path);
            // The drive root is matched without regard to case against the paths that Init took
            // from GetLogicalDrives.
            FolderTreeNode node = this.Nodes.OfType<FolderTreeNode>()
                .FirstOrDefault(n => string.Equals(n.FullFolderPath, root, StringComparison.OrdinalIgnoreCase));
            if (node == null)
            {
                return;
            }
            foreach (string name in path.Substring(root.Length).Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Expanding runs OnBeforeExpand, which loads the children before they are
                // searched.
                node.Expand();
                // An exact-case name match is tried first, then a case-insensitive one.
                FolderTreeNode child = node.Nodes.OfType<FolderTreeNode>().FirstOrDefault(n => n.Text == name)
                    ?? node.Nodes.OfType<FolderTreeNode>().FirstOrDefault(n => string.Equals(n.Text, name, StringComparison.OrdinalIgnoreCase));
                if (child == null)
                {
                    // Stops at the first segment not found, so the deepest folder reached is the
                    // one selected.
                    break;
                }
                node = child;
            }
            this.SelectedNode = node;
            node.EnsureVisible();
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            (e.Node as FolderTreeNode)?.LoadChildren();
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // The event is skipped when the selection is not a FolderTreeNode.
            if (this.SelectedNode != null)
            {
                this.NodeSelected?.Invoke(this, new FolderTreeViewArgs(this.SelectedNode));
            }
        }
    }

    /// <summary>
    /// フォルダノード
    /// </summary>
    public class FolderTreeNode : TreeNode
    {
        public string FullFolderPath { get; private set; }

        /// <summary>
        /// Set on the first load. Later expands keep that first list, even if folders on disk have
        /// changed since.
        /// </summary>
        private bool loaded;

        public FolderTreeNode(string text, string fullFolderPath) : base(text)
        {
            this.FullFolderPath = fullFolderPath;
            // 展開記号を出すための仮ノード
            this.Nodes.Add(new TreeNode());
        }

        internal void LoadChildren()
        {
            if (this.loaded)
            {
                return;
            }
            // Set before reading, so a failed read is not retried on the next expand.
            this.loaded = true;
            // Removes the placeholder child added in the constructor.
            this.Nodes.Clear();
            // On access or IO errors the node is left with no children. The placeholder is already
            // gone, so no expand sign remains.
            try
            {
                // Subfolders are listed sorted by name, without regard to case.
                foreach (string dir in Directory.GetDirectories(this.FullFolderPath).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    this.Nodes.Add(new FolderTreeNode(Path.GetFileName(dir), dir));
                }
            }
            catch (UnauthorizedAccessException)
            {
                // 参照できないフォルダは子を持たないものとする
            }
            catch (IOException)
            {
            }
        }
    }

    public class FolderTreeViewArgs : EventArgs
    {
        public FolderTreeNode SelectedNode { get; private set; }

        public FolderTreeViewArgs(FolderTreeNode node)
        {
            this.SelectedNode = node;
        }
    }
}
