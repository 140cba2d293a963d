using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This attribute can be used either to define default names for workpieces, fixtures or tools or to change
	/// the color for all shapes of the same type globally or at machine or axis level
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<Nodes.ComponentType>))]
	[Editor(typeof(LocalizedEnumEditor<Nodes.ComponentType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ComponentType : uint
	{
		/// <summary>
		/// Tool, or no fixture shape that was defined via fixture node or a machine element assembly name "FIXTURE"
		///	in case of an user shape, or unknown, if this is not defined
		/// </summary>
		TOOL = 0,
		/// <summary>
		/// Represents a "simple" fixture shape.
		/// </summary>
		FIXTURE = 1, //simple fixture shape
		/// <summary>
		/// Workpiece
		/// </summary>
		WORKPIECE = 2,
		/// <summary>
		/// Neww entry for infill-strategies. Only used at components, which are in miscellaneous nodes tag. In this
		/// case a user Advanced Item must be defined with the machine element assembly name and a value
		/// equal to the type name given in this simulation configuration
		/// </summary>
		OTHER = 3,
	}
}
