/*
 * Enumerates interaction modes, with None as the zero default value.
 */
namespace gdml.Gfx
{
	public enum NavActions
	{
		None,
		Rotate,
		Pan,
		Zoom,
		RotateZ,
		MoveAxes,
		MoveOneAxis
	}

}
