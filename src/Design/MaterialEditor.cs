/*
 * Edits IMaterial values with the standard color picker. EditValue clones the incoming material,
 * replaces only its Color with the picked color, and returns the clone. PaintValue draws the
 * material's color as the swatch.
 */
using System;
using System.ComponentModel;
using gdml.Gfx;
using gdml.Nodes;

namespace gdml.Design
{
	internal class MaterialEditor : System.Drawing.Design.ColorEditor
	{
		public MaterialEditor() { 
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The incoming object is left unchanged. value must implement ICloneable and clone to
			// an IMaterial.
			var material = (value as ICloneable).Clone() as IMaterial;
			material.Color = (System.Drawing.Color)base.EditValue(context, provider, material.Color);
			return material;
		}
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
		{
			if( e.Value is IMaterial)
			{
				// Rewraps the event with the material's Color so the base editor paints a color
				// swatch.
				System.Drawing.Design.PaintValueEventArgs p = new System.Drawing.Design.PaintValueEventArgs(e.Context, ((IMaterial)e.Value).Color, e.Graphics, e.Bounds);
				base.PaintValue(p);
			}
			else {
				base.PaintValue(e);
			}
		}
	}
}
