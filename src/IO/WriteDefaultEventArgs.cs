/*
 * Event data that passes an XmlWriter and a GdmlSaver to handlers; both are fixed at construction
 * and exposed read-only.
 */
using System;
using System.Xml;

namespace gdml.IO
{
  public class WriteDefaultEventArgs : EventArgs
  {
    private XmlWriter xmlWriter;
    private GdmlSaver gdmlSaver;

    public WriteDefaultEventArgs(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
    {
      this.xmlWriter = xmlWriter;
      this.gdmlSaver = gdmlSaver;
    }

    public XmlWriter XmlWriter
    {
      get
      {
        return xmlWriter;
      }
    }

    public GdmlSaver GdmlSaver
    {
      get
      {
        return gdmlSaver;
      }
    }
  }
}
