namespace gdml.Nodes
{
	/// <summary>
	/// The initial kinematics of a channel.
	/// </summary>
	public interface _InitialKinematics : System.ICloneable, IAccepting
	{
	}
}
