namespace gdml.Nodes.V01_00
{
    using System;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// Represents a shape within a machine model.
    ///
    /// <see cref="_ShapeBase"/>s mainly describe the shapes of a machine model.
    /// Each and every machine consists of at least one <see cref="_ShapeBase"/> that describes the maschine's shape.
    /// Additional <see cref="_ShapeBase"/>s can describe machine parts that move.
    /// Finally one <see cref="_ShapeBase"/> must describe the workpeice that is attached
    /// to the machine. In case of the Prototype models, the workpiece is the <see cref="_Workpiece"/>
    /// node.
    /// <br />
    /// <c>XSD Path: Components/Component</c>
    /// </summary>
    [Serializable()]
    public abstract class _ShapeBase : _Node
    {
        #region Fields

        /// <summary>
        /// <para>Describes the name of the material a shape is made of.</para>
        /// <para>
        /// Emumeration name: <see cref="Material"/><br />
        /// Note: untestet behaviour<br />
        /// Minimum occurance: <see cref="-"/><br />
        /// Maximum occurance: <see cref="1"/>
        /// </para>
        /// </summary>
        [GDMLElement(0, 1)]
        protected Material material;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="_ShapeBase"/>.
        /// </summary>
        protected _ShapeBase()
            : base()
        {
            // Material is optional (0..1) and starts out null; every member that reads it has to
            // allow for that.
            this.Material = null;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            _ShapeBase clone = base.Clone() as _ShapeBase;
            // material may be null, so the clone may also end up with no material.
            clone.Material = SafeClone(this.material);
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a _ShapeBase, otherwise source is null and the next line throws.
            _ShapeBase source = node as _ShapeBase;
            // Converted to the requested version first; the base members are filled afterwards.
            this.Material = Convert(useVersion, source.Material);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Skipped when no material is set, since the element is optional.
            if (this.material != null)
            {
                this.material.Accept(v);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the material the shape is made of.
        /// </summary>
        public Material Material
        {
            get { return this.material; }
            set { _ = SetElement(ref this.material, value); }
        }

        /// <summary>
        /// Gets the geometric solids / bodies of this <see cref="_ShapeBase"/>.
        /// </summary>
        public abstract _Solid[] Solids { get; }

        #endregion Properties
    }
}
