/*
 * Pins the inherited shape node to GDML version 1.0 and routes visitors to their shape handler;
 * cloning and conversion add nothing to the base.
 */
using System;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class Shape : 
    _Shape,
    _ChildNode,
    ICloneable,
    IAccepting
  {
    public override object Clone() => base.Clone() as Shape;

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) => base.FillMembersFrom(node, useVersion);

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitShape(this);
  }
}
