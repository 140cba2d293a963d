using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This attribute defines weather a clamping or holding function is used to link a component with its
	/// carrier.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ClampType>))]
	[Editor(typeof(LocalizedEnumEditor<ClampType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ClampType
	{
		/// <summary>
		/// Component is clamped
		/// </summary>
		CLAMP,
		/// <summary>
		/// Component is hold
		/// </summary>
		HOLD
	}
}
