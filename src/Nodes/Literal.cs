namespace gdml.Nodes
{
	/// <summary>
	/// Element names that node classes give in attributes and lookups.
	/// </summary>
	public static class Literal
	{
		public const string Axis = "Axis";
		public const string Assembly = "Assembly";
	}
}
