using System;
using System.ComponentModel;

namespace gdml.Design
{
	/// <summary>
	/// Shows an Item in property grids as its name, followed by " = " and its text when the text
	/// is not empty.
	/// </summary>
	class ItemTypeConverter : TypeConverter
	{
		#region TypeConverter
		public ItemTypeConverter()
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
				if (typeof(Nodes.V01_00.Item).IsInstanceOfType(value))
				{
					Nodes.V01_00.Item v = value as Nodes.V01_00.Item;
					// Empty or null text shows the bare name, so no trailing " = " appears.
					if (String.IsNullOrEmpty(v.Text))
						return v.ItemName;
					return v.ItemName + " = " + v.Text;
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
