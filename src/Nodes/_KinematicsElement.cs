namespace gdml.Nodes
{
	/// <summary>
	/// An element of a kinematics definition.
	/// </summary>
	public interface _KinematicsElement : System.ICloneable, IAccepting
	{
	}
}
