using gdml.IO;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.Attributes;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version JawAdapter.
	/// </summary>
	[Serializable]
	public class JawAdapter : _Node, _ChildNode
														, ITransformable
  {
		/// <summary>
		/// Constructor.
		/// </summary>
		public JawAdapter()
			: base()
		{
			Mountings = new ObservableCollection<Mounting>();
			this.Jaw = null;
			this.Transformation = null;
		} // JawAdapter

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			// Throws on a wrong base type instead of going on with null.
			var result = base.Clone() as JawAdapter;
			if (result == null)
				throw new InvalidCastException();

			// The jaw is cloned through its property, so the copy is attached with
			// SetAbstractElement.
			result.Jaw = SafeClone(this.Jaw);
			result.Mountings = new ObservableCollection<Mounting>(ListClone(this.mountings));
			result.Transformation = SafeClone(this.transformation);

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
			var source = node as JawAdapter;
			if (source == null)
				throw new InvalidCastException();

			// ConvertAbstract keeps the concrete jaw type behind the _Jaw interface.
			this.Jaw = __Node.ConvertAbstract<_Jaw>(useVersion, source.Jaw);
			this.Mountings = ConvertList<Mounting>(useVersion, source.Mountings);
			this.Transformation = __Node.Convert<Transformation>(useVersion, source.Transformation);

			// Base members are filled last, after jaw, mountings and transformation.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			v.VisitJawAdapter(this);
		} // Accept

		/// <summary>
		/// Visit the children before this.
		/// </summary>
		/// <param name="v"></param>
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);
			// Visiting order is base children, then mountings, then jaw, then transformation; null
			// elements are skipped.
			foreach (var item in mountings)
			{
				item.Accept(v);
			} // foreach

			if (jaw != null)
				jaw.Accept(v);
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
			// First match wins; with no match the text is null and the result false.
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

		#region property Jaw

      /// <summary>
      /// Member for the Jaw element.
      /// </summary>
      [GDMLElement(0, 1)] _Jaw jaw;

		/// <summary>
		/// Property for the optional <see cref="_Jaw"/> instance.
		/// </summary>
		public _Jaw Jaw
		{
			get { return jaw; }
			// Uses SetAbstractElement because the value is typed as the _Jaw interface.
			set { SetAbstractElement(ref jaw, value); }
		} // Jaw

		#endregion // Jaw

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
				// Adds to the base list, so these names come on top of whatever the base already
				// lists.
				return base.AlwaysVisible.Concat(new string[]
					{
						nameof(Jaw),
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
				// Matches AlwaysVisible, so every member shown here can also be edited.
				return base.AlwaysEditable.Concat(new string[]
					{
						nameof(Jaw),
						nameof(Transformation),
						_CommonMembers.NodeID,
						_CommonMembers.Annotations,
						_CommonMembers.Name
					}).ToArray();
			} // get
		} // AlwaysEditable

		#endregion // property AlwaysVisible
	} // class JawAdapter
} // namespace
