using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// As tool or fixture changer, the user can select between a virtual magazine, which allows to poll the user for
	/// tool/fixture replacement at any M6 function or a real magazine. With realmagazines the tail stock should be placed close to the machine and the working
	/// space must be big enough, to avoid crashes between cutting tools and tail stock.
	/// Using a real magazine typically a tail stock must be defined.
	/// The tail stock should have the supporting functionality and Motion-switches named *LeaveCenter* and
	/// *GoCenter* as to: P= prescribed position and V= moving velocity.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<MagazineType>))]
	[Editor(typeof(LocalizedEnumEditor<MagazineType>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum MagazineType
	{
		/// <summary>
		/// Real magazine
		/// </summary>
		REAL,
		/// <summary>
		/// Virtual magazine
		/// </summary>
		VIRTUAL
	}
}
