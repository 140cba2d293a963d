using System;
using System.Xml;

namespace gdml.IO
{
	/// <summary>
	/// Nodes that write their own XML; raising WriteDefault asks for the standard writing.
	/// </summary>
	public interface ICustomXMLWrite
	{
		void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver);
		event EventHandler<WriteDefaultEventArgs> WriteDefault;	//need for write a node stream
	}
}
