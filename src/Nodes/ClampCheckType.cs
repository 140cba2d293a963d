using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Enumeration to describe the mode used in a clamp action to search related components on units (jaws, fixtures).
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ClampCheckType>))]
	[Editor(typeof(LocalizedEnumEditor<ClampCheckType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum ClampCheckType
	{
		/// <summary>
		/// Check shape overlap between the workpiece and all jaws on the holders currently defined in the clamp action.
		/// This method is not reliably, because of possible flooring.
		/// </summary>
		OVERLAP_JAW = 0,
		/// <summary>
		/// Check shape overlap between the workpieceand all jaws on all holders currently mounted to the spindle.
		/// Means: No clamp requirements definition necessary.
		/// This method is not reliably, because of possible flooring.
		/// </summary>
		OVERLAP_JAWS = 1,
		/// <summary>
		/// Check shape overlap between the workpiece and all fixtures on all fixturesupports currently mounted to the spindle.
		/// Means: Clamp requirements are not used.
		/// This method is not reliably, because of possible flooring.
		/// </summary>
		OVERLAP_FIXTURE = 2,
		/// <summary>
		/// Searches components previously selected by the user by area ray picking near the workpiece.
		/// With a ray picking sphere radius of 0.01 mm.
		/// </summary>
		NEAREST_JAW = 3,
		/// <summary>
		/// Searches components previously selected by the user by area ray picking near the workpiece.
		/// With a ray picking sphere radius of 0.01 mm.
		/// </summary>
		NEAREST_FIXTURE = 4,
		/// <summary>
		/// Same as OVERLAP_JAW, but with result pass thru, if clamp action is interpreted in an asynchron motion situation
		/// (i.e. in real machine)
		/// </summary>
		ASYNC = 5,
		/// <summary>
		/// Same as NEAREST_JAW, but with result pass thru, if clamp action is interpreted in an asynchron motion situation.
		/// </summary>
		FORCE_ASYNC = 6,
		/// <summary>
		/// Same as OVERLAP_JAW, but without result pass thru, if clamp action is interpreted in an asynchron motion situation
		/// (i.e. in real machine)
		/// </summary>
		SYNC = 7,
		/// <summary>
		/// Same as NEAREST_JAW, but without result pass thru, if clamp action is interpreted in an asynchron motion situation.
		/// </summary>
		FORCE_SYNC = 8,
	}
}
