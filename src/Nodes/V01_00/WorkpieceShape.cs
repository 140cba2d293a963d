/*
 * Binds the inherited workpiece shape node to GDML version 1.0 and sends visitors to their
 * workpiece shape handler, with cloning and conversion done by the base class.
 */
using System;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class WorkpieceShape : 
    _WorkpieceShape,
    _ChildNode,
    ICloneable,
    IAccepting
  {
    public override object Clone() => base.Clone() as WorkpieceShape;

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) => base.FillMembersFrom(node, useVersion);

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitWorkpieceShape(this);
  }
}
