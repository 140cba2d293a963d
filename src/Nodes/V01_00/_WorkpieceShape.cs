namespace gdml.Nodes.V01_00
{
    using System;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// <see cref="_WorkpieceShape"/> describn the workpiece on a machine.
    /// Each and every machine must define at least one <see cref="_WorkpieceShape"/>,
    /// thus it describes the visible shape of the finished workpiece.
    /// </summary>
    [Serializable()]
    public abstract class _WorkpieceShape : _ShapeBase
    {
        #region Fields

        /// <summary>
        /// <para>Describes a body or an object drawn on the screen.</para>
        /// <para>
        /// Emumeration name: <see cref="Solid"/><br />
        /// Note: untestet behaviour<br />
        /// Minimum occurance: <see cref="-"/><br />
        /// Maximum occurance: <see cref="1"/>
        /// </para>
        /// </summary>
        [GDMLElement(0, 1)]
        protected Solid solid;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="_WorkpieceShape"/>.
        /// </summary>
        public _WorkpieceShape()
            : base()
        {
            // The solid is optional (0..1), so a new workpiece shape has none.
            this.Solid = null;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            _WorkpieceShape clone = base.Clone() as _WorkpieceShape;
            // solid may be null, in which case the clone has none either.
            clone.Solid = SafeClone<Solid>(this.solid);
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a _WorkpieceShape, otherwise source is null and the next line throws.
            _WorkpieceShape source = node as _WorkpieceShape;
            this.Solid = Convert(useVersion, source.Solid);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Skipped when no solid is set.
            if (this.solid != null)
            {
                this.solid.Accept(v);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the geometric solid using a <see cref="Solid"/> node.
        /// </summary>
        public Solid Solid
        {
            get { return this.solid; }
            set { _ = SetElement(ref this.solid, value); }
        }

        /// <summary>
        /// Gets the geometric solids / bodies of this <see cref="_WorkpieceShape"/>.
        /// </summary>
        public override _Solid[] Solids
        {
            get
            {
                // Always a one-element array: when Solid is null, callers get an array holding
                // null rather than an empty array and must check the entry.
                return new _Solid[]
                {
                    this.Solid
                };
            }
        }

        #endregion Properties
    }
}
