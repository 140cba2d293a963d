using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Defines an explicit rule for axes motions.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<RuleType>))]
	[Editor(typeof(LocalizedEnumEditor<RuleType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum RuleType
	{
		/// <summary>
		/// Motion is allowed for the axis witch has the shortest path to the target position.
		/// </summary>
		SELECT_SHORTEST_ROTATION_OF_AXIS = 0,
		/// <summary>
		/// Motion is allowed only for positive lengths.
		/// </summary>
		SELECT_POSITIVE_ROTATION_OF_AXIS = 1,
		/// <summary>
		/// Motion is allowed only for negative lengths.
		/// </summary>
		SELECT_NEGATIVE_ROTATION_OF_AXIS = 2,
		/// <summary>
		/// This explicit rule is used only, if there are several alternative rules with identical precedence.
		/// </summary>
		DEFAULT_MOTION_AXIS = 3,
	}
}
