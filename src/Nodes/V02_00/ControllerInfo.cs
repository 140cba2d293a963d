/*
 * Version 2.0 controller info node with no members of its own: cloning and filling from another
 * node fall through to _NodeInfo, and Accept only dispatches to VisitControllerInfo.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using gdml.Nodes.V01_00;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class ControllerInfo : _NodeInfo
    {
        public ControllerInfo()
        {
        }

        public override object Clone()
        {
            // Yields null if the base clone is not a ControllerInfo.
            return base.Clone() as ControllerInfo;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitControllerInfo(this);
        }
        #endregion
    }
}
