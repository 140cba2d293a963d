/*
 * Keeps an ordered collection of Face nodes, declared with MinOccurs 1, although the constructor
 * starts it empty. Clone deep-copies it through ListClone, and FillMembersFrom converts each face
 * to the target version with ConvertList. VisitChildren visits base children before each face in
 * order.
 */
using System;
using gdml.Attributes;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
	#region FaceList
	[Serializable]
	public class FaceList : __Node
	{
		[GDMLElement(MinOccurs = 1)]
		private ObservableCollection<Face> faces;

		#region Construction / Destruction

		/// <summary>
		/// The empty collection is set through the Faces setter, so it passes through
		/// SetElementCollection just as any later replacement does.
		/// </summary>
		public FaceList() : base() { this.Faces = new ObservableCollection<Face>(); }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as FaceList;
			clone.Faces = new ObservableCollection<Face>(__Node.ListClone(this.faces));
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
			var other = node as FaceList;
			this.Faces = __Node.ConvertList<Face>(useVersion, other.Faces);
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitFaceList(this); }

		public override void VisitChildren(Visitors.VisitorBase v)
		{
			base.VisitChildren(v);

			foreach (Face f in this.faces)
				f.Accept(v);
		}

		#endregion

		#region Public Members

		public ObservableCollection<Face> Faces { get { return this.faces; } internal set { this.SetElementCollection(ref this.faces, value); } }

		#endregion
	}
	#endregion
}
