/*
 * Converts enum values of T into localized display text for property grids. For a flags enum, the
 * text lists the localized name of every defined member that shares a bit with the value, joined
 * by " | ". For any other enum, a single member is mapped through ResHelper.EnumName. The nullable
 * subclass shows the PropEmpty resource for null instead of an empty string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using gdml.Properties;

namespace gdml.Design
{
	public class LocalizedEnumConverter<T> : TypeConverter
	{
		protected static readonly Type t = typeof(T);
		/// <summary>
		/// Evaluated once per closed generic type, from whether T carries FlagsAttribute.
		/// </summary>
		protected static readonly bool flags = typeof(T).GetCustomAttributes(typeof(FlagsAttribute), false).Length != 0;

		public LocalizedEnumConverter() {
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (value == null) {
				return "";
			}

			if (flags)
			{
				var ui = Convert.ToUInt32(value);
				var names = new List<string>();
				foreach (object en in Enum.GetValues(t))
				{
					// A zero-valued member can never match, so a value of 0 yields an empty
					// string. Composite members are listed too: with A=1, B=4 and AB=5, the value
					// 5 gives all three names.
					if ((ui & Convert.ToUInt32(en)) != 0)
						names.Add(ResHelper.EnumName((T)en));
				}
				return string.Join(" | ", names.ToArray());
			}
			else { 
				// destinationType is not checked, so a string is returned for any requested type.
				return ResHelper.EnumName((T)value);
			}
		}
	}

	public class NullableLocalizedEnumConverter<T> : LocalizedEnumConverter<T>
	{
		public NullableLocalizedEnumConverter() { 
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (value == null) { 
				return Properties.Resources.PropEmpty;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

}
