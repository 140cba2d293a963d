/*
 * Tool adapter node for GDML version 1.0, holding an optional tool, any number of mountings and an
 * optional transformation. Clone deep-copies each child, and FillMembersFrom converts each one
 * from another node to the requested version. VisitChildren visits the base children first, then
 * the tool, each mounting and the transformation. All assignments go through the base Set*
 * helpers. TryGetMounting looks up a mounting's text by its name.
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
	public class ToolAdapter: _Parent, _ChildNode, ITransformable
	{
		/// <summary>
		/// The child count is unbounded, unlike the tool and the transformation, which allow at
		/// most one each.
		/// </summary>
		[GDMLElement(0, UInt32.MaxValue)]
		private ObservableCollection<Mounting> mounting;

		[GDMLElement(0, 1)]
		private _Tool tool;

		[GDMLElement(0, 1)]
		protected Transformation transformation;

		public ToolAdapter()
		:base()
		{
			// Assigning through the properties runs the base element setters, even for these
			// initial values.
			this.Tool = null;
			this.Mountings = new ObservableCollection<Mounting>();
			this.Transformation = null;
		}

		public override object Clone ()
		{
			ToolAdapter clone = base.Clone() as ToolAdapter;

			// Throws an explicit cast error here, instead of a NullReferenceException later, when
			// the base clone is not a ToolAdapter.
			if (clone == null)
				throw new InvalidCastException ();

			clone.Tool = SafeClone (tool);

			clone.Mountings = new ObservableCollection<Mounting>(
										ListClone (mounting));

			clone.Transformation = SafeClone (transformation);

			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			ToolAdapter toolAdapter = node as ToolAdapter;

			if (toolAdapter == null)
				throw new InvalidCastException ();

			// Each kind of member uses its own helper: ConvertAbstract for the tool, ConvertList
			// for the list and Convert for the single transformation.
			this.Tool = ConvertAbstract<_Tool> (useVersion, toolAdapter.Tool);
			this.Mountings = ConvertList<Mounting> (useVersion, toolAdapter.Mountings);
			this.Transformation = Convert<Transformation> (useVersion, toolAdapter.Transformation);

			base.FillMembersFrom (node, useVersion);
		}

		public override void Accept (VisitorBase v)
		{ v.VisitToolAdapter (this); }

		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);

			if (this.tool != null)
				this.tool.Accept(v);

			// Mountings are visited in collection order.
			foreach (Mounting mounting in this.mounting)
				mounting.Accept(v);

			if (this.transformation != null)
				this.transformation.Accept(v);
		}

		public ObservableCollection<Mounting> Mountings
		{
			get { return mounting; }
			internal set
			{ this.SetElementCollection<Mounting> (ref mounting, value); }
		}

		public bool TryGetMounting (string mountingName, out string text)
		{
			// Returns the first mounting whose name matches by ordinal ==, so later duplicates are
			// never reached. When nothing matches, text is null.
			foreach (Mounting mounting in this.mounting)
			if (mounting.MountingName == mountingName)
			{
				text = mounting.Text;
				return true;
			}

			text = null;
			return false;
		}

		public _Tool Tool
		{
			get { return this.tool; }
			set { this.SetAbstractElement<_Tool,_Tool> (ref this.tool, value); }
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
				// Concat keeps the base entries first and appends the five entries after them;
				// every read builds a new array.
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
				// Lists the same five entries as AlwaysVisible, so those members are both shown
				// and editable.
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
