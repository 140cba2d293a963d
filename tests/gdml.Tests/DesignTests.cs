/*
 * Runs node types through the WinForms design-time machinery. TypeDescriptor converters render and
 * parse node text, and a live PropertyGrid reads and writes a Material through its property
 * descriptors. xUnit does not run tests of one collection in parallel, so the WinForms tests share
 * the collection.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// Nodes in a PropertyGrid: the converters' text, and values read and edited through the
	/// grid's descriptors. Localized labels stop at the hidden resources.
	/// </summary>
	[Collection("WinForms")]
	public class DesignTests
	{
		/// <summary>
		/// Uses the converter TypeDescriptor finds for the value's runtime type, so each assertion
		/// checks that node's own converter text.
		/// </summary>
		static string Text(object value) => TypeDescriptor.GetConverter(value).ConvertToString(value);

		[Fact]
		public void ConvertersShowTheNameAndTheTextOnlyWhenThereIsOne()
		{
			var mounting = new Mounting { MountingName = "Clamp 63mm" };
			Assert.Equal("Clamp 63mm", Text(mounting));
			mounting.Text = "M-12";
			Assert.Equal("Clamp 63mm = M-12", Text(mounting));

			Assert.Equal("A1", Text(new Annotation("A1")));
			Assert.Equal("A1 - note", Text(new Annotation("A1", "note")));

			// Only the value counts, not the string form.
			var parameter = new MacroParameter("depth", "5");
			Assert.Equal("depth", Text(parameter));
			parameter.Value = 5;
			Assert.Equal("depth = 5", Text(parameter));
		}

		[Fact]
		public void EmptyTextClearsANullableColourAndLocalizedLabelsStopAtTheHiddenResources()
		{
			TypeConverter converter = TypeDescriptor.GetProperties(new Material())["Ambient"].Converter;
			// A null source and the empty string both give null, which is how the grid clears the
			// nullable Ambient colour.
			Assert.Null(converter.ConvertFrom(null));
			Assert.Null(converter.ConvertFromString(""));
			Assert.Equal(Color.Red, converter.ConvertFromString("Red"));
			Assert.Equal("Red", converter.ConvertToString(Color.Red));
			// Rendering null needs a localized label, and the resource lookup throws
			// MissingManifestResourceException.
			Assert.Throws<MissingManifestResourceException>(() => converter.ConvertToString(null));

			// Enum labels: an empty flag set and null need no label; the others are hidden.
			Assert.Equal("", Text(ChildNodeType.NONE));
			Assert.Equal("", TypeDescriptor.GetConverter(typeof(AccessRights)).ConvertToString(null));
			Assert.Throws<MissingManifestResourceException>(() => Text(AccessRights.READ));
			Assert.Throws<MissingManifestResourceException>(() => TypeDescriptor.GetProperties(new Access())["Rights"].Converter.ConvertToString(null));
		}

		[Fact]
		public void APropertyGridShowsAndEditsANodesValues()
		{
			var material = new Material();
			using (var form = new Form())
			using (var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = material })
			{
				form.Controls.Add(grid);
				form.Show();
				// DoEvents lets the shown form process its pending messages, so the grid has built
				// its items before they are read.
				Application.DoEvents();
				GridItem root = grid.SelectedGridItem;
				// Climbs to the root item, and the next step flattens the children of its
				// categories, so properties can be found by label whatever category holds them.
				while (root.Parent != null)
					root = root.Parent;
				GridItem[] items = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).ToArray();
				GridItem shininess = items.Single(i => i.Label == "Shininess");
				GridItem ambient = items.Single(i => i.Label == "Ambient");
				Assert.Equal(64.0, shininess.Value);
				Assert.Null(ambient.Value);

				// Edits go through the grid's descriptors and keep the setters' rules.
				shininess.PropertyDescriptor.SetValue(material, 200.0);
				// The setter caps Shininess, so 200 reads back as 128.
				Assert.Equal(128.0, shininess.Value);
				PropertyDescriptor colour = ambient.PropertyDescriptor;
				colour.SetValue(material, colour.Converter.ConvertFromString("Red"));
				Assert.Equal(Color.Red, material.Ambient);
				colour.SetValue(material, colour.Converter.ConvertFromString(""));
				Assert.Null(material.Ambient);
			}
		}
	}
}
