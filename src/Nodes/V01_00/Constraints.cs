/*
 * Groups Condition nodes under one element and reports itself ignorable while that list is empty.
 * Clone and FillMembersFrom each build a fresh collection from __Node.ListClone of the source
 * list. VisitChildren hands each condition straight to VisitExpression, the same visitor method
 * that Condition.Accept calls.
 */
using System;
using gdml.Attributes;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
	#region Constraints
	[Serializable]
	public class Constraints : __Node, IO.IIgnoreable
	{
		[GDMLElement]
		private ObservableCollection<Condition> conditions = new ObservableCollection<Condition>();

		#region Construction / Destruction

		public Constraints() : base() { }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Constraints;
			// Assigns the field directly, so the new list skips the SetElementCollection handling
			// that the Conditions setter applies.
			clone.conditions = new ObservableCollection<Condition>(__Node.ListClone(this.conditions));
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
			var other = node as Constraints;

			this.conditions = new ObservableCollection<Condition>(
				__Node.ListClone(other.conditions));

			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitLimitExpressions(this); }

		public override void VisitChildren(Visitors.VisitorBase v)
		{
			foreach (var condition in this.conditions)
				v.VisitExpression(condition);
		}

		#endregion

		#region Public Members

		public ObservableCollection<Condition> Conditions
		{
			get { return this.conditions; }
			set { this.SetElementCollection(ref this.conditions, value); }
		}

		#endregion

		#region IIgnoreable Members

		public bool IsIgnoreable
		{
			// True only for zero conditions; a single condition makes it false.
			get { return this.conditions.Count == 0; }
		}

		#endregion
	}
	#endregion
}
