/*
 * A profile whose direction is fixed at clockwise. Direction is overridden as read-only and hidden
 * from property grids. Clone and FillMembersFrom add nothing to the _Profile behaviour, and
 * visitors reach this node through VisitHole.
 */
using System;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
	#region Hole
	[Serializable]
	public class Hole : _Profile, IAccepting
	{
		#region Construction / Destruction

		public Hole() : base() { }

		#endregion

		#region Operations

		public override object Clone() { return base.Clone() as Hole; }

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
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitHole(this); }

		#endregion
		
		#region Public Members

		/// <seealso cref="_Profile.Direction" />
		[Browsable(false)]
		public override ArcDirection Direction
		{
			get { return ArcDirection.CW; }
		}
		#endregion
	}
	#endregion
}
