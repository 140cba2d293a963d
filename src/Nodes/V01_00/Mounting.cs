using System;
using System.ComponentModel;

using gdml.Design;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// A mounting node for a machine description.
	/// </summary>
	/// <remarks>
	/// This section describes the GDML object <see cref="gdml.Nodes.V01_00.Mounting">Mounting</see>.
	/// <para>
	/// The type of mechanical mounting (e.g. clamp, suction cup, vacuum plate, magnetic coupling ...) is here very flexible.
	/// </para>
	/// <para>
	/// The hole interface, the flange interface, an optional image and a textual description can be attached to it.
	/// </para>
	/// </remarks>
	[Serializable]
	[TypeConverter(typeof(MountingTypeConverter))]
	public class Mounting : __Node
	{		
		/// <summary>
		/// Name of the mounting, e.g. Clamp 63mm 
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="name" use="required"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute(Use = Use.Required)]
		private String name = "";

		/// <summary>
		/// Description, can be used e.g. for the internal machine number.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:complexType&gt;</b>
		/// </remarks>
		[GDMLInnerText]
		private String text;

		/// <summary>
		/// default constructor
		/// </summary>
		public Mounting()
		{			
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public override object Clone()
		{
			// The base clone supplies the node identity; only the two value fields are copied
			// here, and strings are immutable so sharing them is enough.
			Mounting copy = base.Clone() as Mounting;
			copy.name = name;
			copy.text = text;
			return copy;
		}


		/// <summary>
		/// Get the GDML version this class refers to.
		/// </summary>
		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		/// <summary>
		/// assignment operator.
		/// </summary>
		/// <param name="node">node</param>
		/// <param name="useVersion">gdml version</param>
		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// The cast yields null for any other node type, so callers must pass a Mounting or
			// this throws a NullReferenceException.
			Mounting source = node as Mounting;
			name = source.name;
			text = source.text;
			// Own fields are assigned before the base call, so the base sees this node already
			// filled.
			base.FillMembersFrom(node, useVersion);
		}

		/// <summary>
		/// accept operation.
		/// </summary>
		/// <param name="v">Visitor that knows how to interact with this node</param>
		public override void Accept(VisitorBase v)
		{
			v.VisitMounting(this);
		}

		/// <summary>
		/// Name of the mounting, e.g. Clamp 63mm 
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="name" use="required"&gt;</b><br />
		/// </remarks>
		[Category("Value")]
		public string MountingName
		{
			get { return name; }
			set
			{
				// Null and empty are rejected here, although the field starts as an empty string
				// and FillMembersFrom copies without this check.
				if (string.IsNullOrEmpty(value)) throw new ArgumentException("Name must not be empty");
				name = value;
			}
		}

		/// <summary>
		/// Description, can be used e.g. for the internal machine number.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:complexType&gt;</b>
		/// </remarks>
		[Category("Value")]
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public override string ToString()
		{
			// Without text the name alone is shown, e.g. "Clamp 63mm"; otherwise "Clamp 63mm:
			// M-12".
			if (string.IsNullOrEmpty(text)) return name;
			else return name + ": " + text;
		}
	}   
}
