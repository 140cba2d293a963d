/*
 * Tool carrier node for GDML version 1.0, holding any number of magazine references and a
 * DirectDrive setting that defaults to ALL. Clone deep-copies the references with ListClone.
 * FillMembersFrom converts them to the requested version and copies the setting. VisitChildren
 * visits each reference after the base children.
 */
namespace gdml.Nodes.V01_00
{
	using System;
	using System.Collections.ObjectModel;
	

	using BinarySpaces.SimNCApiBasics;
	using gdml.Attributes;
	using gdml.IO;
	using gdml.Visitors;

	[Serializable]
	public class ToolCarrier: _Parent, _ChildNode
	{
		[GDMLElement(0, UInt32.MaxValue)]
		private ObservableCollection<MagazineRef> magazineRefs;

		[GDMLAttribute(DirectDrive.ALL)]
		private DirectDrive directDrive;

		// Ctor
		public ToolCarrier ()
		{
			this.MagazineRefs = new ObservableCollection<MagazineRef> ();
			this.directDrive = DirectDrive.ALL;
		}

		public override object Clone ()
		{
			ToolCarrier clone = base.Clone() as ToolCarrier;

			// A fresh collection keeps the clone's list separate from the source's list.
			clone.MagazineRefs = new ObservableCollection<MagazineRef>
					(ListClone (this.magazineRefs));

			clone.directDrive = this.directDrive;

			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			// Assumes node is a ToolCarrier; otherwise toolCarrier is null, and the next statement
			// throws a NullReferenceException.
			ToolCarrier toolCarrier = node as ToolCarrier;

			this.MagazineRefs = __Node.ConvertList<MagazineRef>
					(useVersion, toolCarrier.MagazineRefs);

			this.directDrive = toolCarrier.directDrive;

			base.FillMembersFrom (node, useVersion);
		}

		// Accept Visitor
		public override void Accept (VisitorBase v)
		{ v.VisitToolCarrier (this); }

		public override void VisitChildren (VisitorBase v)
		{
			base.VisitChildren (v);

			// References are visited in collection order.
			foreach (MagazineRef magazineRef in this.magazineRefs)
				magazineRef.Accept(v);
		}

		public ObservableCollection<MagazineRef> MagazineRefs
		{
			get { return this.magazineRefs; }
			internal set
			{ this.SetElementCollection<MagazineRef>(ref this.magazineRefs, value); }
		}

		public DirectDrive DirectDrive
		{
			get { return this.directDrive; }
			set { this.directDrive = value; }
		}
	}
}
