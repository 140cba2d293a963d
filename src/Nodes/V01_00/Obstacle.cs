/*
 * Carries only a required node name, empty after construction and exposed through the overridden
 * NodeName property. Clone and FillMembersFrom copy the name, and visitors reach this node through
 * VisitObstacle.
 */
using System;
using gdml.Attributes;

namespace gdml.Nodes.V01_00
{
	#region Obstacle

	[Serializable]
	public class Obstacle : __Node, _Obstacle, ICloneable, IAccepting
	{
		#region Private Members

		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string nodeName;

		public Obstacle()
			: base()
		{ nodeName = ""; }
		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Obstacle;
			clone.nodeName = this.nodeName;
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
			var other = node as Obstacle;
			nodeName = other.nodeName;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitObstacle(this); }
		#endregion

		#region Public Members

		/// <summary>
		/// The override stores the name without checks, so an empty or null name is accepted here
		/// even though the attribute is marked required.
		/// </summary>
		public override String NodeName { get { return this.nodeName; } set { this.nodeName = value; } }
		#endregion
	}
	#endregion
}
