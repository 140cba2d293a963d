/*
 * A component node written under the element name Adapter rather than its class name. It has no
 * fields of its own, so cloning and filling from another node are left entirely to the base class,
 * and visitors reach it through VisitCtrlAdapter.
 */
using System;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName( "Adapter")]
    public class CtrlAdapter
        : _Component
    {
        public CtrlAdapter()
            : base()
        {

        }

        public override object Clone()
        {
            return base.Clone() as CtrlAdapter;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        override public BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get{ return 0;}
        }
        public override void Accept(VisitorBase v) 
        { 
            v.VisitCtrlAdapter( this); 
        }
    }
}
