using System;
using System.Xml;

namespace gdml.IO
{
	/// <summary>
	/// Carries an encrypted document, to be decrypted in place, and the name of its file.
	/// </summary>
	public class GDMLCryptEventArgs : EventArgs
	{
		private readonly XmlDocument gdmlDocument;
		private readonly string fileName;

		public GDMLCryptEventArgs(XmlDocument gdmlDocument, string fileName)
		{
			this.gdmlDocument = gdmlDocument;
			this.fileName = fileName;
		}

		public XmlDocument GdmlDocument { get { return gdmlDocument; } }

		public string FileName { get { return fileName; } }
	}
}
