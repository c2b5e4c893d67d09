/*
 * Lays out a module window with a TreeView on the left and a panel on the right. In the tree, bold
 * group nodes hold item nodes whose Tag is either a Control page or an Action. FormNavigation
 * wraps one TreeNodeCollection: the root wrapper in Navigation adds groups, and each group's
 * wrapper adds items, registering their icons through AddIcon. Clicking an item either swaps its
 * page into the panel or runs its action. On load the tree is expanded and the first page item
 * found is opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    /// <summary>
    /// Base of the main window's modules: a navigation list of groups on the left whose page items
    /// show a page on the right and whose action items run an action.
    /// </summary>
    public class ModuleForm : FormBaseEx
    {
        private readonly TreeView navigationTree;
        private readonly Panel pagePanel;

        public FormNavigation Navigation { get; }

        public ModuleForm()
        {
            pagePanel = new Panel { Dock = DockStyle.Fill };
            navigationTree = new TreeView
            {
                Dock = DockStyle.Left,
                Width = 240,
                BorderStyle = BorderStyle.None,
                FullRowSelect = true,
                ShowLines = false,
                ShowPlusMinus = false,
                ShowRootLines = false,
                HideSelection = false,
                ItemHeight = 24,
                ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) }
            };
            navigationTree.NodeMouseClick += (sender, e) => Open(e.Node);
            // Cancelling every collapse keeps all groups open, even on a double-click.
            navigationTree.BeforeCollapse += (sender, e) => e.Cancel = true;
            // The Fill panel is added before the left-docked tree, so docking gives the tree its
            // 240 px first and the panel takes the remaining space.
            Controls.Add(pagePanel);
            Controls.Add(navigationTree);
            // The root wrapper: its Add(text) creates the top-level groups.
            Navigation = new FormNavigation(this, navigationTree.Nodes);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Items are added before the form shows, so expanding here opens every group added by
            // then.
            navigationTree.ExpandAll();
            // The first page is shown when the module opens.
            foreach (TreeNode group in navigationTree.Nodes)
                foreach (TreeNode item in group.Nodes)
                    if (item.Tag is Control)
                    {
                        // Only groups and their direct items are searched; if no item holds a
                        // page, the panel stays empty.
                        Open(item);
                        return;
                    }
        }

        /// <summary>
        /// Returns -1 for no icon; otherwise it appends the image and returns its index. Every call
        /// appends, so the same image passed twice gets two indices.
        /// </summary>
        internal int AddIcon(Image icon)
        {
            if (icon == null) return -1;
            navigationTree.ImageList.Images.Add(icon);
            return navigationTree.ImageList.Images.Count - 1;
        }

        /// <summary>
        /// A page is docked to fill the panel and replaces whatever was shown; Clear only removes
        /// the old page, so it can be shown again later. Suspending layout makes the swap lay out
        /// once.
        /// </summary>
        private void Open(TreeNode node)
        {
            if (node.Tag is Control page)
            {
                navigationTree.SelectedNode = node;
                pagePanel.SuspendLayout();
                pagePanel.Controls.Clear();
                page.Dock = DockStyle.Fill;
                pagePanel.Controls.Add(page);
                pagePanel.ResumeLayout();
            }
            else if (node.Tag is Action action)
            {
                action();
            }
        }
    }

    /// <summary>
    /// A group of a module's navigation (or, for Navigation itself, the list of groups).
    /// </summary>
    public class FormNavigation
    {
        private readonly ModuleForm form;
        private readonly TreeNodeCollection nodes;

        internal FormNavigation(ModuleForm form, TreeNodeCollection nodes)
        {
            this.form = form;
            this.nodes = nodes;
        }

        /// <summary>
        /// Adds a group and returns it.
        /// </summary>
        public FormNavigation Add(string text)
        {
            TreeNode node = nodes.Add(text);
            // Groups get a bold copy of the form's current font.
            node.NodeFont = new Font(ThemeFont, FontStyle.Bold);
            // The returned wrapper adds to this group's child nodes, so items go under the group.
            return new FormNavigation(form, node.Nodes);
        }

        public void Add(string text, Control page, Image icon)
        {
            // The cast to object picks the private overload instead of calling this one again.
            Add(text, (object)page, icon, FormNavigationItemType.Page);
        }

        public void Add(string text, Action action)
        {
            Add(text, (object)action, null, FormNavigationItemType.Action);
        }

        private void Add(string text, object tag, Image icon, FormNavigationItemType type)
        {
            // A null icon gives index -1 for the node.
            int image = form.AddIcon(icon);
            TreeNode node = nodes.Add(text);
            node.Tag = tag;
            node.ImageIndex = node.SelectedImageIndex = image;
            // Action items are coloured so they stand apart from page items.
            if (type == FormNavigationItemType.Action)
                node.ForeColor = SystemColors.HotTrack;
        }

        private Font ThemeFont => form.Font;
    }
}
