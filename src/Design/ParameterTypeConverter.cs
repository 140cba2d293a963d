/*
 * A TypeConverter that shows a MacroParameter as text. Converting to string gives its
 * ParameterName, followed by " = " and Value.ToString() when Value is not null. Any other value or
 * target type is passed to the base TypeConverter, and string is always reported as a supported
 * target.
 */
using gdml.Nodes.V01_00;
using System;
using System.ComponentModel;

namespace gdml.Design
{
	class ParameterTypeConverter : TypeConverter
	{
		#region TypeConverter
		public ParameterTypeConverter()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(String)) return true;

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(String))
			{
				if (typeof(MacroParameter).IsInstanceOfType(value))
				{
					MacroParameter v = value as MacroParameter;
					if (v.Value == null)
						return v.ParameterName;
					return v.ParameterName + " = " + v.Value?.ToString();
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
