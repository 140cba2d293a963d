namespace gdml.Nodes.V01_00
{
    using System;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    [Serializable()]
    [GDMLNodeName(Literal.Axis)]
    public class SetupAxis : __Node
    {
        #region Fields

        /// <summary>
        /// <para> Describes the name of the axis.</para>
        /// <para>
        /// Use: <see cref="Required"/>
        /// </para>
        /// </summary>
        [GDMLAttribute(Use = Use.Required)]
        private string nodeName;

        /// <summary>
        /// <para> Describes an axis value offset during runtime.</para>
        /// <para><c>XSDPath: Kinematics/
        ///                   KinematicsDefinition/
        ///                   EffectiveOffset/
        ///                   Axes/
        ///                   Axis/
        ///                   @AxisValue</c></para>
        /// <para>
        /// Attribute name: AxisValue<br />
        /// Default value: <see cref="null"/><br />
        /// Use: <see cref="Optional"/>
        /// </para>
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)]
        private double? axisValue;

        /// <summary>
        /// <para> When defining a value changing curve, the behavioral curve model,
        /// that changes the above <see cref="EffectiveOffset"/> could be turned off, i.e.
        /// the curve effect can be ignored. In this case, the
        /// <see cref="SetupAxis"/> describes the state of all behavioral
        /// curves that are defined to be assigned to the local effector (see also
        /// attribute: Effector in <see cref="EffectiveOffset"/>) </para>
        /// <para>
        /// Attribute name: UseAxis<br />
        /// Default value: <see cref="null"/><br />
        /// Use: <see cref="Optional"/>
        /// </para>
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)]
        private bool? useAxis;

        #endregion Fields

        public SetupAxis() : base()
        {
            // Placeholder name built from NodeID, read after the base constructor has run: NodeID
            // 7 gives "NodeName_7".
            this.AxisName = $"NodeName_{this.NodeID}";
            // null means the optional attribute is absent.
            this.AxisValue = null;
            this.UseAxis = null;
        }

        public override object Clone()
        {
            SetupAxis clone = base.Clone() as SetupAxis;
            // All three fields are strings or nullable value types, so direct assignment is enough
            // for a full copy.
            clone.nodeName = this.nodeName;
            clone.axisValue = this.axisValue;
            clone.useAxis = this.useAxis;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            SetupAxis source = node as SetupAxis;
            // Plain values need no version conversion and are copied as they are; node must be a
            // SetupAxis or this line throws.
            this.nodeName = source.nodeName;
            this.axisValue = source.axisValue;
            this.useAxis = source.useAxis;
            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// No VisitChildren override: an axis has no child elements to visit.
        /// </summary>
        public override void Accept(VisitorBase v)
        {
            v.VisitSetupAxis(this);
        }

        #region Properties

        /// <summary>
        /// Property name for the nodeName field, which holds the required attribute.
        /// </summary>
        public string AxisName
        {
            get { return this.nodeName; }
            set { this.nodeName = value; }
        }

        public double? AxisValue
        {
            get { return this.axisValue; }
            set { this.axisValue = value; }
        }

        public bool? UseAxis
        {
            get { return this.useAxis; }
            set { this.useAxis = value; }
        }

        #endregion Properties
    }
}
