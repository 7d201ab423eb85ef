// Stand-in for Syncfusion's TreeViewAdv, TreeNodeAdv and TreeNodeAdvCollection: a TreeView with
// check boxes shown only on nodes whose ShowCheckBox is set, coloured node text, and a Root node
// whose children are the top-level nodes.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public partial class TreeViewAdv : TreeView, ISupportInitialize
    {
        public TreeViewAdv() { Root = new TreeNodeAdv(new TreeNodeAdvCollection(base.Nodes)); }

        /// <summary>Not in the tree itself: its Nodes are the top-level nodes.</summary>
        public TreeNodeAdv Root { get; }
        public new TreeNodeAdvCollection Nodes { get { return Root.Nodes; } }
        public bool ShowCheckBoxes { get { return CheckBoxes; } set { CheckBoxes = value; } }
        public Label HelpTextControl { get; } = new Label();
        public Label ToolTipControl { get; } = new Label();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            var node = e.Node as TreeNodeAdv;
            if (node != null && !node.ShowCheckBox && e.Action != TreeViewAction.Unknown) e.Cancel = true;
            base.OnBeforeCheck(e);
        }
    }

    public partial class TreeNodeAdv : TreeNode
    {
        private readonly TreeNodeAdvCollection nodes;

        public TreeNodeAdv(string text) : base(text) { nodes = new TreeNodeAdvCollection(base.Nodes); }
        internal TreeNodeAdv(TreeNodeAdvCollection nodes) { this.nodes = nodes; }

        public new TreeNodeAdvCollection Nodes { get { return nodes; } }
        public new TreeNodeAdv FirstNode { get { return nodes.Count > 0 ? nodes[0] : null; } }
        public new TreeNodeAdv NextNode { get { return base.NextNode as TreeNodeAdv; } }
        public bool ShowCheckBox { get; set; } = true;
        public Color TextColor { get { return ForeColor; } set { ForeColor = value; } }
    }

    public partial class TreeNodeAdvCollection
    {
        private readonly TreeNodeCollection inner;

        internal TreeNodeAdvCollection(TreeNodeCollection inner) { this.inner = inner; }

        public int Count { get { return inner.Count; } }
        public TreeNodeAdv this[int index] { get { return (TreeNodeAdv)inner[index]; } }
        public int Add(TreeNodeAdv node) { return inner.Add(node); }
        public void Clear() { inner.Clear(); }
    }
}
