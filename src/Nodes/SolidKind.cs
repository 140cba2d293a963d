using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Kind specifies how is the solid is used and wich checks are aplied. This allows to check collisions
	/// on the solid or to represent it for visualization.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<SolidKind>))]
	[Editor(typeof(LocalizedEnumEditor<SolidKind>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum SolidKind
	{
		/// <summary>
		/// Repesents the collision balloon or the hull for collision determination.
		/// </summary>
		COLLISION = 0,
		/// <summary>
		/// If attached to a shape, shape union can be generated to remove material in cutting shape checks.
		/// </summary>
		CUTTER = 1,
		/// <summary>
		/// Materialsolid shape for visualization.
		/// </summary>
		RENDER = 2,
	}
}
