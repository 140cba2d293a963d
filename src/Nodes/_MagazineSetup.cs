namespace gdml.Nodes
{
	/// <summary>
	/// The setup of a magazine: an adapter list or a generic adapter.
	/// </summary>
	public interface _MagazineSetup : System.ICloneable, IAccepting
	{
	}
}
