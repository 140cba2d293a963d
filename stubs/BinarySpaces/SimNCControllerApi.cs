// Stand-in for the outside SimNC controller API, written for gdml from its callers: only the
// component kinds that the node classes name.
namespace BinarySpaces.SimNCControllerApi
{
	/// <summary>
	/// Kind of a machine component as the controller sees it.
	/// </summary>
	public enum EMachineComponentType
	{
		mctAxis = 1,
		e_MACHINE_FIXTURE,
		Spindle,
		Magazine,
		Tool,
		ToolCarrier,
		Workpiece,
		INITIAL_WORKPIECE,
		FinalWorkpiece,
		BARFEED_DEVICE,
		WorkpieceHandlingDevice,
		eTailstock,
		eSteadyRest,
	}
}
