/*
 * Transformation node for GDML version 1.0, made of a translation and a rotation held in base
 * fields; either part may be null. The constructors and Set* methods replace a part with a new
 * node, and each Set* returns IsIdentity for the whole result. The Get* methods report a null or
 * identity part as the neutral value, so GetTransformation can build an STransformation3 even when
 * parts are null. IsIgnoreable simply returns IsIdentity.
 */
namespace gdml.Nodes.V01_00
{
	using System;
	using System.Windows;

	using BinarySpaces.SimNCApiBasics;
	using gdml.Attributes;
	using gdml.IO;
	using gdml.Visitors;

	[Serializable]
	public class Transformation : _Transformation, IIgnoreable
	{
		#region .ctor:
		// Default Ctor
		public Transformation ()
		:base ()
		{}
		
		// Ctor
		public Transformation(SVector3 translation)
		:this ()
		{
			this.translation = new Translation (translation);
		}

		// Ctor
		public Transformation(SVector3 rotationAxis, double rotationAngle)
		:this ()
		{
			this.rotation = new Rotation (rotationAxis,
											rotationAngle);
		}

		// Ctor
		public Transformation(SVector3 translation,
							  SVector3 rotationAxis, double rotationAngle)
		:this (rotationAxis, rotationAngle)
		{
			// The chained constructor has already set the rotation, so only the translation is
			// added here.
			this.translation = new Translation (translation);
		}

		// Ctor
		public Transformation(STransformation3 transformation)
		:this ()
		{
			this.translation = new Translation (transformation.Translation);
			// The axis point is cast to SVector3 because Rotation stores its center as a vector;
			// GetTransformation casts it back to SPoint3.
			this.rotation = new Rotation
									(transformation.RotationAxisDirection,
									 transformation.RotationAngle,
									 (SVector3)transformation.RotationAxisPoint);
		}

		// identity Transformation
		public static readonly Transformation Identity = new Transformation ();
		#endregion .ctor:

		#region Public Methods (incl. Properties):
		/// <summary>
		/// Built the same way as Identity, so the two are equal under Equals but remain separate
		/// instances.
		/// </summary>
		public static readonly Transformation Null
								   = new Transformation();

		public override object Clone ()
		{ return base.Clone () as Transformation; }

		
		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			base.FillMembersFrom (node, useVersion);
		}
		// Accept Visitor:
		public override void Accept (VisitorBase v)
		{ v.VisitTransformation (this); }

		// Property Translation
		public bool SetTranslation (SVector3 translation)
		{
			this.translation = new Translation (translation);
			// The return value tells whether the whole transformation is identity, not just the
			// new translation. For example, translation (0,0,0) with a rotation of angle 30
			// returns false.
			return this.IsIdentity;
		}
		// Property Translation
		public bool SetTranslation (double x, double y, double z)
		{ return SetTranslation (new SVector3 (x, y, z)); }

		public SVector3 GetTranslation ()
		{
			if ((this.translation == null) ||
				 this.translation.IsIdentity
			   )
				return SVector3.ZERO;
			else
				return this.translation.Trans;
		}

		// Property Rotation
		public bool SetRotation(SVector3 rotationAxis,
								double rotationAngle)
		{
			this.rotation = new Rotation (rotationAxis, rotationAngle);
			return this.IsIdentity;
		}

		// Property Rotation
		public bool SetRotation(SVector3 rotationAxis,
								double rotationAngle,
								SVector3 rotationCenter)
		{
			this.rotation = new Rotation (rotationAxis, rotationAngle,
										  rotationCenter);
			return this.IsIdentity;
		}

		// Property Rotation
		public bool SetRotation(Rotation rotation)
		{
			// Stores the given instance itself, so later changes to it show through here; passing
			// null removes the rotation.
			this.rotation = rotation;
			return this.IsIdentity;
		}

		public SVector3 GetRotationAxis ()
		{
			// A null or identity rotation is reported as X_AXIS_POS with angle 0 and center ZERO.
			// A rotation with angle 0 but axis (0,0,1) is not identity, so its stored axis is
			// returned.
			if ((this.rotation == null) || this.rotation.IsIdentity)
				return SVector3.X_AXIS_POS;
			else
				return this.rotation.RotAxis;
		}

		public double GetRotationAngle ()
		{
			if ((this.rotation == null) || this.rotation.IsIdentity)
				return 0;
			else
				return this.rotation.RotAngle;
		}

		public SVector3 GetRotationCenter ()
		{
            if ((rotation == null) || rotation.IsIdentity)
				return SVector3.ZERO;
			else
				return this.rotation.RotCenter;
		}

		// Property Transformation
		public STransformation3 GetTransformation()
		{
			// Built from the four getters, so any missing part comes out as a zero translation or
			// a zero-angle rotation.
			return new STransformation3
				(GetTranslation (),
				 (SPoint3)GetRotationCenter(),	// rotation-center
				 GetRotationAxis (),
				 GetRotationAngle ()
				);
		}

		/// <summary>
		/// Identity only when both the translation and the rotation are identity; a missing part
		/// counts as identity, as in the getters.
		/// </summary>
		public bool IsIdentity
		{
            get
			{
				if ((this.translation == null) || this.translation.IsIdentity)
					return (this.rotation == null) || this.rotation.IsIdentity;
				return false;
			}
		}

		public bool IsIgnoreable
		{ get { return this.IsIdentity; } }

		/// <summary>
		/// object.Equals on the parts means two missing parts match, but a missing part never
		/// matches a present one, even when the present one is identity.
		/// </summary>
		public override bool Equals (object obj)
		{
			Transformation trans = obj as Transformation;

			if (trans == null)
				return false;
			else
				if (object.Equals (this.Translation, trans.Translation))
				if (object.Equals (this.Rotation, trans.Rotation))
					return true;

			return false;
		}

		/// <summary>
		/// XOR of the two part hashes, matching the two parts Equals compares; a missing part
		/// hashes as 0.
		/// </summary>
		public override int GetHashCode ()
		{
			return (this.Translation?.GetHashCode () ?? 0) ^
				   (this.Rotation?.GetHashCode () ?? 0);
		}

		/// <summary>
		/// object.Equals lets either operand be null.
		/// </summary>
		public static bool operator == (Transformation a, Transformation b)
		{ return object.Equals (a, b); }

		public static bool operator != (Transformation a, Transformation b)
		{ return !object.Equals (a, b); }
		#endregion Public Methods (incl. Properties):
	}
}
