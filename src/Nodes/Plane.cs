using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Describes a cartesian axes system plane.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<Plane>))]
	[Editor(typeof(LocalizedEnumEditor<Plane>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum Plane
	{
		/// <summary>
		/// The XY plane of a cartesian axes system.
		/// </summary>
		XY = 0,
		/// <summary>
		/// The YZ plane of a cartesian axes system.
		/// </summary>
		YZ = 1,
		/// <summary>
		/// The XZ plane of a cartesian axes system.
		/// </summary>
		XZ = 2
	}
}
