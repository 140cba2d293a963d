namespace gdml.Nodes.V02_00
{
	/// <summary>
	/// A cutter, or a macro reference that stands for one.
	/// </summary>
	public interface _Cutter : System.ICloneable, IAccepting
	{
	}
}
