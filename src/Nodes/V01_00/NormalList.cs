/*
 * Holds Normal nodes, declared with MinOccurs 3, although the constructor starts with none. Clone
 * deep-copies the list through ListClone, and FillMembersFrom converts each normal to the target
 * version with ConvertList. VisitChildren visits base children before each normal in order.
 */
using System;
using gdml.Attributes;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
	#region NormalList
	[Serializable]
	public class NormalList : __Node
	{
		[GDMLElement(MinOccurs = 3)]
		private ObservableCollection<Normal> normals;

		#region Construction / Destruction

		public NormalList() : base() { this.Normals = new ObservableCollection<Normal>(); }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as NormalList;
			clone.Normals = new ObservableCollection<Normal>(__Node.ListClone(this.normals));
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
			var other = node as NormalList;
			this.Normals = __Node.ConvertList<Normal>(useVersion, other.Normals);
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitNormalList(this); }

		public override void VisitChildren(Visitors.VisitorBase v)
		{
			base.VisitChildren(v);

			foreach (Normal n in this.normals)
				n.Accept(v);
		}

		#endregion

		#region Public Members

		/// <summary>
		/// The setter is internal, so code outside the assembly changes the returned collection
		/// instead of replacing it. Replacements pass through SetElementCollection.
		/// </summary>
		public ObservableCollection<Normal> Normals { get { return this.normals; } internal set { this.SetElementCollection(ref this.normals, value); } }
		#endregion
	}
	#endregion
}
