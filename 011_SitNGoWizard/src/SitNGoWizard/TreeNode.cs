/*
 * Maintains a general tree in which each node links to its parent, its first child, and its
 * previous and next siblings. Children form a doubly linked sibling chain, and the add and remove
 * methods keep those links consistent. The enumerator walks depth-first in preorder from the node
 * it was created on, then continues through that node's later siblings and its ancestors' later
 * siblings. So enumerating a non-root node visits the rest of the tree after it, not just its
 * subtree. Level, IndexOf, ID, ChildCount and Root are recomputed by walking the links on every
 * access.
 */
using System.Collections;


namespace SitNGoWizard
{
    public class TreeNode : IEnumerable
    {
        #region Properties

        private TreeNode _mParent;

        private TreeNode _mPreviousSibling;

        private TreeNode _mNextSibling;

        private TreeNode _mFirstChild;
        #endregion

        #region Constructors
        public TreeNode()
        {
            _mParent = null;
            _mPreviousSibling = null;
            _mNextSibling = null;
            _mFirstChild = null;
        }
        #endregion

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return (IEnumerator)new Enumerator(this);
        }
        #endregion

        #region IEnumerator struct
        /// <summary>
        /// Holds only the start node and the current position. A null current means the walk has
        /// not started.
        /// </summary>
        public struct Enumerator : IEnumerator
        {
            private TreeNode _mRootNode;
            private TreeNode _mCurrentNode;

            public Enumerator(TreeNode rootNode)
            {
                _mRootNode = rootNode;
                _mCurrentNode = null;
            }

            public object Current
            {
                get { return _mCurrentNode; }
            }

            public bool MoveNext()
            {
                // The first MoveNext yields the start node itself.
                if (_mCurrentNode == null)
                {
                    _mCurrentNode = _mRootNode;
                }
                else if (_mCurrentNode.FirstNode != null)
                {
                    _mCurrentNode = _mCurrentNode.FirstNode;
                }
                else
                {
                    // At a leaf, climbs from the current node toward the root until some node has
                    // a next sibling, and continues there.
                    TreeNode parentNode = _mCurrentNode;
                    _mCurrentNode = null;

                    while (parentNode != null)
                    {
                        if (parentNode.NextNode != null)
                        {
                            _mCurrentNode = parentNode.NextNode;
                            break;
                        }
                        else
                        {
                            parentNode = parentNode.Parent;
                        }
                    }

                    // No ancestor has a further sibling, so the walk ends and Current stays null.
                    if (_mCurrentNode == null)
                    {
                        return false;
                    }
                }

                return true;
            }

            public void Reset()
            {
                // The next MoveNext restarts at the start node.
                _mCurrentNode = null;
            }
        }
        #endregion

        #region class members

        public TreeNode Parent  { 
            get { return _mParent; }
            set { _mParent = value; }
        }

        /// <summary>
        /// Climbs to the top level, then back along the top-level siblings, so it returns the first
        /// node of the whole forest.
        /// </summary>
        public TreeNode Root
        {
            get
            {
                TreeNode root = this;

                while (root.Parent != null) root = root.Parent;
                while (root.PreviousNode != null) root = root.PreviousNode;

                return root;
            }
        }

        /// <summary>
        /// Counts by walking the sibling chain, so the cost grows with the number of children.
        /// </summary>
        public int ChildCount
        {
            get
            {
                int count = 0;

                for (TreeNode node = FirstNode; node != null; node = node.NextNode)
                {
                    count++;
                }

                return count;
            }
        }

        public TreeNode PreviousNode
        { 
            get { return _mPreviousSibling; }
            set { _mPreviousSibling = value; }
        }

        public TreeNode NextNode
        { 
            get { return _mNextSibling; }
            set { _mNextSibling = value; }
        }

        public TreeNode FirstNode
        { 
            get { return _mFirstChild; }
            set { _mFirstChild = value; }
        }

        public int Level
        {
            get
            {
                int level = 0;

                // A node without a parent is level 0, and its children are level 1.
                for (TreeNode node = this; node.Parent != null ; node = node.Parent) level++;

                return level;
            }
        }

        public int IndexOf
        {
            get
            {
                TreeNode parent = Parent;

                // Top-level nodes return -1 even when they have siblings.
                if (parent == null) return -1;

                int counter = 0;

                for (TreeNode node = parent.FirstNode; node != null ; node = node.NextNode)
                {
                    if (node == this) return counter;
                    counter++;
                }

                // Reached when the parent's chain does not contain this node.
                return -1;
            }
        }

        public string ID
        {
            get
            {
                // The third child of a top-level node gives "1-2". Every top-level node gives
                // "0--1", because IndexOf is -1 there.
                return string.Format("{0}-{1}", Level, IndexOf);
            }
        }
        #endregion

        #region Add Methods
        /// <summary>
        /// Appends at the end of this node's sibling chain, not directly after this node. The new
        /// sibling takes this node's parent, and is returned so calls can be chained.
        /// </summary>
        public TreeNode AddSibling(TreeNode sibling)
        {
            if (NextNode == null)
            {
                NextNode = sibling;
                sibling.PreviousNode = this;
            }
            else
            {
                TreeNode next = NextNode;

                while (next.NextNode != null) next = next.NextNode;

                next.NextNode = sibling;
                sibling.PreviousNode = next;
            }

            sibling.Parent = this.Parent;

            return sibling;
        }
        public TreeNode AddChild(TreeNode child)
        {
            // Later children go to the end of the chain. AddSibling sets their parent from
            // FirstNode, and the assignment below covers the first child too.
            if (FirstNode == null)
                FirstNode = child;
            else
                FirstNode.AddSibling(child);

            child.Parent = this;

            return child;

        }

        public void RemoveChild(TreeNode child)
        {
            TreeNode lastNode = null;

            // lastNode trails one step behind, so the predecessor can be relinked past the removed
            // node. If the child is not found, nothing changes.
            for (TreeNode node = this.FirstNode; node != null; node = node.NextNode)
            {
                if (node == child)
                {
                    if (lastNode == null)
                        this.FirstNode = node.NextNode;
                    else
                        lastNode.NextNode = node.NextNode;

                    // When the first child is removed, lastNode is null, so the new first child
                    // correctly gets no previous sibling.
                    if (node.NextNode != null)
                        node.NextNode.PreviousNode = lastNode;

                    // The removed node's own links are cleared, but its children stay attached to
                    // it.
                    node.Parent = null;
                    node.PreviousNode = null;
                    node.NextNode = null;

                    return;

                }
                lastNode = node;
            }

        }
        #endregion

        #region Track
        public virtual string Label { get { return "TreeNode"; } }

        /// <summary>
        /// Recurses into the first child, then into the next sibling. The recursion depth grows
        /// with both the tree's depth and the number of siblings. The base version does nothing at
        /// each node.
        /// </summary>
        public virtual void Dump()
        {
            if (FirstNode != null)
                FirstNode.Dump();

            if (NextNode != null)
                NextNode.Dump();
        }
        #endregion


    }
}
