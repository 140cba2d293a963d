using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This type specifies wether a solid is valid or invalid (not used for calculation). See also
	/// ProcessInstructions.DeactivateCalculationShapes.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<SolidType>))]
	[Editor(typeof(LocalizedEnumEditor<SolidType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum SolidType
	{
		/// <summary>
		/// SolidType is undefined.
		/// </summary>
		UNDEFINED = 0,
		/// <summary>
		/// Solid is a valid shape definition.
		/// </summary>
		VALID,
		/// <summary>
		/// Solid is an invalid shape definition.
		/// </summary>
		INVALID
	}
}
