/*
 * Translation node for GDML version 1.0, holding a single vector. IsIdentity compares each
 * component exactly against the zero vector of the shared Identity instance. IsIgnoreable is true
 * for an identity translation unless ManuallyIgnore is set. Clone and FillMembersFrom copy the
 * vector, and equality and hashing depend on the vector alone.
 */
namespace gdml.Nodes.V01_00
{
	using System;

	using BinarySpaces.SimNCApiBasics;
	using gdml.IO;
	using gdml.Visitors;
	using gdml.Attributes;
	
	[Serializable]
	public class Translation: __Node, IManuallyIgnoreable, _KinematicsElement
	{
		#region Private Fields:
		[GDMLAttribute (Use=Use.Required)]
		private SVector3 trans;

		/// <summary>
		/// Equals does not compare this flag, so two translations that differ only here are equal.
		/// </summary>
		private bool manuallyIgnore;
		#endregion Private Fields:

		#region .ctor:
		public Translation ()
		{ this.trans = new SVector3 (0, 0, 0); }

		// Ctor:
		public Translation(SVector3 translation)
		{ this.trans = translation; }

		// identity Translation
		public static readonly Translation Identity = new Translation ();
		#endregion .ctor:

		#region Public Methods (incl. Properties):
		public override object Clone ()
		{
			Translation clone = base.Clone () as Translation;
			
			clone.trans = this.trans;

			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			// Assumes node is a Translation; otherwise the next line throws a
			// NullReferenceException.
			Translation translation = node as Translation;
			this.trans = translation.trans;

			base.FillMembersFrom (node, useVersion);
		}

		// Accept Visitor:
		public override void Accept (VisitorBase v)
		{ v.VisitTranslation (this); }

		public SVector3 Trans
		{
			get { return this.trans; }
			set { this.trans = value; }
		}

		public bool IsIdentity
		{
			get
			{ 
				// The comparison is exact, so (0,0,1e-9) does not count as identity.
				if (this.trans.X == Translation.Identity.trans.X)
				if (this.trans.Y == Translation.Identity.trans.Y)
				if (this.trans.Z == Translation.Identity.trans.Z)
					return true;
	
				return false;
			}
		}

		// IIgnoreable-Interface
		public bool IsIgnoreable
		{
			get
			{
				if (!this.manuallyIgnore)
				if (this.IsIdentity)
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
		/// Only the vector decides equality; a null or non-Translation argument gives false.
		/// </summary>
		public override bool Equals (object obj)
		{
			Translation translation = obj as Translation;

			if (translation == null)
				return false;
			else
				if (object.Equals (this.Trans, translation.Trans))
					return true;

			return false;
		}

		public override int GetHashCode ()
		{
			// Hashes the same vector that Equals compares, which keeps the two consistent.
			return this.Trans.GetHashCode ();
		}

		/// <summary>
		/// object.Equals lets either operand be null.
		/// </summary>
		public static bool operator == (Translation a, Translation b)
		{ return object.Equals (a, b); }

		public static bool operator != (Translation a, Translation b)
		{ return !object.Equals (a, b); }
		#endregion Public Methods (incl. Properties):
	}
}
