/*
 * The machine section of a version 2.00 document header. It adds an optional machine type
 * defaulting to OTHER, an optional machine id and an optional Overrides element to the _NodeInfo
 * members. These are copied on clone and on version conversion, and Overrides is visited right
 * after the node itself.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class MachineInfo : _NodeInfo
    {
        [GDMLAttribute(MachineType.OTHER, Use = Use.Optional)]
        private MachineType machineType;

        [GDMLAttribute(Use = Use.Optional)]
        private string machineId;

        [GDMLElement(0, 1)]
        private Overrides overrides;

        public MachineInfo()
        {
            machineType = MachineType.OTHER;
            machineId = null;
        }

        public override object Clone()
        {
            MachineInfo n = (base.Clone() as MachineInfo) ?? throw new InvalidCastException();
            n.machineType = machineType;
            n.machineId = machineId;
            n.Overrides = SafeClone(Overrides);
            return n;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
            // Conversion requires a MachineInfo source and throws InvalidCastException otherwise.
            // By that point the base class has already filled its members from the node.
            if (!(node is MachineInfo n)) throw new InvalidCastException();
            machineType = n.machineType;
            machineId = n.machineId;
            Overrides = SafeClone(n.overrides);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitMachineInfo(this);
            // Overrides is visited here, straight after this node, rather than through
            // VisitChildren.
            Overrides?.Accept(v);
        }

        public MachineType MachineType { get => machineType; set => machineType = value; }
        public string MachineId { get => machineId; set => machineId = value; }
        public Overrides Overrides { get => overrides; set => SetElement(ref overrides, value); }
    }
}
