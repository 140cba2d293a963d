/*
 * Holds a magazine's capacity and type on top of the parent node's members, and copies both on
 * cloning and on version conversion.
 */
using System;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class Magazine : 
    _Parent,
    _ChildNode,
    ICloneable,
    IAccepting
  {
    [GDMLAttribute(40U)]
    private uint capacity;
    [GDMLAttribute(MagazineType.VIRTUAL)]
    private MagazineType magazineType;

    public Magazine()
    {
      // These defaults match the ones declared on the fields' attributes: capacity 40 and type
      // VIRTUAL.
      this.capacity = 40;
      this.magazineType = MagazineType.VIRTUAL;
    }

    public override object Clone()
    {
      Magazine magazine = base.Clone() as Magazine;
      magazine.capacity = this.capacity;
      magazine.magazineType = this.magazineType;
      return magazine;
    }

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
    {
      Magazine magazine = node as Magazine;
      this.capacity = magazine.capacity;
      this.magazineType = magazine.magazineType;
      base.FillMembersFrom(node, useVersion);
    }

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitMagazine(this);

    public uint Capacity
    {
      get => this.capacity;
      // Any value is accepted, including zero; no range check is made.
      set => this.capacity = value;
    }

    public MagazineType MagazineType
    {
      get => this.magazineType;
      set => this.magazineType = value;
    }
  }
}
