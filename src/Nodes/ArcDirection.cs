using gdml.Design;
using System.ComponentModel;
using System.Linq;

namespace gdml.Nodes
{
	/// <summary>
	/// Defines the arcs direction for a circle segment or polygons derived from a circle segment.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ArcDirection>))]
	[Editor(typeof(LocalizedEnumEditor<ArcDirection>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ArcDirection
	{
		/// <summary>
		/// Counter clockwise
		/// </summary>
		CCW = 1,
		/// <summary>
		/// Clockwise
		/// </summary>
		CW = 0,
		/// <summary>
		/// Undefined
		/// </summary>
		UNDEFINED = 2
	}
}
