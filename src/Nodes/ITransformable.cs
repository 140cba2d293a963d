namespace gdml.Nodes
{
	/// <summary>
	/// Transformable interface
	/// </summary>
	public interface ITransformable
	{
		/// <summary>
		/// Gives access to the node's own placement transformation.
		/// </summary>
		V01_00.Transformation Transformation { get; set; }
	}
}
