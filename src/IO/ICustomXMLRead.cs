/*
 * Lets a node read itself from an XmlElement through the loader, and exposes a ReadDefault event.
 */
using System;
using System.Xml;

namespace gdml.IO
{
	public interface ICustomXMLRead
	{
		void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader);
		event EventHandler<ReadDefaultEventArgs> ReadDefault;
	}
}
