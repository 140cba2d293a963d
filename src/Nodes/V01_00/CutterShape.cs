using System;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
        /// <summary>
        /// Only used for <see cref="IFaceMesh">IFaceMesh</see> nodes that for display purposes represent cutter parts.
        /// That means that this node and its contents won't be displayed in 3D. The only excpetion is the IDFacebox.
        /// </summary>
	[Serializable]
	public class CutterShape : _CutterShape, _ChildNode
	{		
		/// <summary>
		/// default constructor
		/// </summary>
		public CutterShape()
		{
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public override object Clone()
		{
			// No fields of its own, so the base clone is the whole copy.
			return base.Clone() as CutterShape;
		}

		/// <summary>
		/// Get the GDML version this class refers to.
		/// </summary>
		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		/// <summary>
		/// assignment operator.
		/// </summary>
		/// <param name="node">node</param>
		/// <param name="useVersion">gdml version</param>
		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// Nothing extra to copy; kept so the call chain stays the same as in the sibling node
			// types.
			base.FillMembersFrom(node, useVersion);
		}

		/// <summary>
		/// accept operation.
		/// </summary>
		/// <param name="v">Visitor that knows how to interact with this node</param>
		public override void Accept(gdml.Visitors.VisitorBase v)
		{
			// Dispatches to the cutter-specific visit so visitors can treat cutter parts apart
			// from ordinary geometry.
			v.VisitCutterShape(this);
		}
	}
}
