namespace gdml.Nodes
{
	/// <summary>
	/// This interface implements:
	/// <list type="bullet">
	/// <item>
	/// <term><see cref="NodeID"/></term>
	/// <description>Returns a unique id for this instance of the object.</description>
	/// </item>
	/// <item>
	/// <term><see cref="Id"/></term>
	/// <description>Returns a string which is the unique id of the object</description>
	/// </item>
	/// <item>
	/// <term><see cref="MakeIDUnique"/></term>
	/// <description></description>
	/// </item>
	/// </list>
	/// </summary>
	public interface IUniqueId
	{
		/// <summary>
		/// NodeID identifies this instance, while Id is the string used in the document.
		/// </summary>
		long NodeID { get; }

		string Id { get; set; }

		/// <summary>
		/// Changes Id so that it no longer clashes with another node.
		/// </summary>
		void MakeIDUnique();
	}

}
