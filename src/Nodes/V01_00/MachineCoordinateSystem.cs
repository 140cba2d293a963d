using System;
using gdml.Attributes;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
	#region MachineCoordinateSystem

	/// <summary>
	/// Places the geometry subtree under NodeName at a world translation and rotation; superseded
	/// by CoordinateSystems.
	/// </summary>
	[Serializable]
	[Obsolete("Please use 'CoordinateSystems'.")]
	public class MachineCoordinateSystem : _Transformation
	{
		#region Private Members

		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string nodeName;

		#endregion

		#region Construction / Destruction

		/// <summary>
		/// Starts with an empty name, though the attribute is required and must reference a
		/// geometry node.
		/// </summary>
		public MachineCoordinateSystem() : base() { nodeName = ""; }
		public MachineCoordinateSystem(string nodeName) : base() { this.nodeName = nodeName; }

		/// <summary>
		/// Creates a new MCS with the specified translation and rotation
		/// </summary>
		/// <param name="nodeName">The name of the node that should be linked</param>
		/// <param name="translation">World translation of the MCS</param>
		/// <param name="rotationAxis">World rotation axis of the MCS</param>
		/// <param name="rotationAngle">World rotation angle of the MCS in degree</param>
		public MachineCoordinateSystem(
			string nodeName,
			BinarySpaces.SimNCApiBasics.SVector3 translation,
			BinarySpaces.SimNCApiBasics.SVector3 rotationAxis,
			double rotationAngle)
			: base()
		{
			this.nodeName = nodeName;
			this.translation = new Translation(translation);
			// The angle is in degrees, as the constructor parameter documents.
			this.rotation = new Rotation(rotationAxis, rotationAngle);
		}

		/// <summary>
		/// Creates a new MCS with the specified translation only
		/// </summary>
		/// <param name="nodeName">The name of the node that should be linked</param>
		/// <param name="translation">World translation of the MCS</param>
		public MachineCoordinateSystem(
			string nodeName,
			BinarySpaces.SimNCApiBasics.SVector3 translation) : base()
		{
			this.nodeName = nodeName;
			// Sets no rotation, so rotation stays as the base constructor left it.
			this.translation = new Translation(translation);
		}

		/// <summary>
		/// Creates a new MCS with the specified rotation only
		/// </summary>
		/// <param name="nodeName">The name of the node that should be linked</param>
		/// <param name="rotationAxis">World rotation axis of the MCS</param>
		/// <param name="rotationAngle">World rotation angle of the MCS in degree</param>
		public MachineCoordinateSystem(
			string nodeName,
			BinarySpaces.SimNCApiBasics.SVector3 rotationAxis,
			double rotationAngle)
			: base()
		{
			this.nodeName = nodeName;
			// Sets no translation, so translation stays as the base constructor left it.
			this.rotation = new Rotation(rotationAxis, rotationAngle);
		}

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as MachineCoordinateSystem;
			clone.nodeName = this.nodeName;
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
			// Here the base members are filled before nodeName, unlike most nodes of this version;
			// both orders copy the same data.
			base.FillMembersFrom(node, useVersion);
			MachineCoordinateSystem other = node as MachineCoordinateSystem;
			nodeName = other.nodeName;
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitMachineCoordinateSystem(this); }

		#endregion

		#region Public Members

		/// <summary>
		/// Gets/Sets the node name that is used as the root node of the subtree to display at the 
		/// machine coordinate system. This mandatory attribute MUST reference a valid geometry node!
		/// </summary>
		[Browsable(false)]
		public string NodeName { get { return nodeName; } set { nodeName = value; } }

		#endregion
	}
	#endregion
}
