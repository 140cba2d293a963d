/*
 * A version 2.00 _By node with nothing of its own: cloning, conversion and all members come from
 * _By, and visitors are dispatched to VisitModifiedBy.
 */
using System;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class ModifiedBy : _By
    {
        public ModifiedBy() { }

        public override object Clone() => base.Clone() as ModifiedBy;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) => base.FillMembersFrom(node, useVersion);

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v) => v.VisitModifiedBy(this);
    }
}
