using gdml.Design;
using System.ComponentModel;
using System.Linq;

namespace gdml.Nodes
{
	/// <summary>
	/// Describes wether some thing is added to or removed from a state.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ObstacleType>))]
	[Editor(typeof(LocalizedEnumEditor<ObstacleType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ObstacleType
	{
		/// <summary>
		/// Add some thing to state
		/// </summary>
		ADD = 0,
		/// <summary>
		/// Remove some thing from state
		/// </summary>
		REMOVE = 1,
	}
}
