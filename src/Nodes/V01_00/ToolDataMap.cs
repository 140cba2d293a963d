/*
 * Pins the shared tool data map logic of _ToolDataMap to the V01_00 format. It adds no fields,
 * leaves cloning and conversion to the base class, and only reports its version and dispatches to
 * VisitToolDataMap.
 */
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class ToolDataMap : _ToolDataMap
    {
        public ToolDataMap() { }

        /// <summary>
        /// Clones itself.
        /// </summary>
        /// <returns>A copy of this ToolDataMap object.</returns>
        public override object Clone()
        {
            return (ToolDataMap) base.Clone();
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitToolDataMap(this);
        }
    }
}
