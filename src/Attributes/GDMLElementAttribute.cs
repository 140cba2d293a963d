/*
 * Field attributes that describe how a node field maps to XML. GDMLAttributeAttribute maps a field
 * to an XML attribute with a default, a Use, a Fixed flag and a format. GDMLInnerTextAttribute
 * maps it to inner text with a format, and GDMLElementAttribute maps it to child elements with
 * occurrence bounds, an order and a type name. All three share the abstract GDMLFieldAttribute
 * base.
 */
using System;

namespace gdml.Attributes
{
	public static class Occurance
	{
		/// <summary>
		/// Equals uint.MaxValue, the largest upper bound a uint MaxOcc can hold.
		/// </summary>
		public const uint unbounded = 0xffffffff; // unlimited occurance
	}

	/// <summary>
	/// Gives the three field attributes one common base type.
	/// </summary>
	public abstract class GDMLFieldAttribute : Attribute
	{
		protected GDMLFieldAttribute()
		{ }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class GDMLAttributeAttribute : GDMLFieldAttribute
	{
		Object defaultValue;
		Use use;
		bool isFixed;
		string format;

		public GDMLAttributeAttribute()
		{
			if (isFixed)
			{
				if (defaultValue == null)
				{
					throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
				}
			}
		}

		public GDMLAttributeAttribute(Object defaultValue)
		{
			this.defaultValue = defaultValue;
			if (isFixed)
			{
				if (defaultValue == null)
				{
					throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
				}
			}
		}

		public GDMLAttributeAttribute(Type type, string value)
		{
			// The default is parsed with FromXml, so it takes that method's forms: "255 0 0" for a
			// Color, "1" for a bool, and space-separated names for a flags enum.
			defaultValue = value.FromXml(type);
			if (isFixed)
			{
				if (defaultValue == null)
				{
					throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
				}
			}
		}

		public bool Fixed
		{
			get { return this.isFixed; }
			set
			{
				this.isFixed = value;
				// Setting Fixed to true also forces Use to Required. Setting it to false leaves
				// Use unchanged.
				if (isFixed)
				{
					use = Use.Required;
				}
			}
		}

		public string Format
		{
			get { return this.format; }
			set { this.format = value; }
		}

		public Object DefaultValue
		{
			get { return defaultValue; }
		}

		public Use Use
		{
			get { return use; }
			set { use = value; }
		}

		/// <summary>
		/// All four settings are replaced, so a default or format that the override leaves null
		/// clears this attribute's value too.
		/// </summary>
		internal void Override(GDMLAttributeOverrideAttribute over)
		{
			this.defaultValue = over.DefaultValue;
			this.use = over.Use;
			this.isFixed = over.Fixed;
			this.format = over.Format;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
	public class GDMLInnerTextAttribute : GDMLFieldAttribute
	{
		string format;

		public GDMLInnerTextAttribute()
		{ }

		public string Format
		{
			get { return this.format; }
			set { this.format = value; }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class GDMLElementAttribute : GDMLFieldAttribute
	{
		/// <summary>
		/// Both bounds are stored as given; MinOcc is not checked against MaxOcc.
		/// </summary>
		public GDMLElementAttribute(uint minOcc, uint maxOcc)
		{
			MinOcc = minOcc;
			MaxOcc = maxOcc;
		}

		/// <summary>
		/// One optional occurrence, unless the named bounds below say otherwise.
		/// </summary>
		public GDMLElementAttribute()
			: this(0, 1)
		{ }

		public uint MinOcc { get; set; }
		public uint MaxOcc { get; set; }
		/// <summary>
		/// The other names under which the node classes give the bounds.
		/// </summary>
		public uint Min { get => MinOcc; set => MinOcc = value; }
		/// <summary>
		/// Every alias reads and writes the same two properties, so Min, MinOccurrence and
		/// MinOccurs always agree with MinOcc, and likewise for the Max forms.
		/// </summary>
		public uint Max { get => MaxOcc; set => MaxOcc = value; }
		public uint MinOccurrence { get => MinOcc; set => MinOcc = value; }
		public uint MaxOccurrence { get => MaxOcc; set => MaxOcc = value; }
		public uint MinOccurs { get => MinOcc; set => MinOcc = value; }
		public uint MaxOccurs { get => MaxOcc; set => MaxOcc = value; }
		/// <summary>
		/// Defaults to 0 when not set.
		/// </summary>
		public uint Order { get; set; }
		public string TypeName { get; set; }
	}
}
