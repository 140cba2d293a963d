/*
 * Marks a group node as a workpiece for GDML version 1.0 and dispatches visitors to their
 * workpiece handler; cloning and conversion are left entirely to the base.
 */
using System;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class Workpiece : 
    _Group,
    _ChildNode,
    ICloneable,
    IAccepting,
    _Workpiece
  {
    public override object Clone() => base.Clone() as Workpiece;

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) => base.FillMembersFrom(node, useVersion);

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitWorkpiece(this);
  }
}
