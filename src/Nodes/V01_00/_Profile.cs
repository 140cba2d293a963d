using System;
using System.Collections.ObjectModel;
using gdml.IO;
using gdml.Attributes;
using gdml.Visitors;
using BinarySpaces.SimNCApiBasics;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// Represents the GDML element <c>profile</c>.
	/// </summary>
	[Serializable]
	public abstract class _Profile
		: __Node
	{
		#region Members

		[GDMLAttribute(typeof(SVector2), "0.0 0.0", Use = Use.Required)]
		protected SVector2 startPoint;

		[GDMLElement(1U, uint.MaxValue)]
		protected ObservableCollection<_ProfileElement> elements;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor with init.
		/// </summary>
		public _Profile()
		{
			// Starts with an empty Elements collection, and segments are appended by the caller.
			this.startPoint = new SVector2(0.0, 0.0);
			this.Elements = new ObservableCollection<_ProfileElement>();
		}

		#endregion


		#region Cloning

		/// <summary>
		/// Cloning method.
		/// </summary>
		/// <returns>
		/// A cloned <see cref="_Profile"/> object.
		/// </returns>
		public override object Clone()
		{
			_Profile clone = base.Clone() as _Profile;

			clone.startPoint = this.startPoint;
			// Elements are cloned into a new collection, so the clone's segment list is
			// independent of this one.
			clone.Elements = new ObservableCollection<_ProfileElement>(ListClone(this.elements));

			return clone;
		}

		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// node must be a _Profile. Its segments are converted to useVersion before the base
			// members are filled.
			_Profile source = node as _Profile;

			this.startPoint = source.startPoint;
			this.Elements = ConvertAbstractList<_ProfileElement>(useVersion, source.Elements);

			base.FillMembersFrom(node, useVersion);
		}

		#endregion


		#region Visitor implementation

		/// <inheritdoc/>
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);

			// Segments are visited in collection order, after the base children.
			foreach (_ProfileElement prfElement in this.elements)
				prfElement.Accept(v);
		}
		#endregion


		#region Parent method implementation

		/// <summary>
		/// The orientation of an arc segment.
		/// </summary>
		/// <remarks>
		/// To be used in profile definitions and for computing the boundary of
		/// a polygon in the x,y-plane.<br/>
		/// <c>CLOCKWISE</c> and <c>ANTICLOCKWISE</c> are related to the y-axis
		/// pointing down (standard screen presentation).
		/// </remarks>
		[Browsable(false)]
		public abstract ArcDirection Direction
		{
			// This is read-only here, and each derived profile supplies it. Browsable(false) hides
			// it from property grids.
			get;
		}
		#endregion


		#region Profile properties

		/// <summary>
		/// The 2D coordinates of the start point of the profile.
		/// </summary>
		/// <remarks>
		/// The <c>StartPoint</c> is used as the start point of the
		/// first element in the profile's 
		/// elements collection.
		/// </remarks>
		public SVector2 StartPoint
		{
			get { return this.startPoint; }
			set
			{
				this.startPoint = value;
			}
		}


		/// <summary>
		/// Manages the collection of geometrical segment elements representing
		/// sections of the boundary of a 2D region.
		/// </summary>
		public ObservableCollection<_ProfileElement> Elements
		{
			get { return this.elements; }
			set { this.SetAbstractElementCollection<_ProfileElement>(ref this.elements, value); }
		}

		#endregion
	}
}
