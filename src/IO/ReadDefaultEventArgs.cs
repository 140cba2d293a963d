/*
 * Event data that pairs the XmlElement being read with the GdmlLoader reading it; both are fixed
 * at construction and exposed read-only.
 */
using System;
using System.Xml;

namespace gdml.IO
{
	public class ReadDefaultEventArgs : EventArgs
	{
		private readonly XmlElement xmlElement;
		private readonly GdmlLoader gdmlLoader;

		public ReadDefaultEventArgs(XmlElement xmlElement, GdmlLoader gdmlLoader)
		{
			this.xmlElement = xmlElement;
			this.gdmlLoader = gdmlLoader;
		}

		public XmlElement XmlElement { get { return xmlElement; } }

		public GdmlLoader GdmlLoader { get { return gdmlLoader; } }
	}
}
