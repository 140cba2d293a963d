using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This parameter defines the restrictions during the run off a G-Code block, wether the complete kinematic
	/// chain or the active axes only are switched to their direct drive values.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<DirectDrive>))]
	[Editor(typeof(LocalizedEnumEditor<DirectDrive>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum DirectDrive
	{
		/// <summary>
		/// Repositioning in Direct Drive Motion switches all axes to direct drive, even not previously active axes
		/// (Attention: NC code defective simulation)
		/// </summary>
		ALL = 0,
		/// <summary>
		/// Repositioning in Direct Drive Motion switches only previously active axes (as in reality).
		/// </summary>
		ACTIVE_ONLY = 1,
		/// <summary>
		/// No repositioning in Direct Drive Motion. Geometry of all axes remain constant during translation.
		/// (Attention: No realistic repositioning process during direct drive motion)
		/// </summary>
		NONE = 2,
	}
}
