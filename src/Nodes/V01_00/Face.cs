/*
 * Describes one face by a required VertexIndices element, an optional NormalIndices element and an
 * optional colour. A new face starts with an empty VertexIndices and no normals. Clone copies the
 * children through AlwaysClone and SafeClone, and FillMembersFrom converts both to the requested
 * version. VisitChildren visits base children, then vertex indices, then normal indices.
 */
using System;
using gdml.Attributes;
using System.Drawing;

namespace gdml.Nodes.V01_00
{
	#region Face
	[Serializable]
	public class Face : __Node
	{
		[GDMLAttribute(Use = Attributes.Use.Optional)]
		protected Color? color;

		[GDMLElement(MinOccurs = 1, MaxOccurs = 1)]
		private VertexIndices vertexIndices;

		[GDMLElement(MinOccurs = 0, MaxOccurs = 1)]
		private NormalIndices normalIndices;

		#region Construction / Destruction

		public Face() : base()
		{
			this.VertexIndices = new VertexIndices();
			this.NormalIndices = null;
		}
		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Face;
			clone.color = this.color;
			// SafeClone is used for the normals, which stay null unless they are set; the vertex
			// indices go through AlwaysClone.
			clone.VertexIndices = AlwaysClone(this.vertexIndices);
			clone.NormalIndices = SafeClone(this.normalIndices);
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
			var other = node as Face;
			this.color = other.color;
			this.VertexIndices = Convert(useVersion, other.VertexIndices);
			this.NormalIndices = Convert(useVersion, other.NormalIndices);
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitFace(this); }

		public override void VisitChildren(Visitors.VisitorBase v)
		{
			base.VisitChildren(v);

			// NormalIndices is null by default, so it must be skipped when absent; VertexIndices
			// is checked the same way.
			if (this.vertexIndices != null)
				this.vertexIndices.Accept(v);

			if (this.normalIndices != null)
				this.normalIndices.Accept(v);
		}

		#endregion

		#region Public Members

		public Color? Color { get { return this.color; } set { this.color = value; } }

		public VertexIndices VertexIndices { get { return this.vertexIndices; } set { this.SetElement(ref this.vertexIndices, value); } }

		public NormalIndices NormalIndices { get { return this.normalIndices; } set { this.SetElement(ref this.normalIndices, value); } }
		#endregion
	}
	#endregion
}
