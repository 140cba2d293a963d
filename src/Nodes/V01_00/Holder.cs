using gdml.IO;
using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version of a holder.
	/// </summary>
	[Serializable]
	public class Holder : _Group, _ChildNode
	                    , _Holder
  {
		/// <summary>
		/// Constructor.
		/// </summary>
		public Holder() : base()
		{
			Mountings = new ObservableCollection<Mounting>();
		} // Holder

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as Holder;

			// The clone gets its own list of cloned mountings, so changes to one holder never
			// touch the other.
			result.Mountings = new ObservableCollection<Mounting>(ListClone<Mounting>(this.mountings));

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
			var source = node as Holder;
			// An unchecked cast, so a non-Holder source throws here.
			this.Mountings = __Node.ConvertList<Mounting>(useVersion, source.Mountings);

			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			v.VisitHolder(this);
		} // Accept

		/// <summary>
		/// Visit the children before this.
		/// </summary>
		/// <param name="v"></param>
		public override void VisitChildren(VisitorBase v)
		{
			// Base children come first, then the mountings in list order.
			base.VisitChildren(v);
			foreach (var item in mountings)
			{
				item.Accept(v);
			} // foreach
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
			// Returns the first match only; with no match the text is null and the result false.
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
	} // class Holder
} // namespace
