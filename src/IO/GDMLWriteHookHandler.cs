/*
 * A callback type that receives a node, an XmlWriter, the saver, a default-write handler and
 * caller data.
 */
using System;
using System.Xml;
using gdml.Nodes;

namespace gdml.IO
{
	public delegate void GDMLWriteHookHandler(__Node node, XmlWriter xmlWriter, GdmlSaver gdmlSaver, EventHandler<WriteDefaultEventArgs> writeDefault, Object userData);
}
