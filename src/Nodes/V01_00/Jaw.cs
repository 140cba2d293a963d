using gdml.IO;
using System;
using gdml.Attributes;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version of a jaw.
	/// </summary>
	[Serializable]
	public class Jaw : _Group
	                    , _Jaw
  {
		/// <summary>
		/// Constructor.
		/// </summary>
		public Jaw() : base()
		{
			// Zero matches every attribute default, so a new jaw equals one read with no clamp
			// attributes.
			this.clampOpen = 0.0;
			this.clampClosed = 0.0;
			this.clampDistance = 0.0;
		} // Jaw

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as Jaw;
			result.clampOpen = this.clampOpen;
			result.clampClosed = this.clampClosed;
			result.clampDistance = this.clampDistance;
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
			// An unchecked cast, so a non-Jaw source fails with a NullReferenceException.
			var source = node as Jaw;
			this.clampOpen = source.clampOpen;
			this.clampClosed = source.clampClosed;
			this.clampDistance = source.clampDistance;

			// Base members are filled last, after the clamp values.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom


		/// <summary>
		/// Member for the clampOpen attribut.
		/// </summary>
		[GDMLAttribute(0.0d)]
		private  double clampOpen;

		/// <summary>
		/// Access for the clampOpen attribute.
		/// </summary>
		public double ClampOpen
		{
			get { return clampOpen; }
			set { clampOpen = value; }
		} // ClampOpen

		/// <summary>
		/// Member for the clampClosed attribute.
		/// </summary>
		[GDMLAttribute(0.0d)]
		double clampClosed;

		/// <summary>
		/// Access for the clampClosed attribute.
		/// </summary>
		public double ClampClosed
		{
			get { return clampClosed; }
			set { clampClosed = value; }
		} // ClampClosed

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
				// Only values that pass the 0.0 range check are stored, which is not required of
				// ClampOpen or ClampClosed.
				this.CheckArgumentRange(value, 0.0, true);
				clampDistance = value;
			}
		} // ClampDistance

		#endregion // property ClampDistance
	} // class Jaw
} // namespace
