/*
 * Group node for GDML version 1.0. It only reports version V01_00 and routes visitors to
 * VisitGroup, and it leaves cloning and member filling to the base class.
 */
namespace gdml.Nodes.V01_00
{
	using System;

	using gdml.IO;
	using gdml.Visitors;

	[Serializable]
	public class Group: _Group, _ChildNode
	{
		public Group()
		:base()
		{}

		// Clone
		public override object Clone ()
		{
			return base.Clone () as Group;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			base.FillMembersFrom (node, useVersion);
		}

		// Accept Visitor:
		public override void Accept (VisitorBase v)
		{ v.VisitGroup (this); }
	}
}
