namespace gdml.Nodes
{
	/// <summary>
	/// Marks a macro reference.
	/// </summary>
	public interface _MacroReference : System.ICloneable, IAccepting
	{
	}
}
