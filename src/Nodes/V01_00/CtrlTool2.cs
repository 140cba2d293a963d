/*
 * Marks a component as a tool under the element name Tool. It adds no data of its own, so cloning
 * and version conversion are left to _Component, and its only own behavior is reporting the Tool
 * component type and dispatching to VisitCtrlTool2.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("Tool")]
    public class CtrlTool2 : _Component
    {
        public CtrlTool2()
        {
        }

        public override object Clone()
        {
            return (CtrlTool2) base.Clone();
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
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.Tool; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlTool2(this);
        }
    }
}
