using gdml.Design;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// Enumeration of the currents state of the fixture solely with relevance for fixtures moved by a slide.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<FixtureState>))]
	[Editor(typeof(LocalizedEnumEditor<FixtureState>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum FixtureState : uint
	{
		/// <summary>
		/// Fixture is not clamped.
		/// </summary>
		OPEN = 0,
		/// <summary>
		/// Fixture is clamped.
		/// </summary>
		CLOSED = 1,
	}
}
