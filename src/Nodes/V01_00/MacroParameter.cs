/*
 * Pairs an identifier with a value for a macro. value is the optional GDML attribute, valueString
 * is a text form with no GDML attribute, and index is the parameter's position in its macro, or -1
 * when the parameter is not built from one. Clone and FillMembersFrom copy all four fields, and
 * ParameterName and Index are read-only.
 */
using System;
using gdml.Attributes;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
	#region MacroParameter
	[TypeConverter(typeof(Design.ParameterTypeConverter))]
	[Serializable]
	public class MacroParameter : __Node
	{
		#region Private Members

		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string identifier;

		[GDMLAttribute(Use=Attributes.Use.Optional)]
		private object value;

		private string valueString;

		private int index;

		#endregion

		#region Construction / Destruction

		public MacroParameter(string identifier) : base()
		{
			this.identifier = identifier;
			this.value = null;
			this.index = -1;
		}

		/// <summary>
		/// Only the text form is filled here; Value stays null.
		/// </summary>
		public MacroParameter(string identifier, string value) : base()
		{
			this.identifier = identifier;
			this.valueString = value;
			this.index = -1;
		}

		internal MacroParameter() : this("value") { }

		/// <summary>
		/// index must address an existing entry of macro.Parameters; this constructor leaves
		/// valueString null.
		/// </summary>
		internal MacroParameter(Plugin.IMacro macro, int index) : base()
		{
			this.identifier = macro.Parameters[index].Identifier;

			// Falls back to the default when the macro holds no value; for example, Value null and
			// DefaultValue 5 give 5.
			this.value = macro.Parameters[index].Value ?? macro.Parameters[index].DefaultValue;

			this.index = index;
		}

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as MacroParameter;
			clone.identifier = this.identifier;
			clone.value = this.value;
			clone.valueString = this.valueString;
			clone.index = this.index;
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
			var other = node as MacroParameter;
			this.identifier = other.identifier;
			this.value = other.value;
			this.valueString = other.valueString;
			this.index = other.index;
			base.FillMembersFrom(node, useVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitMacroParameter(this); }

		#endregion

		#region Public Members
		public string ParameterName { get { return identifier; } }

		public object Value { get { return value; } set { this.value = value; } }

		public string ValueString { get { return valueString; } set { valueString = value; } }

		public int Index { get { return index; } }
		#endregion
	}
	#endregion
}
