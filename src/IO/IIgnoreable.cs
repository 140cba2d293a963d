/*
 * IIgnoreable reports whether an object can be ignored, and IManuallyIgnoreable adds a settable
 * ManuallyIgnore flag.
 */
namespace gdml.IO
{
	interface IIgnoreable
	{
		bool IsIgnoreable { get; }
	}

	interface IManuallyIgnoreable : IIgnoreable
	{
		bool ManuallyIgnore { get; set; }
	}
}
