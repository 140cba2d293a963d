/*
 * Keeps a list of integer indices written as inner text. Clone and FillMembersFrom each build a
 * new collection with the same ints, so a copy can change its list without affecting the source.
 */
using System;
using gdml.Attributes;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
	#region NormalIndices
	[Serializable]
	public class NormalIndices : __Node
	{
		[GDMLInnerText]
		private ObservableCollection<int> indices;

		#region Construction / Destruction

		public NormalIndices() : base() { this.indices = new ObservableCollection<int>(); }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as NormalIndices;
			clone.indices = new ObservableCollection<int>(this.indices);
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
			var other = node as NormalIndices;			
			this.indices = new ObservableCollection<int>(other.indices);
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitNormalIndices(this); }

		#endregion

		#region Public Members

		/// <summary>
		/// The setter stores the given collection itself, so the caller and the node share it. A
		/// null here makes a later Clone or FillMembersFrom throw ArgumentNullException from the
		/// collection constructor.
		/// </summary>
		public ObservableCollection<int> Indices { get { return this.indices; } set { this.indices = value; } }
		#endregion
	}
	#endregion
}
