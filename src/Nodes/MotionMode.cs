using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Describes wether sequential axes are affected by the controller to move in parallel or one after another.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<MotionMode>))]
	[Editor(typeof(LocalizedEnumEditor<MotionMode>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum MotionMode
	{
		/// <summary>
		/// Simultaneous motion of all sequential axes
		/// </summary>
		SYNCHRONOUS = 0,
		/// <summary>
		/// Axes are interpoldated one after another
		/// </summary>
		ASYNCHRONOUS = 1,
	}
}
