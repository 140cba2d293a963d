/*
 * Marks a component as a workpiece under the element name Workpiece. It carries no data beyond
 * _Component, which handles cloning and conversion, and only supplies the Workpiece component type
 * and dispatch to VisitCtrlWorkpiece.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("Workpiece")]
    public class CtrlWorkpiece : _Component
    {
        public CtrlWorkpiece()
        {
        }

        public override object Clone()
        {
            return (CtrlWorkpiece) base.Clone();
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.Workpiece; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlWorkpiece(this);
        }
    }
}
