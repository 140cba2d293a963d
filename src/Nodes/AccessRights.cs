using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Access restriction on a group or a defined component.
	/// The user has always the possibility to disable read or write permissions to any
	/// element of the XML notation. These permissions can be increased by the
	/// following attribute. This feature is used to pass complete libraries to the
	/// customer and to prevent modifications without losing the advantage of the
	/// link reference.
	/// </summary>
	[Editor(typeof(LocalizedEnumEditor<AccessRights>), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumConverter<AccessRights>))]
	public enum AccessRights
	{
		///<summary>
		/// Full write / read access
		///</summary>
		READWRITE,
		///<summary>
		/// only read access
		///</summary>
		READ,
		///<summary>
		/// no access (only for deeper hierarchy levels relevant)
		///</summary>
		NONE,
		/// <summary>
		/// the current writable machine data file parameter settings are not passed on while creating a new
		/// project based on this component
		/// </summary>
		OWNER
	}
}
