/*
 * Version 2.0 rotation axis that adds spindle acceleration settings to the 1.0 form: a switch and
 * two rates that default to 9000.0. Clone and FillMembersFrom copy all three values. AlwaysVisible
 * and AlwaysEditable extend the base lists with the names of two of the new properties.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Drawing.Design;
    using System.Linq;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class RotationAxis: V01_00.RotationAxis
    {
        /// <summary>
        /// Protected, so derived types can read the switch directly; it defaults to false in both
        /// the attribute and the constructor.
        /// </summary>
        [GDMLAttribute(false)]
        protected bool useSpindleAccelerations;
        /// <summary>
        /// The attribute default matches the constructor value of 9000.0.
        /// </summary>
        [GDMLAttribute(9000.0)]
        private double spindleAcceleration;
        [GDMLAttribute(9000.0)]
        private double spindleDeceleration;

        public RotationAxis()
        {
            this.useSpindleAccelerations = false;
            this.spindleAcceleration = 9000.0;
            this.spindleDeceleration = 9000.0;
        }

        public override object Clone()
        {
            var res = base.Clone() as RotationAxis;
            res.useSpindleAccelerations = this.useSpindleAccelerations;
            res.spindleAcceleration = this.spindleAcceleration;
            res.spindleDeceleration = this.spindleDeceleration;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var rotationAxis = node as RotationAxis;
            // A 1.0 RotationAxis is not a V02_00 RotationAxis, so from such a source the three
            // values keep their defaults.
            if (rotationAxis != null)
            {
                this.useSpindleAccelerations = rotationAxis.useSpindleAccelerations;
                this.spindleAcceleration = rotationAxis.spindleAcceleration;
                this.spindleDeceleration = rotationAxis.spindleDeceleration;
            }

            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitRotationAxis(this);

        public bool UseSpindleAccelerations
        {
            get => this.useSpindleAccelerations;
            set => this.useSpindleAccelerations = value;
        }

        public double SpindleAcceleration
        {
            get => this.spindleAcceleration;
            set => this.spindleAcceleration = value;
        }

        public double SpindleDeceleration
        {
            get => this.spindleDeceleration;
            set => this.spindleDeceleration = value;
        }

        /// <summary>
        /// Appends "UseSpindleAccelerations" and "SpindleAcceleration" to the base names, building
        /// a new array on each read; only these two names are added.
        /// </summary>
        public override string[] AlwaysVisible => base.AlwaysVisible.Concat(new string[] { "UseSpindleAccelerations", "SpindleAcceleration" }).ToArray();

        /// <summary>
        /// The same two names are added to the editable list.
        /// </summary>
        public override string[] AlwaysEditable => base.AlwaysEditable.Concat(new string[] { "UseSpindleAccelerations", "SpindleAcceleration" }).ToArray();
    }
}
