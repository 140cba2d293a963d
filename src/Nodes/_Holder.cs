namespace gdml.Nodes
{
	/// <summary>
	/// A holder, or a macro reference that stands for one.
	/// </summary>
	public interface _Holder : System.ICloneable, IAccepting
	{
	}
}
