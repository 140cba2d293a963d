namespace gdml.Nodes
{
	/// <summary>
	/// An element of a profile: a line or an arc.
	/// </summary>
	public interface _ProfileElement : System.ICloneable, IAccepting
	{
	}
}
