/*
 * Property-grid support for optional colors and annotations. NullableColorConverter shows null as
 * the PropEmpty resource and turns empty text back into null, leaving every other case to
 * ColorConverter. NullableColorEditor paints a black-and-white hatch for null instead of a swatch.
 * AnnotationTypeConverter displays an annotation as its name, followed by " - " and its text when
 * there is text.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace gdml.Design
{
	internal class NullableColorConverter : ColorConverter
	{
		public NullableColorConverter() {
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Null is only special-cased for string output; other destination types go straight to
			// ColorConverter.
			if( destinationType == typeof(string) ) {
				if( value == null )
				{
					return Properties.Resources.PropEmpty;
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// The as-cast yields null for any non-string input, so such values also convert to
			// null here.
			if (string.IsNullOrEmpty(value as string))
				return null;

			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>
	/// Color editor that paints a hatched background when the property is null.
	/// </summary>
	internal class NullableColorEditor : System.Drawing.Design.ColorEditor
	{
		public NullableColorEditor()
		{
		}
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
		{
			if( e.Value == null ) { 
				using (System.Drawing.Brush b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DiagonalCross, Color.Black, Color.White))
					e.Graphics.FillRectangle( b, e.Bounds);
			}
			else
			{
				base.PaintValue(e);
			}
		}
	}



	internal class AnnotationTypeConverter : TypeConverter
	{
		public AnnotationTypeConverter() { }

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				if (typeof(Nodes.V01_00.Annotation).IsInstanceOfType(value))
				{
					var annotation = value as Nodes.V01_00.Annotation;
					// With name "Note": empty text gives "Note", and text "x" gives "Note - x".
					if (string.IsNullOrEmpty(annotation.Text))
						return annotation.AnnotationName;
					else
						return annotation.AnnotationName + " - " + annotation.Text;
				}
			}
			// Non-annotation values and non-string targets fall through to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

}
