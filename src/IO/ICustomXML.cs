namespace gdml.IO
{
	/// <summary>
	/// A node that reads and writes its own XML.
	/// </summary>
	public interface ICustomXML : ICustomXMLRead, ICustomXMLWrite
	{
	}
}
