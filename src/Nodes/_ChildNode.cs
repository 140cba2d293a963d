namespace gdml.Nodes
{
	/// <summary>
	/// A node that can stand among the children of a parent node or a machine.
	/// </summary>
	public interface _ChildNode : System.ICloneable, IAccepting
	{
	}
}
