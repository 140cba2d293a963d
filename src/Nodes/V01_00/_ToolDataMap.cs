namespace gdml.Nodes.V01_00
{
    using System;
    using System.Collections.ObjectModel;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// Base for the tool map; implements IIgnoreable so an empty map can be reported as ignorable.
    /// </summary>
    public abstract class _ToolDataMap : __Node, gdml.IO.IIgnoreable
    {
        #region Fields

        /// <summary>
        /// <para> This collection is used to store the Tool information for the Visual machine model. </para>
        /// <para><c>XSD Path: Tools/ToolData/ToolMap</c></para>
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<CtrlTool1> tools;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of a <see cref="_ToolDataMap"/>.
        /// </summary>
        public _ToolDataMap()
            : base()
        {
            this.Tools = new ObservableCollection<CtrlTool1>();
        }

        #endregion Constructors

        public override object Clone()
        {
            _ToolDataMap clone = base.Clone() as _ToolDataMap;
            // Fresh collection for the clone so the two tool lists are never shared.
            clone.Tools = new ObservableCollection<CtrlTool1>(ListClone(this.tools));
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a _ToolDataMap or the next line throws a NullReferenceException.
            _ToolDataMap source = node as _ToolDataMap;
            this.Tools = ConvertAbstractList(useVersion, source.Tools);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            foreach (CtrlTool1 tool in this.tools)
            {
                tool.Accept(v);
            }
        }

        #region Properties

        /// <summary>
        /// <para> This collection is used to store the Tool information for the Visual machine model. </para>
        /// <para><c>XSD Path: Tools/ToolData/ToolMap</c></para>
        /// </summary>
        public ObservableCollection<CtrlTool1> Tools
        {
            get { return this.tools; }
            set { _ = SetElementCollection(ref this.tools, value); }
        }

        #endregion Properties

        #region IIgnoreable Members

        public bool IsIgnoreable
        {
            get
            {
                // Ignorable exactly when there are no tools; a single tool is enough to make the
                // map count. Relies on tools being non-null, which the constructor sets up.
                return tools.Count == 0;
            }
        }

        #endregion IIgnoreable Members
    }
}
