using gdml.Design;
using System;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// This type specifies the type of technologies used by this shape
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<TechnologyType>))]
	[Editor(typeof(LocalizedEnumEditor<TechnologyType>), typeof(System.Drawing.Design.UITypeEditor))]
	[Flags]
	public enum TechnologyType : uint
	{
		/// <summary>
		/// Technology is unknown
		/// </summary>
		UNKNOWN = 0,
		/// <summary>
		/// Technology is/or supports CenterMilling
		/// </summary>
		CENTERMILLING = 1U << 2,
		/// <summary>
		/// Technology is/or supports Milling
		/// </summary>
		MILLING = 1U << 0,
		/// <summary>
		/// Technology is/or supports PolygonCutting
		/// </summary>
		POLYGONCUTTING = 1U << 8,
		/// <summary>
		/// Technology is/or supports SpinWhileMilling
		/// </summary>
		SPINWHILEMILLING = 1U << 1,
		/// <summary>
		/// Technology is/or supports Threading
		/// </summary>
		THREADING = 1U << 4,
		/// <summary>
		/// Technology is/or supports Turning
		/// </summary>
		TURNING = 1U << 3,
		/// <summary>
		/// Technology is/or supports UAxisTurning
		/// </summary>
		UAXISTURNING = 1U << 7,
		/// <summary>
		/// Technology is/or supports WireCutting
		/// </summary>
		WIRECUTTING = 1U << 5,
		/// <summary>
		/// Technology is/or supports WireTurning
		/// </summary>
		WIRETURNING = 1U << 6,
		/// <summary>
		/// Technology is/or supports DED
		/// </summary>
		DED = 1U << 9,
		/// <summary>
		/// Technology is/or supports GeneralizedTurning
		/// </summary>
		GENERALIZEDTURNING = 1U << 10,
		/// <summary>
		/// Technology is/or supports Probing
		/// </summary>
		PROBING = 1U << 11,
	}
}
