namespace gdml.Nodes
{
	/// <summary>
	/// A tool, or a macro reference that stands for one.
	/// </summary>
	public interface _Tool : System.ICloneable, IAccepting
	{
	}
}
