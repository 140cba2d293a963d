namespace gdml.Nodes
{
	/// <summary>
	/// Names of the properties that every node kind has, for the AlwaysVisible and
	/// AlwaysEditable lists.
	/// </summary>
	public static class _CommonMembers
	{
		public const string NodeID = nameof(__Node.NodeID);
		public const string Annotations = "Annotations";
		public const string Name = nameof(__Node.NodeName);
	}
}
