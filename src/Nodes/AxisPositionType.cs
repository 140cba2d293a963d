using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Describes wether axis position is defined by a set of pairs or a sequence of values.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<AxisPositionType>))]
	[Editor(typeof(LocalizedEnumEditor<AxisPositionType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum AxisPositionType
	{
		/// <summary>
		/// Define axis position by an set of value pairs:
		/// (spindle status => axis displacement)
		/// </summary>
		SET = 0,
		/// <summary>
		/// Define axis position by a sequence of emtpy displacement values.
		/// </summary>
		SEQUENCE = 1,
	}
}
