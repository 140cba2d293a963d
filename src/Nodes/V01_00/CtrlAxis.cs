/*
 * Models a V01_00 machine axis component, serialized under the element name Axis, with optional
 * soft lower and upper position limits and an optional full-stop time. Each value is a nullable
 * double, and null means the attribute is absent. Clone and FillMembersFrom copy the three values,
 * ComponentType reports an axis, and Accept dispatches to VisitCtrlAxis.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using gdml.Nodes.V02_00;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;
using BinarySpaces.SimNCControllerApi;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("Axis")]
    public class CtrlAxis : _Component
    {
        ///<summary>
        ///<para>Soft lower position limit</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Optional)]
        private double? softLowerLimit = null;

        ///<summary>
        ///<para>Soft upper position limit</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Optional)]
        private double? softUpperLimit = null;

        ///<summary>
        ///<para>Стпо на полной скорости</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Optional)]
        private double? fullStopTime = null;

        public CtrlAxis () : base()
        {
            softLowerLimit = null;
            softUpperLimit = null;
            fullStopTime = null;
        }

        public override object Clone()
        {
            var c = (CtrlAxis)base.Clone();
            {
                c.softLowerLimit = softLowerLimit;
                c.softUpperLimit = softUpperLimit;
                c.fullStopTime = fullStopTime;
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a CtrlAxis; otherwise source is null and the first read throws
            // NullReferenceException.
            var source = node as CtrlAxis;
            {
                softLowerLimit = source.softLowerLimit;
                softUpperLimit = source.softUpperLimit;
                fullStopTime = source.fullStopTime;
            }
            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Fixed to mctAxis, so every instance reports itself as an axis whatever its values.
        /// </summary>
        public override EMachineComponentType ComponentType { get { return EMachineComponentType.mctAxis; } }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlAxis(this);
        }

        ///<summary>
        ///<para>Soft lower position limit</para>
        ///</summary>
        public double? SoftLowerLimit
        {
            get { return softLowerLimit; }
            set
            {
                // Both limits are stored as given, with no range check and no comparison between
                // them.
                softLowerLimit = value;
            }
        }

        ///<summary>
        ///<para>Soft upper position limit</para>
        ///</summary>
        public double? SoftUpperLimit
        {
            get { return softUpperLimit; }
            set
            {
                softUpperLimit = value;
            }
        }

        ///<summary>
        ///<para>Стпо на полной скорости</para>
        ///</summary>
        public double? FullStopTime
        {
            get { return fullStopTime; }
            set
            {
                // A null value skips the range check and clears the time; a non-null value, for
                // example 2.5, is passed to CheckArgumentRange before it is stored.
                if (value != null) CheckArgumentRange(value.Value, 0, true, 0, null);
                fullStopTime = value;
            }
        }
    }
}
