namespace gdml.Nodes.V01_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Base for the node holding the kinematics definitions of GDML/Assembly/ReferencePositions;
    /// the list may be empty (0 to unbounded).
    /// </summary>
    public abstract class _ReferencePositions : __Node
    {
        #region Fields

        /// <summary>
        /// <para> A <see cref="KinematicsDefinition"/> represents a specific type of input
        /// kinematics. <see cref="ReferencePositions"/> may hold none or many
        /// <see cref="KinematicsDefinition"/>s. The used
        /// <see cref="KinematicsDefinition.Transformation"/> of the innermost
        /// <see cref="KinematicsDefinition"/> is used in code as initial
        /// <see cref="gdml.Nodes.V01_00.TransformationType.Translation"/>. <c>XSD-Path:
        /// GDML/Assembly/ReferencePositions</c></para>
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<KinematicsDefinition> kinematicsDefinition;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="_ReferencePositions"/> class.
        /// </summary>
        public _ReferencePositions()
            : base()
        {
            // Empty rather than null so VisitChildren can iterate straight away.
            this.KinematicsDefinition = new ObservableCollection<KinematicsDefinition>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            _ReferencePositions clone = base.Clone() as _ReferencePositions;
            // The clone gets its own collection instance, through the setter so it is registered.
            clone.KinematicsDefinition = new ObservableCollection<KinematicsDefinition>(ListClone(this.kinematicsDefinition));
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a _ReferencePositions, otherwise source is null and the next line
            // throws.
            _ReferencePositions source = node as _ReferencePositions;
            this.KinematicsDefinition = ConvertAbstractList(useVersion, source.KinematicsDefinition);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children first, then the definitions in list order.
            base.VisitChildren(v);

            foreach (KinematicsDefinition definition in this.kinematicsDefinition)
            {
                definition.Accept(v);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="KinematicsDefinition"/> nodes of this <see cref="ReferencePositions"/> node. <br />
        /// <br />
        /// A <see cref="KinematicsDefinition"/> represents a specific type of input kinematics.
        /// <see cref="ReferencePositions"/> may hold none or many <see cref="KinematicsDefinition"/>s.
        /// The used <see cref="KinematicsDefinition.Transformation"/> of the innermost <see cref="KinematicsDefinition"/> is used in code as initial
        /// <see cref="gdml.Nodes.V01_00.TransformationType.Translation"/>.
        /// <br />
        /// <c>XSD-Path: GDML/Assembly/ReferencePositions</c>
        /// </summary>
        public ObservableCollection<KinematicsDefinition> KinematicsDefinition
        {
            get
            {
                return this.kinematicsDefinition;
            }
            // Public setter: callers outside the assembly may replace the whole list.
            set
            {
                _ = SetElementCollection(ref this.kinematicsDefinition, value);
            }
        }

        #endregion Properties
    }
}
