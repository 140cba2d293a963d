namespace gdml.Nodes
{
	/// <summary>
	/// A jaw, or a macro reference that stands for one.
	/// </summary>
	public interface _Jaw : System.ICloneable, IAccepting
	{
	}
}
