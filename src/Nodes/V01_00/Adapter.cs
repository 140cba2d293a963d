namespace gdml.Nodes.V01_00
{
    using System;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System.Linq;

    /// <summary>
    /// <para><seealso cref="gdml.Nodes.Adapter"/> describes the possibility to attach a node
    /// as child to another node. The <see cref="Adapter"/> resides at the parent
    /// position. The connected child may define at which attachement connector
    /// it is defined via its <see cref="gdml.Nodes.ChildNodeType"/>.</para>
    /// <para>Adapters can be used to attach e.g. sensors to bones or workpieces to machines
    /// etc.</para>
    /// </summary>
    [Serializable()]
    public class Adapter : _Parent, _ChildNode
    {
        #region Fields

        /// <summary>
        /// <para>Node types with connections that may exist on the parent node and to
        /// which refer further child nodes. </para>
        /// <para>
        /// Attribute name: childNodeTypes<br />
        /// Note: The indices are identical but the order is changed since other programs show the values
        /// in the same order as the enumeration.
        /// Default value: all child node types<br />
        /// Use: <see cref="Optional"/> <br />
        /// </para>
        /// </summary>
        [GDMLAttribute(typeof(ChildNodeType), "CUTTER FIXTURE GROUP HOLDER JAW TOOL WORKPIECE", Use = Use.Optional)]
        protected ChildNodeType childNodeTypes;

        /// <summary>
        /// <para> General transformation. Node can occur multiple times.</para>
        /// <para><c>XSD Path: GDML/Structure/Assembly/Physical_Volume/Transformation</c></para>
        /// </summary>
        [GDMLElement(0, 1)]
        protected Transformation transformation;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Adapter"/>.
        /// </summary>
        public Adapter()
            : base()
        {
            // Transformation is optional (0..1) and starts as null here, unlike _Solid, which
            // starts with a default instance.
            this.Transformation = null;

            // Defaults to all seven child node types. The same list appears in the GDMLAttribute
            // default and in the DefaultValueAttribute on ChildNodeTypes, so all three must change
            // together.
            ChildNodeTypes = (ChildNodeType)ExtensionMethods.FromXml("CUTTER FIXTURE GROUP HOLDER JAW TOOL WORKPIECE", typeof(ChildNodeType));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Throws InvalidCastException when the base clone is not an Adapter, instead of
            // returning null.
            if (!(base.Clone() is Adapter clone))
            {
                throw new InvalidCastException();
            }

            clone.transformation = SafeClone(this.transformation);
            // ChildNodeType is an enum, so plain assignment copies the value.
            clone.childNodeTypes = this.childNodeTypes;

            return clone;
        }

        /// <summary>
        /// Fixed to V01_00 for every instance of this class.
        /// </summary>
        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Adapter source = node as Adapter;
            // A node of another type is rejected with InvalidCastException before any member is
            // touched.
            if (source == null)
            {
                throw new InvalidCastException();
            }

            this.Transformation = Convert(useVersion, source.Transformation);
            this.ChildNodeTypes = source.ChildNodeTypes;
            // Own members are set before the base members are filled, the same order used
            // throughout these nodes.
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            // Only dispatches to VisitAdapter; descending into children happens through
            // VisitChildren.
            v.VisitAdapter(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            // Optional, so skipped when null.
            this.transformation?.Accept(v);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the allowed <see cref="gdml.Nodes.ChildNodeType"/> of
        /// the subnodes that are attached at this <see cref="gdml.Nodes.Adapter"/>.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(ChildNodeType.CUTTER | ChildNodeType.FIXTURE | ChildNodeType.GROUP | ChildNodeType.HOLDER | ChildNodeType.JAW | ChildNodeType.TOOL | ChildNodeType.WORKPIECE)]
        public ChildNodeType ChildNodeTypes
        {
            get { return this.childNodeTypes; }
            set { this.childNodeTypes = value; }
        }

        /// <summary>
        /// Gets or sets the transform of the adapter.
        /// </summary>
        public Transformation Transformation
        {
            get { return this.transformation; }
            set { _ = SetElement(ref this.transformation, value); }
        }

        /// <summary>
        /// Gets a collection of property names that must always be visible within
        /// the property editor.
        /// </summary>
        public override string[] AlwaysVisible
        {
            get
            {
                // Extends the base list rather than replacing it, so the base class's
                // always-visible properties stay visible.
                return base.AlwaysVisible.Concat(new string[] {
                    nameof(ChildNodeTypes),
                    nameof(Transformation)
                }).ToArray();
            }
        }

        /// <summary>
        /// Gets a collection of property names that must always be editable within
        /// the property editor.
        /// </summary>
        public override string[] AlwaysEditable
        {
            get
            {
                return base.AlwaysEditable.Concat(new string[] {
                    nameof(ChildNodeTypes),
                    nameof(Transformation)
                }).ToArray();
            }
        }

        #endregion Properties
    }
}
