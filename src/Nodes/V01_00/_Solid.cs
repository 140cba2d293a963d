namespace gdml.Nodes.V01_00
{
    using System;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// Represents a solid geometry of a <see cref="_ShapeBase"/>,
    /// thus also called a solid.
    /// </summary>
    [Serializable()]
    public abstract class _Solid : __Node, ITransformable
    {
        #region Fields

        /// <summary>
        /// <para>Stores the information of the parts of the 3D model data which is not
        /// relevant for any other <see cref="_Solid"/>.</para>
        /// <para><c>XSD Path: Components/Component/SubComponent/Solid</c></para>
        /// </summary>
        [GDMLElement(1, 1)]
        protected _GeometryNodes geometry;

        /// <summary>
        /// <para>General transformation for the resource.</para>
        /// <para>
        /// Emumeration name: <see cref="Transformation"/><br />
        /// Note: untestet behaviour<br />
        /// Minimum occurance: <see cref="-"/><br />
        /// Maximum occurance: <see cref="1"/>
        /// </para>
        /// </summary>
        [GDMLElement(0, 1)]
        protected Transformation transformation;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="_Solid"/>.
        /// </summary>
        public _Solid()
            : base()
        {
            // Geometry is declared required (1..1) but starts as null, so a new solid has no
            // geometry until one is assigned. Transformation starts with a default instance
            // instead, so it is non-null on a fresh solid.
            this.Geometry = null;
            this.Transformation = new Transformation();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            _Solid clone = base.Clone() as _Solid;
            clone.Geometry = SafeClone<_GeometryNodes>(this.geometry);
            clone.Transformation = SafeClone<Transformation>(this.transformation);
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            _Solid source = node as _Solid;
            // Geometry goes through ConvertAbstract because its declared type is abstract; a null
            // geometry stays null instead of being converted.
            this.Geometry = source.Geometry == null ? null : (source.Geometry as __Node).ConvertAbstract<_GeometryNodes>(useVersion);
            this.Transformation = Convert(useVersion, source.Transformation);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children first, then geometry, then transformation; null members are skipped by
            // the null-conditional calls.
            base.VisitChildren(v);
            this.geometry?.Accept(v);
            this.transformation?.Accept(v);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Hidden from property grids; it forwards to the geometry rather than holding a value of
        /// its own.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double Accuracy
        {
            get
            {
                // Without geometry this reports 0.5.
                return this.geometry?.Accuracy ?? 0.5;
            }
            set
            {
                // Without geometry the assigned value is dropped, so reading it back straight away
                // still gives 0.5.
                if (this.geometry != null)
                {
                    this.geometry.Accuracy = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the geometric information of the parts of the 3D model data which is not
        /// relevant for any other <see cref="_Solid"/>. <br />
        /// <br />
        /// <c>XSD Path: gdml/Components/Component/SubComponent/Solid</c>
        /// </summary>
        public _GeometryNodes Geometry
        {
            get
            {
                return this.geometry;
            }
            set
            {
                _ = SetAbstractElement(ref this.geometry, value);
            }
        }

        /// <summary>
        /// Gets or sets the transformation matrix of this solid / body within a
        /// <see cref="_ShapeBase"/> node. <br />
        /// <br />
        /// <c>XSD Path: Components/Component/SubComponent/Solid/Transformation</c>
        /// </summary>
        public Transformation Transformation
        {
            get { return this.transformation; }
            set { _ = SetElement(ref this.transformation, value); }
        }

        #endregion Properties
    }
}
