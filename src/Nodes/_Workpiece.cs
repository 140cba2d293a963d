namespace gdml.Nodes
{
	/// <summary>
	/// A workpiece, or a macro reference that stands for one.
	/// </summary>
	public interface _Workpiece : System.ICloneable, IAccepting
	{
	}
}
