using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This type specifies the types of Machines
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<MachineType>))]
	[Editor(typeof(LocalizedEnumEditor<MachineType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum MachineType : uint
	{
		/// <summary>
		/// Defines a lathe
		/// </summary>
		LATHE = 0,
		/// <summary>
		/// Defines a mill
		/// </summary>
		MILL,
		/// <summary>
		/// Defines a millturn
		/// </summary>
		MILLTURN,
		/// <summary>
		/// Defines a eletro machining
		/// </summary>
		EDM,
		/// <summary>
		/// Defines a other type
		/// </summary>
		OTHER
	}
}
