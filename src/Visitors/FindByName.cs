namespace gdml.Visitors
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using gdml.Nodes;

    /// <summary>
    /// Searches a tree for the nodes that have a public property of the given name, for example
    /// the nodes with "alwaysEditable" properties.
    /// </summary>
    public class FindByName : VisitorBase
    {
        private readonly List<__Node> foundNodes = new List<__Node>();
        private string name;
        private BindingFlags flags;
        private bool all;
        private bool skipEmpty;

        public FindByName() { }

        /// <summary>
        /// Every node found, in the order of the walk.
        /// </summary>
        public IEnumerable<__Node> FoundNodes => foundNodes;

        /// <summary>
        /// Searches from root (root included). ignoreCase compares the name without case; with
        /// all false the search stops at the first match; skipEmpty passes over the nodes whose
        /// property holds null or an empty list. Returns whether anything was found.
        /// </summary>
        public bool Apply(__Node root, string name, bool ignoreCase, bool all, bool skipEmpty)
        {
            this.foundNodes.Clear();
            this.name = name;
            this.flags = BindingFlags.Public | BindingFlags.Instance | (ignoreCase ? BindingFlags.IgnoreCase : BindingFlags.Default);
            this.all = all;
            this.skipEmpty = skipEmpty;
            if (root != null)
                root.Accept(this);
            return foundNodes.Count > 0;
        }

        protected internal override void Visit__Node(__Node N)
        {
            if (N == null || (!all && foundNodes.Count > 0))
                return;
            PropertyInfo pi = N.GetType().GetProperty(name, flags);
            if (pi != null && !(skipEmpty && IsEmpty(pi.GetValue(N, null))) && !foundNodes.Contains(N))
                foundNodes.Add(N);
            base.Visit__Node(N);
        }

        private static bool IsEmpty(object value)
        {
            return value == null || (value is ICollection c && c.Count == 0);
        }
    }
}
