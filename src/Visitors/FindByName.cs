namespace gdml.Visitors
{
    using System.Collections;
    using System.Reflection;
    using gdml.Nodes;

    /// <summary>
    /// Searches a tree for the nodes that have a public property of the given name, for example
    /// the nodes with "alwaysEditable" properties.
    /// </summary>
    public class FindByName : Find<__Node>
    {
        private string name;
        private BindingFlags flags;
        private bool skipEmpty;

        public FindByName() { }

        /// <summary>
        /// Searches from root (root included). ignoreCase compares the name without case; with
        /// all false the search stops at the first match; skipEmpty passes over the nodes whose
        /// property holds null or an empty list. Returns whether anything was found.
        /// </summary>
        public bool Apply(__Node root, string name, bool ignoreCase, bool all, bool skipEmpty)
        {
            this.name = name;
            this.flags = BindingFlags.Public | BindingFlags.Instance | (ignoreCase ? BindingFlags.IgnoreCase : BindingFlags.Default);
            this.skipEmpty = skipEmpty;
            return Apply(root, all);
        }

        protected override bool Matches(__Node node)
        {
            PropertyInfo pi = node.GetType().GetProperty(name, flags);
            if (pi == null)
                return false;
            object value = pi.GetValue(node, null);
            return !(skipEmpty && (value == null || (value is ICollection c && c.Count == 0)));
        }
    }
}
