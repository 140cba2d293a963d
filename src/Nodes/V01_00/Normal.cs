/*
 * Stores one three-component vector as the element's inner text, starting at (0, 0, 0). Clone and
 * FillMembersFrom copy it, and visitors reach this node through VisitNormal.
 */
using System;
using gdml.Attributes;

namespace gdml.Nodes.V01_00
{
	#region Normal
	[Serializable]
	public class Normal : __Node
	{
		[GDMLInnerText]
		private BinarySpaces.SimNCApiBasics.SVector3 coordinates;

		#region Construction / Destruction

		public Normal() : base() { this.coordinates = new BinarySpaces.SimNCApiBasics.SVector3(0.0, 0.0, 0.0); }

		#endregion

		#region Operations

		public override object Clone() 
		{
			var clone = base.Clone() as Normal;
			clone.coordinates = this.coordinates;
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
			var other = node as Normal;
			this.coordinates = other.coordinates;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitNormal(this); }

		#endregion

		#region Public Members

		/// <summary>
		/// The setter takes any vector; nothing here rescales it, so the stored value is used
		/// exactly as given.
		/// </summary>
		public BinarySpaces.SimNCApiBasics.SVector3 Coordinates { get { return this.coordinates; } set { this.coordinates = value; } }
		#endregion
	}
	#endregion
}
