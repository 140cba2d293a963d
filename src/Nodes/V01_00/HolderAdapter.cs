using gdml.IO;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.Attributes;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version HolderAdapter.
	/// </summary>
	[Serializable]
	public class HolderAdapter : _Node, _ChildNode
															, ITransformable
  {
		/// <summary>
		/// Constructor.
		/// </summary>
		public HolderAdapter()
			: base()
		{
			Mountings = new ObservableCollection<Mounting>();
			this.Holder = null;
			this.Transformation = null;
		} // HolderAdapter

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			// Throws InvalidCastException instead of returning a half-built clone when the base
			// returns another type.
			var result = base.Clone() as HolderAdapter;
			if (result == null)
				throw new InvalidCastException();

			result.Holder = SafeClone(this.holder);
			result.Mountings = new ObservableCollection<Mounting>(ListClone(this.mountings));
			// Assigns the field directly, unlike Holder, which goes through its setter.
			result.transformation = SafeClone(this.transformation);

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
			var source = node as HolderAdapter;
			if (source == null)
				throw new InvalidCastException();

			// Uses ConvertAbstract because the holder is held through the _Holder interface and
			// can be any concrete holder type.
			this.Holder = __Node.ConvertAbstract<_Holder>(useVersion, source.Holder);
			this.Mountings = ConvertList<Mounting>(useVersion, source.Mountings);
			this.Transformation = __Node.Convert<Transformation>(useVersion, source.Transformation);

			// Base members are filled last, after mountings, holder and transformation.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			v.VisitHolderAdapter(this);
		} // Accept

		/// <summary>
		/// Visit the children before this.
		/// </summary>
		/// <param name="v"></param>
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);
			// Visiting order is base children, then mountings, then holder, then transformation;
			// null elements are skipped.
			foreach (var item in mountings)
			{
				item.Accept(v);
			} // foreach

			if (holder != null)
				holder.Accept(v);
			if (transformation != null)
				transformation.Accept(v);
		} // VisitChildren

		#region property Mountings

		/// <summary>
		/// Member for the Mountings container.
		/// </summary>
		[GDMLElement]
		ObservableCollection<Mounting> mountings;

		/// <summary>
		/// Access for the <see cref="Mounting"/> objects.
		/// </summary>
		public ObservableCollection<Mounting> Mountings
		{
			get { return mountings; }
			internal set { SetElementCollection(ref mountings, value); }
		} // Mountings

		/// <summary>
		/// Helper method that returns the first Mounting with the given name if there is any.
		/// </summary>
		/// <param name="mountingName"></param>
		/// <param name="text">The Text of that Mounting.</param>
		/// <returns>True if there is an Mounting with this name.</returns>
		public bool TryGetMounting(string mountingName, out string text)
		{
			// First match wins, and an empty list always returns false.
			foreach (var mount in mountings)
			{
				if (mount.MountingName == mountingName)
				{
					text = mount.Text;
					return true;
				} // if
			} // foreach

			text = null;
			return false;
		} // TryGetMounting
		#endregion // Mountings

		#region property Holder

      /// <summary>
      /// Member for the Holder element.
      /// </summary>
      [GDMLElement(0, 1)] _Holder holder;

		/// <summary>
		/// Property for the optional <see cref="_Holder"/> instance.
		/// </summary>
		public _Holder Holder
		{
			get { return holder; }
			// Set through SetAbstractElement because the value is typed as the _Holder interface.
			set { SetAbstractElement(ref holder, value); }
		} // Holder

		#endregion // Holder

		#region property Transformation

		/// <summary>
		/// Member for the Transformation element.
		/// </summary>
		[GDMLElement(0, 1)]
		protected Transformation transformation;

		/// <summary>
		/// Access for the Transformation element.
		/// </summary>
		public Transformation Transformation
		{
			get { return transformation; }
			set { SetElement(ref transformation, value); }
		} // Transformation

		#endregion // property Transformation

		#region property AlwaysVisible, Editable

		/// <summary>
		/// The array of nodes attributes the user has to see for that node.
		/// </summary>
		public override string[] AlwaysVisible
		{
			get
			{
				// Adds to the base list rather than replacing it, so duplicates can occur if the
				// base already names these members.
				return base.AlwaysVisible.Concat(new string[]
					{
						nameof(Holder),
						nameof(Transformation),
						_CommonMembers.NodeID,
						_CommonMembers.Annotations,
						_CommonMembers.Name
					}).ToArray();
			} // get
		} // AlwaysVisible

		/// <summary>
		/// The array of nodes attributes the user allowed to edit.
		/// </summary>
		public override string[] AlwaysEditable
		{
			get
			{
				// Uses the same names as AlwaysVisible, so every always-visible member here is
				// also editable.
				return base.AlwaysEditable.Concat(new string[]
					{
						nameof(Holder),
						nameof(Transformation),
						_CommonMembers.NodeID,
						_CommonMembers.Annotations,
						_CommonMembers.Name
					}).ToArray();
			} // get
		} // AlwaysEditable

		#endregion // property AlwaysVisible
	} // class HolderAdapter
} // namespace
