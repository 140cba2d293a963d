using gdml.IO;
using System;
using gdml.Attributes;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version of a fixture.
	/// </summary>
	[Serializable]
	public class Fixture : _Group
													, _Fixture
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Fixture()
			: base()
		{
			// These defaults match the GDMLAttribute defaults below, so an omitted attribute reads
			// back the same.
			this.clampType = ClampType.CLAMP;
			this.clampCheckType = ClampCheckType.OVERLAP_FIXTURE;
			this.automaticMode = false;
		} // Fixture

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as Fixture;

			result.clampType = this.clampType;
			result.clampCheckType = this.clampCheckType;
			result.automaticMode = this.automaticMode;

			return result;
		} // Clone

		/// <summary>
		/// Get the GDML version of this class for version checking. - Redirects to GdmlVersion enum
		/// </summary>
		public override IO.GdmlVersion GdmlVersion { get { return IO.GdmlVersion.V01_00; } }

		/// <summary>
		/// Takes all values from another object.
		/// </summary>
		/// <param name="node">The source.</param>
		/// <param name="useVersion">The target version.</param>
		internal override void FillMembersFrom(__Node node, IO.GdmlVersion useVersion)
		{
			var source = node as Fixture;
			// The cast has no check, so a source of another type fails with a
			// NullReferenceException.
			this.clampType = source.clampType;
			this.clampCheckType = source.clampCheckType;
			this.automaticMode = source.automaticMode;
			this.clampDistance = source.clampDistance;

			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			// Children are not visited here; that is left to the base VisitChildren.
			v.VisitFixture(this);
		} // Accept

		/// <summary>
		/// Member for the clampType attribute.
		/// </summary>
		[GDMLAttribute(ClampType.CLAMP)]
		private ClampType clampType;

		/// <summary>
		/// Access for the clampType attribute.
		/// </summary>
		public ClampType ClampType
		{
			get { return clampType; }
			set { clampType = value; }
		} // ClampType

		/// <summary>
		/// Member for the clampCheckType attribute.
		/// </summary>
		[GDMLAttribute(ClampCheckType.OVERLAP_FIXTURE)]
		private ClampCheckType clampCheckType;

		/// <summary>
		/// Access for the clampCheckType attribute.
		/// </summary>
		public ClampCheckType ClampCheckType
		{
			get { return clampCheckType; }
			set { clampCheckType = value; }
		} // ClampCheckType

		/// <summary>
		/// Member for the automaticMode attribute.
		/// </summary>
		[GDMLAttribute(false, Use = Attributes.Use.Optional)]
		private bool automaticMode;

		/// <summary>
		/// Access for the automaticMode attribute.
		/// </summary>
		public bool AutomaticMode
		{
			get { return automaticMode; }
			set { automaticMode = value; }
		} // AutomaticMode

		#region property ClampDistance

		/// <summary>
		/// Member for the clampDistance attribute.
		/// </summary>
		[GDMLAttribute(0.0d)]
		double clampDistance;

		/// <summary>
		/// Property for the clamp distance.
		/// </summary>
		public double ClampDistance
		{
			get { return clampDistance; }
			set
			{
				// Values are checked against 0.0 before being stored, and a rejected value leaves
				// the field unchanged.
				this.CheckArgumentRange(value, 0.0, true);
				clampDistance = value;
			}
		} // ClampDistance

		#endregion // property ClampDistance
	} // class Fixture
} // namespace
