/*
 * Describes a spindle component with two optional RPM limits held as nullable unsigned integers,
 * where null means the attribute is absent. Clone and FillMembersFrom copy both values, and
 * ComponentType reports Spindle.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Spindle : _Component
    {
        /// <summary>
        /// Optional attribute: null means no soft maximum was given, while zero is a distinct,
        /// stored value.
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)] private UInt32? softMaxRpm;

        /// <summary>
        /// Also optional; null and zero stay distinct here as well.
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)] private UInt32? maxRpmAtCcs;

        public Spindle()
        {
            this.softMaxRpm = null;
            this.maxRpmAtCcs = null;
        }

        public override object Clone()
        {
            var newObj = (Spindle) base.Clone();
            // Nullable value types are copied by value, so later changes on either object do not
            // affect the other.
            newObj.softMaxRpm = this.softMaxRpm;
            newObj.maxRpmAtCcs = this.maxRpmAtCcs;
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as Spindle;
            this.softMaxRpm = n.softMaxRpm;
            this.maxRpmAtCcs = n.maxRpmAtCcs;
            base.FillMembersFrom(node, useVersion);
        }

        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.Spindle; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitSpindle(this);
        }

        public UInt32? SoftMaxRpm
        {
            get { return this.softMaxRpm; }
            set { this.softMaxRpm = value; }
        }

        public UInt32? MaxRpmAtCcs
        {
            get { return this.maxRpmAtCcs; }
            set { this.maxRpmAtCcs = value; }
        }
    }
}
