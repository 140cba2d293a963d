namespace gdml.Nodes
{
	/// <summary>
	/// A fixture, or a macro reference that stands for one.
	/// </summary>
	public interface _Fixture : System.ICloneable, IAccepting
	{
	}
}
