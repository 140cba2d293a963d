using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This type specifies wether a tool is a turn tool or a mill tool. This type is solely with relevance for
	/// tools.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ToolType>))]
	[Editor(typeof(LocalizedEnumEditor<ToolType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ToolType
	{
		/// <summary>
		/// Mill Tool
		/// </summary>
		MILLTOOL = 0,
		/// <summary>
		/// Turn Tool
		/// </summary>
		TURNTOOL = 1,
		/// <summary>
		/// Wire Tool
		/// </summary>
		WIRETOOL = 2,
		/// <summary>
		/// Polygon Cutting Tool
		/// </summary>
		POLYGONCUTTINGTOOL = 3,
		/// <summary>
		/// DED Tool
		/// </summary>
		DEDTOOL = 4,
	}
}
