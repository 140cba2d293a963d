/*
 * A named entry with optional text, shown in the designer through ItemTypeConverter and rendered
 * by ToString as "name" or "name = text".
 */
using System;
using gdml.Attributes;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
	#region Item
	[Serializable]
	[TypeConverter(typeof(Design.ItemTypeConverter))]
	public class Item : __Node
	{
		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string name;

		[GDMLInnerText]
		private string text;

		#region Construction / Destruction

		public Item(string name) : base() { this.name = name; this.text = null; }
		/// <summary>
		/// The constructors write the name field directly, so the empty name used here bypasses the
		/// ItemName setter; that setter's non-empty rule applies only to property assignment. Clone
		/// and FillMembersFrom also write the fields directly.
		/// </summary>
		public Item() : this("") { }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Item;
			clone.name = this.name;
			clone.text = this.text;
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
			var other = node as Item;
			this.name = other.name;
			this.text = other.text;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitItem(this); }

		#endregion

		#region Public Members
		[Category("Value")]
		public string ItemName { get { return this.name; } set { if (string.IsNullOrEmpty(value)) throw new ArgumentException("Item name couldn't be empty."); else this.name = value; } }

		[Category("Value")]
		public string Text { get { return this.text; } set { this.text = value; } }

		public override string ToString()
		{
			// For name "x", null or empty text gives "x", while text "5" gives "x = 5".
			if (string.IsNullOrEmpty(this.text))
				return name;
			else
				return name + " = " + this.text;
		}
		#endregion
	}
	#endregion
}
