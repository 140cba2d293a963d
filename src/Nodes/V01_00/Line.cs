/*
 * A profile segment that stores only an end point. The end point is a required attribute
 * defaulting to "0.0 0.0", the same value the parameterless constructor sets. Clone,
 * FillMembersFrom and EndPoint copy the vector as it is, and visitors reach this node through
 * VisitLine.
 */
using System;
using gdml.Attributes;

namespace gdml.Nodes.V01_00
{
	#region Line
	[Serializable]
	public class Line : __Node, _ProfileElement, ICloneable, IAccepting
	{
		#region Private Members

		[GDMLAttribute(typeof(BinarySpaces.SimNCApiBasics.SVector2), "0.0 0.0", Use = Attributes.Use.Required)]
		protected BinarySpaces.SimNCApiBasics.SVector2 endPoint;
		#endregion

		#region Construction / Destruction

		public Line()
			: base()
		{
			this.endPoint = new BinarySpaces.SimNCApiBasics.SVector2(0.0, 0.0);
		}

		public Line(BinarySpaces.SimNCApiBasics.SVector2 endPoint) : base() { this.endPoint = endPoint; }

		public Line(double x, double y) : base() { this.endPoint = new BinarySpaces.SimNCApiBasics.SVector2(x, y); }
		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Line;
			clone.endPoint = this.endPoint;
			return clone;
		}

		#endregion

		#region Properties

		public override IO.GdmlVersion GdmlVersion
		{
			get { return IO.GdmlVersion.V01_00; }
		}

		#endregion

		#region Internals

		internal override void FillMembersFrom(__Node node, IO.GdmlVersion useVersion)
		{
			Line other = node as Line;
			// The cast assumes node is a Line; any other node type yields null here, and this line
			// then throws a NullReferenceException.
			endPoint = other.endPoint;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitLine(this); }

		#endregion

		#region Public Members

		public BinarySpaces.SimNCApiBasics.SVector2 EndPoint
		{
			get { return endPoint; }
			set { endPoint = value; }
		}
		#endregion
	}
	#endregion
}
