/*
 * Rotation node for GDML version 1.0, holding an axis, an angle and a center. Clone,
 * FillMembersFrom and the copy constructor copy the same three fields, so a new field must be
 * added to each of them. IsIdentity compares every component exactly against the shared Identity
 * instance, which the default constructor builds with axis (1,0,0), angle 0 and center (0,0,0).
 * IsIgnoreable builds on IsIdentity unless ManuallyIgnore is set. The equality operators go
 * through object.Equals, which calls the Equals override.
 */
namespace gdml.Nodes.V01_00
{
	using System;
	using System.Windows;
	using BinarySpaces.SimNCApiBasics;

	using gdml.IO;
	using gdml.Visitors;
	using gdml.Attributes;

	[Serializable]
	public class Rotation: __Node, IManuallyIgnoreable, _KinematicsElement
	{
		#region Private Fields:
		[GDMLAttribute(Use=Use.Required)]
		private SVector3 rotAxis;
		[GDMLAttribute(Use=Use.Required)]
		private double rotAngle;
		/// <summary>
		/// The default text "0.0 0.0 0.0" matches the center that the default constructor sets.
		/// </summary>
		[GDMLAttribute(typeof(SVector3), "0.0 0.0 0.0")]
		private SVector3 rotCenter;

		/// <summary>
		/// Set through ManuallyIgnore; while it is true, IsIgnoreable stays false whatever the
		/// values are.
		/// </summary>
		private bool manuallyIgnore;
		#endregion Private Fields:

		#region .ctor:
		// Default Ctor needed for serialization
		public Rotation ():
		base()
		{
			this.rotAxis = new SVector3 (1, 0, 0);
			this.rotAngle = 0;
			this.rotCenter = new SVector3 (0, 0, 0);
		}

		// copy Ctor:
		public Rotation (Rotation R)
		{
			// A null source does not throw; the fields keep their defaults instead.
			if (R != null)
			{
				this.rotAxis	= R.rotAxis;
				this.rotAngle	= R.rotAngle;
				this.rotCenter	= R.rotCenter;
			}
		}

		// Ctor:
		public Rotation (SVector3 rotationAxis, double rotationAngle)
		{
			this.rotAxis = rotationAxis;
			this.rotAngle = rotationAngle;
		}

		// Ctor:
		public Rotation (SVector3 rotationAxis, double rotationAngle,
						 SVector3 rotationCenter)
		: this (rotationAxis, rotationAngle)
		{
			this.rotCenter = rotationCenter;
		}

		// identity Rotation
		public static readonly Rotation Identity = new Rotation ();
		#endregion .ctor:

		#region Public Methods (incl. Properties):
		public override object Clone ()
		{
			Rotation clone = base.Clone () as Rotation;
			
			clone.rotAxis	= this.rotAxis;
			clone.rotAngle	= this.rotAngle;
			clone.rotCenter	= this.rotCenter;

			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			// Assumes node is a Rotation; any other type makes rot null, and the next line throws
			// a NullReferenceException.
			Rotation rot = node as Rotation;

			this.rotAxis = rot.rotAxis;
			this.rotAngle = rot.rotAngle;
			this.rotCenter = rot.rotCenter; 

			base.FillMembersFrom (node, useVersion);
		}

		// Accept Visitor:
		public override void Accept (VisitorBase v)
		{ v.VisitRotation (this); }

		public SVector3 RotAxis
		{
			get { return this.rotAxis; }
			set { this.rotAxis = value; }
		}

		public double RotAngle
		{
			get { return this.rotAngle; }
			set { this.rotAngle = value; }
		}

		public SVector3 RotCenter
		{
			get { return this.rotCenter; }
			set { this.rotCenter = value; }
		}

		public bool IsIdentity
		{
			get
			{ 
				// Every comparison is exact, so an angle of 1e-12 or an axis of (1,0,1e-12) does
				// not count as identity.
				if (this.rotAngle		== Rotation.Identity.rotAngle)
				if (this.rotCenter.X		== Rotation.Identity.rotCenter.X)
				if (this.rotCenter.Y		== Rotation.Identity.rotCenter.Y)
				if (this.rotCenter.Z		== Rotation.Identity.rotCenter.Z)
				if (this.rotAxis.X			== Rotation.Identity.rotAxis.X)
				if (this.rotAxis.Y			== Rotation.Identity.rotAxis.Y)
				if (this.rotAxis.Z			== Rotation.Identity.rotAxis.Z)
					return true;
	
				return false;
			}
		}

		// IIgnoreable-Interface
		public bool IsIgnoreable
		{
			get
			{
				// Identity already implies an angle of 0, so in effect any rotation whose angle is
				// exactly 0 is ignorable, whatever its axis or center; for example, axis (0,0,1)
				// with angle 0 is ignorable.
				if (!manuallyIgnore)
				if (this.IsIdentity || (this.rotAngle == 0))
					return true;

				return false;
			}
		}

		// IManuallyIgnoreable-Interface
		public bool ManuallyIgnore
		{
			get
			{ return this.manuallyIgnore; }
			set
			{ this.manuallyIgnore = value; }
		}

		/// <summary>
		/// object.Equals boxes each value and calls its Equals, so the axis, the angle and the
		/// center must all match.
		/// </summary>
		public override bool Equals (object obj)
		{
			Rotation rot = obj as Rotation;

			if (rot == null)
				return false;
			else
				if (object.Equals (this.RotAxis, rot.RotAxis))
				if (object.Equals (this.RotAngle, rot.RotAngle))
				{
					if (object.Equals(this.RotCenter, rot.RotCenter))
					return true;
				}

			return false;
		}

		public override int GetHashCode ()
		{
			// XOR of the three part hashes, which keeps it consistent with Equals because both use
			// the same three values.
			return RotAxis.GetHashCode () ^ RotAngle.GetHashCode () ^
				   RotCenter.GetHashCode ();
		}

		/// <summary>
		/// object.Equals accepts null on either side: two nulls are equal, and one null is never
		/// equal to an instance.
		/// </summary>
		public static bool operator == (Rotation a, Rotation b)
		{ return object.Equals (a, b); }

		public static bool operator != (Rotation a, Rotation b)
		{ return !object.Equals (a, b); }
		#endregion Public Methods (incl. Properties):
	}
}
