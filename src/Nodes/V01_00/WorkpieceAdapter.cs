/*
 * Workpiece adapter node for GDML version 1.0, holding any number of workpieces and an optional
 * transformation. Clone deep-copies both parts. FillMembersFrom converts the workpieces with the
 * abstract-list helper and the transformation with Convert. VisitChildren visits the base children
 * first, then the workpieces in order, then the transformation. Unlike ToolAdapter, it derives
 * from _Node and has a public Workpieces setter.
 */
namespace gdml.Nodes.V01_00
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;

	using gdml.Attributes;
	using gdml.IO;
	using gdml.Visitors;

	[Serializable]
	public class WorkpieceAdapter: _Node, _ChildNode, ITransformable
	{
		[GDMLElement(0, UInt32.MaxValue)]
		private ObservableCollection<_Workpiece> workpieces;

		[GDMLElement(0, 1)]
		protected Transformation transformation;

		public WorkpieceAdapter()
		:base()
		{
			this.Workpieces = new ObservableCollection<_Workpiece>();
			this.Transformation = null;
		}

		public override object Clone ()
		{
			WorkpieceAdapter clone = base.Clone() as WorkpieceAdapter;

			// Throws an explicit cast error if the base clone has another type.
			if (clone == null)
				throw new InvalidCastException ();

			clone.Workpieces = new ObservableCollection<_Workpiece>(
										ListClone (this.workpieces));

			// The field is assigned directly here, while the workpiece list above goes through its
			// property setter.
			clone.transformation = SafeClone (transformation);

			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			WorkpieceAdapter workpieceAdapter = node as WorkpieceAdapter;

			if (workpieceAdapter == null)
				throw new InvalidCastException ();

			// ConvertAbstractList handles the abstract element type _Workpiece, and the setter
			// pairs it with SetAbstractElementCollection.
			this.Workpieces = ConvertAbstractList<_Workpiece>
				(useVersion, workpieceAdapter.Workpieces);

			this.Transformation = Convert<Transformation>
				(useVersion, workpieceAdapter.Transformation);

			base.FillMembersFrom (node, useVersion);
		}

		public override void Accept (VisitorBase v)
		{ v.VisitWorkpieceAdapter (this); }

		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);

			foreach (_Workpiece workpiece in this.workpieces)
				workpiece.Accept(v);

			if (this.transformation != null)
				this.transformation.Accept(v);
		}

		public ObservableCollection<_Workpiece> Workpieces
		{
			get { return this.workpieces; }
			set
			{ this.SetAbstractElementCollection<_Workpiece> (ref this.workpieces, value); }
		}

		public Transformation Transformation
		{
			get { return this.transformation; }
			set { this.SetElement<Transformation> (ref transformation, value); }
		}


		override public string[] AlwaysVisible
		{
			get
			{
				// Appends the same five entries as ToolAdapter after the base list; every read
				// builds a new array.
				return
					base.AlwaysVisible.Concat(
						new[]
					{
						A.g.bn(26480),
						A.g.bn(26509),
						A.g.bn(26532),
						A.g.bn(26557),
						A.g.bn(26584),	
					}
					).ToArray();
			}
		}

		override public string[] AlwaysEditable
		{
			get
			{
				// Lists the same entries as AlwaysVisible, so those members are both shown and
				// editable.
				return
						base.AlwaysEditable.Concat (
												new[]
												{
													A.g.bn(26480),
													A.g.bn(26509),
													A.g.bn(26532),
													A.g.bn(26557),
													A.g.bn(26584),	
												}
			).ToArray();
			}
		}
	}
}
