using System;
using gdml;
using System.Windows.Forms;
using gdml.Attributes;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	[Serializable()]
	public abstract class _Shape
	:
		_WorkpieceShape
	{
		[GDMLElement(0,1)]
		protected CollisionSolid collisionSolid;
		public _Shape()
		{
			CollisionSolid = null;
		}
		public override object Clone()
		{
			_Shape n = base.Clone() as _Shape;
			// The collision solid is optional, so SafeClone keeps null; the setter makes the clone
			// the parent of the copy.
			n.CollisionSolid = SafeClone(collisionSolid);
			return n;
		}
		internal override void FillMembersFrom(__Node node, gdml.IO.GdmlVersion useVersion)
		{
			var n = node as _Shape;
			CollisionSolid = Convert(useVersion, n.CollisionSolid);
			base.FillMembersFrom(node, useVersion);
		}
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);
			if (collisionSolid != null)
				collisionSolid.Accept(v);
		}
		public CollisionSolid CollisionSolid {
			get { return collisionSolid; }
			set { SetElement(ref collisionSolid, value); }
		}
		public override _Solid[] Solids {
			// Always two entries; the second is null when there is no collision solid.
			get {return new _Solid[]{Solid,CollisionSolid};}
		}
	}
}
