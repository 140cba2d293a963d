/*
 * Converts between the strings found in XML attributes or text and typed .NET values, using
 * reflection. FromXml first looks for a public static FromXml(string, IFormatProvider) on the
 * target type. Failing that, it handles strings, Color, bool, Nullable<>, ObservableCollection<>,
 * arrays, enums and IConvertible types, and throws for anything else. ToXml goes the other way:
 * arrays become "{a}{b}", collections are space-joined, Color is "R G B", bool is "1" or "0", and
 * flags enums are space-separated names. Each of these forms is one that FromXml splits or parses
 * back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace gdml.Attributes
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// A type's own static FromXml takes priority over every built-in case below, and it always
		/// receives the invariant culture.
		/// </summary>
		public static Object FromXml(this string str, Type targetType)
		{
			{
				MethodInfo mi = targetType.GetMethod("FromXml", BindingFlags.Static | BindingFlags.Public, null, new Type[] { typeof(string), typeof(IFormatProvider) }, null);
				if (mi != null)
					return mi.Invoke(null, new object[] { str, System.Globalization.CultureInfo.InvariantCulture });
			}

			if (targetType == typeof(String))
				return str;

			string[] args;

			if (targetType == typeof(System.Drawing.Color))
			{
				// Values may be separated by spaces, tabs, commas or semicolons, and empty entries
				// are dropped. So "255, 0, 128" yields three values rather than five. FromArgb
				// with three values builds an opaque color and throws if any value is outside
				// 0–255.
				args = str.Split(new char[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
				if (args.Length != 3)
					throw new FormatException("Color must have exactly three values.");

				System.Drawing.Color color = System.Drawing.Color.FromArgb(
					int.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture),
					int.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture),
					int.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture));

				return color;
			}

			if (targetType == typeof(Boolean))
			{
				// TryParse accepts "true" or "false" in any case. Anything else must be an
				// integer, and any nonzero value means true: "1" gives true, "0" gives false and
				// "2" gives true. Non-numeric text throws FormatException.
				if (!Boolean.TryParse(str, out bool b))
					b = (int.Parse(str) != 0);
				return b;
			}

			if (targetType.IsGenericType)
			{
				Type genericDefinition = targetType.GetGenericTypeDefinition();
				if (genericDefinition == typeof(System.Nullable<>))
				{
					System.Type underlyingType = targetType.GetGenericArguments()[0];
					// An empty or null string gives null for a nullable target. Otherwise the text
					// is converted as the underlying type, so "5" for int? gives a boxed 5.
					if (string.IsNullOrEmpty(str))
						return null;

					return FromXml(str, underlyingType);
				}

				if (genericDefinition == typeof(System.Collections.ObjectModel.ObservableCollection<>))
				{
					System.Type itemType = targetType.GetGenericArguments()[0];
					System.Collections.IList list = Activator.CreateInstance(targetType) as System.Collections.IList;
					// Items are separated only by spaces, and repeated spaces are skipped, so "1 2
					// 3" gives three items. Each item is converted recursively as the item type.
					foreach (string value in str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					{
						list.Add(FromXml(value, itemType));
					}
					return list;
				}

				return null;    //unknow all other generic types will return a null  
			}

			if (targetType.IsArray)
			{
				Type elementType = targetType.GetElementType();
				// Each element is wrapped in braces, so splitting on both brace characters turns
				// "{1}{2}" into "1" and "2". Text without braces becomes a single element, and ""
				// or "{}" gives an empty array.
				string[] strings = str.Split("{}".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				Array array = Array.CreateInstance(elementType, strings.Length);
				for (int i = 0; i < strings.Length; ++i)
				{
					array.SetValue(FromXml(strings[i], elementType), i);
				}
				return array;
			}

			if (typeof(Enum).IsAssignableFrom(targetType))	//targetType is enum
			{
				// For [Flags] enums, space-separated names are ORed together, so "A B" gives A|B
				// and an empty string gives 0. Each value passes through uint, so a negative
				// underlying value makes Convert.ToUInt32 throw OverflowException.
				bool isFlagAble = (targetType.GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0);
				if (isFlagAble)
				{
					string[] names = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					uint value = 0;
					foreach (string name in names)
					{
						value |= Convert.ToUInt32(Enum.Parse(targetType, name));
					}
					return Enum.ToObject(targetType, value);
				}
				else
					return Enum.Parse(targetType, str);
			}

			// Numbers, dates and the other convertible values are read with the invariant culture.
			if (typeof(IConvertible).IsAssignableFrom(targetType))
				return Convert.ChangeType(str, targetType, System.Globalization.CultureInfo.InvariantCulture);

			// Reached only when the type has no static FromXml and none of the cases above
			// matched.
			throw new FormatException("Don't know how to convert type '" + targetType.ToString() + "' from xml.");
		}

		/// <summary>
		/// A null object gives an empty string. Otherwise this behaves exactly like ToXml with no
		/// format.
		/// </summary>
		public static string ToXml(this object obj)
		{
			if (obj == null)
				return string.Empty;

			return ToXml(obj, null);
		}

		public static string ToXml(this object obj, string format)
		{
			MethodInfo mi = null;

			if (obj == null)
				return string.Empty;

			// With a format, a type's ToXml(string, IFormatProvider) wins over every built-in
			// case. Without a format, a ToXml(IFormatProvider) is only looked up here; it is
			// called only if the array, collection, Color, bool and flags cases below do not
			// apply. If a format is given and the type has only the one-argument ToXml, that
			// method is never called.
			if (format != null)
			{
				mi = obj.GetType().GetMethod("ToXml", BindingFlags.Instance | BindingFlags.Public, null, new Type[] { typeof(string), typeof(IFormatProvider) }, null);
				if (mi != null)
					return mi.Invoke(obj, new object[] { format, System.Globalization.CultureInfo.InvariantCulture }) as string;
			}
			else
			{
				mi = obj.GetType().GetMethod("ToXml", BindingFlags.Instance | BindingFlags.Public, null, new Type[] { typeof(IFormatProvider) }, null);
			}

			if (typeof(Array).IsInstanceOfType(obj))
			{
				var items = new List<string>();
				foreach (var item in obj as Array)
				{
					// Elements are converted without a format.
					items.Add("{" + item.ToXml() + "}");
				}

				// Each array element is wrapped in the braces that FromXml splits arrays on, so
				// {1, 2} becomes "{1}{2}".
				return String.Join(String.Empty, items.ToArray());
			}
			else if (obj.GetType().IsGenericType && obj.GetType().GetGenericTypeDefinition() == typeof(ObservableCollection<>))
			{
				// Collection elements are joined by spaces, which FromXml splits them on.
				return String.Join(" ", ((System.Collections.IEnumerable)obj).Cast<object>().Select(item => item.ToXml()).ToArray());
			}
			else if (typeof(System.Drawing.Color).IsInstanceOfType(obj))
			{
				var color = (System.Drawing.Color)obj;
				// Only R, G and B are written, in decimal, so the alpha channel is lost.
				return string.Format("{0} {1} {2}", color.R, color.G, color.B);
			}
			else if (typeof(Boolean).IsInstanceOfType(obj))
			{
				// FromXml reads "1" and "0" back through its integer fallback.
				return ((bool)obj) ? "1" : "0";
			}
			else if (typeof(Enum).IsInstanceOfType(obj))
			{
				// Each nonzero defined value whose bits are all set in obj is listed, in the order
				// Enum.GetValues returns. So with A=1, B=2, AB=3 and value 3, the output is "A B
				// AB". Zero-valued members are never listed, so a value of 0 gives "", which
				// FromXml reads back as 0. Non-flag enums fall through to IFormattable and are
				// written as their name when no format is given.
				bool isFlagAble = (obj.GetType().GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0);
				if (isFlagAble)
				{
					uint value = Convert.ToUInt32(obj);
					List<string> names = new List<string>();
					foreach (var item in Enum.GetValues(obj.GetType()))
					{
						uint currentValue = Convert.ToUInt32(item);
						if ((currentValue != 0) && ((value & currentValue) == currentValue))
						{
							names.Add(Enum.GetName(obj.GetType(), item));
						}
					}
					return String.Join(" ", names.ToArray());
				}
			}
			// Last resorts, in order: the type's ToXml(IFormatProvider), then IFormattable with
			// the field's format, then plain ToString.
			if (mi != null)
				return mi.Invoke(obj, new object[] { System.Globalization.CultureInfo.InvariantCulture }) as string;
			// Numbers and dates are printed with the field's format and the invariant culture.
			if (obj is IFormattable formattable)
				return formattable.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			return obj.ToString();
		}
	}
}
