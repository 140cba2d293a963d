/*
 * A class-level attribute that can be applied several times, each naming one field. It carries a
 * replacement default, a Use, a Fixed flag and a format, and GDMLAttributeAttribute.Override
 * copies all four onto a field's attribute.
 */
using System;
using System.ComponentModel;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	class GDMLAttributeOverrideAttribute : Attribute
	{
		string _fieldName;
		Object defaultValue;
		Use use;
		bool isFixed;
		string format;

		public GDMLAttributeOverrideAttribute(string fieldName)
		{
			_fieldName = fieldName;
			if (isFixed)
			{
				if (defaultValue == null)
				{
					throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
				}
			}
		}

		public GDMLAttributeOverrideAttribute(string fieldName, Object defaultValue)
		{
			_fieldName = fieldName;
			this.defaultValue = defaultValue;
			if (isFixed)
			{
				if (defaultValue == null)
				{
					throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
				}
			}
		}

		public GDMLAttributeOverrideAttribute(string fieldName, Type type, string value)
		{
			_fieldName = fieldName;
			// The default value is converted with the type's TypeConverter and the invariant
			// culture, not with FromXml as GDMLAttributeAttribute does. So the string formats the
			// two attributes accept can differ.
			defaultValue = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
			if (isFixed && defaultValue == null)
			{
				throw new System.ArgumentException("defaultValue is null for a fixed GdmlAttribute.");
			}
		}

		public string FieldName
		{
			get { return this._fieldName; }
		}

		public bool Fixed
		{
			get { return this.isFixed; }
			set
			{
				// Setting Fixed to true also forces Use to Required. Setting it to false leaves
				// Use as it was.
				this.isFixed = value;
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
	}
}
