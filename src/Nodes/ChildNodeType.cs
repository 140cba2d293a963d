using gdml.Design;
using System;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This type specifies the type infos for elements which represents a collection of objects (jaws, cutters etc.) on a machine.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<ChildNodeType>))]
	[Editor(typeof(LocalizedEnumEditor<ChildNodeType>), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum ChildNodeType
	{
		/// <summary>
		/// None
		/// </summary>
		NONE = 0,
		/// <summary>
		/// Cutter
		/// </summary>
		CUTTER = 1 << 0,
		/// <summary>
		/// Fixture
		/// </summary>
		FIXTURE = 1 << 1,
		/// <summary>
		/// Group
		/// </summary>
		GROUP = 1 << 2,
		/// <summary>
		/// Holder
		/// </summary>
		HOLDER = 1 << 3,
		/// <summary>
		/// Jaw
		/// </summary>
		JAW = 1 << 4,
		/// <summary>
		/// Tool
		/// </summary>
		TOOL = 1 << 5,
		/// <summary>
		/// Workpiece
		/// </summary>
		WORKPIECE = 1 << 6,
	}
}
