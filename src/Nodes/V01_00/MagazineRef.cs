/*
 * Holds a magazine reference as element inner text, null until it is set. Clone and
 * FillMembersFrom copy the string, and visitors reach this node through VisitMagazineRef.
 */
using System;
using gdml.Attributes;

namespace gdml.Nodes.V01_00
{
	#region MagazineRef
	[Serializable]
	public class MagazineRef : __Node
	{
		[GDMLInnerText]
		private string magazine;

		#region Construction / Destruction

		public MagazineRef() : base() { this.magazine = null; }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as MagazineRef;
			clone.magazine = this.magazine;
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
			var other = node as MagazineRef;
			this.magazine = other.magazine;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitMagazineRef(this); }

		#endregion

		#region Public Members

		/// <summary>
		/// The setter stores any string, including null or empty, without checks.
		/// </summary>
		public string Magazine { get { return this.magazine; } set { this.magazine = value; } }
		#endregion
	}
	#endregion
}
