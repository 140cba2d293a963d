namespace gdml.Nodes
{
	/// <summary>
	/// An obstacle or an obstacle pair of the collision data.
	/// </summary>
	public interface _Obstacle : System.ICloneable, IAccepting
	{
	}
}
