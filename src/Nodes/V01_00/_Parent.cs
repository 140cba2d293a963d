using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// Represents the GDML base element <c>parent</c> that contain another 
	/// act as a parent to other node elements.
	/// </summary>
	/// <remarks>
	/// Usually, geometrical solids or volumes are parents to other nodes.
	/// </remarks>
	/// <seealso cref="_ChildNode"/>
	[Serializable]
	public abstract class _Parent : _Node
	{
		#region Members

		[GDMLElement(0U, uint.MaxValue)]
		private ObservableCollection<_ChildNode> children;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor with initialization of storage member.
		/// </summary>
		public _Parent()
		{
			this.Children = new ObservableCollection<_ChildNode>();
		}

		#endregion


		#region Cloning

		/// <summary>
		/// Cloning method.
		/// </summary>
		/// <returns>
		/// A cloned <see cref="_Parent"/> object.
		/// </returns>
		public override object Clone()
		{
			 // Children are rebuilt from ListClone into a new collection. Adding or removing
			 // children in the clone leaves this parent's list unchanged.
			 _Parent prnt = base.Clone() as _Parent;

			 prnt.Children = new ObservableCollection<_ChildNode>(ListClone(this.children));

			 return prnt;
		}


		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// node must be a _Parent. Its children are converted to useVersion before the base
			// members are filled.
			_Parent prnt = node as _Parent;

			this.Children = ConvertAbstractList<_ChildNode>(useVersion, prnt.Children);

			base.FillMembersFrom(node, useVersion);
		}
		#endregion


		#region Visitor implementation

		/// <inheritdoc/>
		public override void VisitChildren(VisitorBase v)
		{
			// The base runs first, so a visitor sees this node's annotations before its child
			// nodes, each in collection order.
			base.VisitChildren(v);

			foreach (_ChildNode childNode in this.children)
				childNode.Accept(v);
		}

		#endregion


		#region Base element properties

		/// <summary>
		/// Manages the collection of child nodes using an <see cref="ObservableCollection{_ChildNode}"/>.
		/// </summary>
		[GDMLChildren]
		public ObservableCollection<_ChildNode> Children
		{
			get { return this.children; }
			internal set { this.SetAbstractElementCollection<_ChildNode>(ref this.children, value); }
		}

		#endregion
	}
}
