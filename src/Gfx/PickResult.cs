using System;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCCoreApi;
using BinarySpaces.SimNCMachineApi;

namespace gdml.Gfx
{
	/// <summary>
	/// One hit of a pick ray: the shape node, its face mesh (null unless asked for; owned and
	/// disposed here), the ray length and the hit position, and the ray itself.
	/// </summary>
	public class PickResult : IDisposable
	{
		public PickResult(MachineNodeShapeBase node, FaceMesh faceMesh, double rayLength, SPoint3 position, SPoint3 rayPoint, SVector3 rayDirection)
		{
			MachineNode = node;
			FaceMesh = faceMesh;
			RayLength = rayLength;
			Position = position;
			RayPoint = rayPoint;
			RayDirection = rayDirection;
		}

		public MachineNodeShapeBase MachineNode { get; }

		public FaceMesh FaceMesh { get; }

		public double RayLength { get; }

		public SPoint3 Position { get; }

		public SPoint3 RayPoint { get; }

		public SVector3 RayDirection { get; }

		public void Dispose()
		{
			FaceMesh?.Dispose();
		}
	}
}
