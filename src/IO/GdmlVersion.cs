using System;

namespace gdml.IO
{
	/// <summary>
	/// GDML Version numbers
	/// </summary>
	public enum GdmlVersion : uint
	{
		/// <summary>
		/// The values read as major and minor digits, so 0100 is version 1.00.
		/// </summary>
		Unknown = 0000,
		V01_00 = 0100,
		V02_00 = 0200,
	}
}
