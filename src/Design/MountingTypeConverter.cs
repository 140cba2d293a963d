/*
 * A TypeConverter that shows a Mounting as text. Converting to string gives its MountingName,
 * followed by " = " and its Text when Text is non-empty, for example "A = B". Any other value or
 * target type is passed to the base TypeConverter. CanConvertTo reports string as always
 * supported.
 */
using System;
using System.ComponentModel;

namespace gdml.Design
{
	class MountingTypeConverter : TypeConverter
	{
		#region TypeConverter
		public MountingTypeConverter()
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
				if (typeof(Nodes.V01_00.Mounting).IsInstanceOfType(value))
				{
					Nodes.V01_00.Mounting v = value as Nodes.V01_00.Mounting;
					// Null and empty Text are treated alike, and both give the bare name.
					if (String.IsNullOrEmpty(v.Text))
						return v.MountingName;
					return v.MountingName + " = " + v.Text;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
