namespace gdml.Visitors
{
    using System.Collections.Generic;
    using System.Reflection;
    using gdml.Nodes;

    /// <summary>
    /// Searches a tree for the nodes that are a T, optionally only those whose property of the
    /// given name (case ignored) holds the given value. Every node kind ends in Visit__Node, so
    /// the search sees the whole tree.
    /// </summary>
    public class Find<T> : VisitorBase where T : class
    {
        private readonly List<T> foundNodes = new List<T>();
        private string property;
        private object value;
        private bool all;

        public Find() { }

        /// <summary>
        /// The first node found, or null.
        /// </summary>
        public T FoundNode => foundNodes.Count > 0 ? foundNodes[0] : null;

        /// <summary>
        /// Every node found, in the order of the walk.
        /// </summary>
        public IEnumerable<T> FoundNodes => foundNodes;

        /// <summary>
        /// Searches from root (root included); with all false it stops at the first match.
        /// Returns whether anything was found.
        /// </summary>
        public bool Apply(__Node root, bool all)
        {
            return Apply(root, null, null, all);
        }

        /// <summary>
        /// Searches for the T nodes whose property holds value.
        /// </summary>
        public bool Apply(__Node root, string property, object value, bool all)
        {
            this.foundNodes.Clear();
            this.property = property;
            this.value = value;
            this.all = all;
            if (root != null)
                root.Accept(this);
            return foundNodes.Count > 0;
        }

        protected internal override void Visit__Node(__Node N)
        {
            if (N == null || (!all && foundNodes.Count > 0))
                return;
            if (N is T node && Matches(N))
            {
                foundNodes.Add(node);
                if (!all)
                    return;
            }
            base.Visit__Node(N);
        }

        /// <summary>
        /// Whether a node of type T is one to find.
        /// </summary>
        protected virtual bool Matches(__Node node)
        {
            if (property == null)
                return true;
            PropertyInfo pi = node.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return pi != null && Equals(pi.GetValue(node, null), value);
        }
    }
}
