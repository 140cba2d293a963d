/*
 * Holds a required name and an inner text, and writes itself to XML through WriteNode as an
 * "extra" element with Name in its name attribute and Text in a CDATA body. Clone and
 * FillMembersFrom copy both strings, and visitors reach it through VisitExpression.
 */
using System;
using gdml.Attributes;
using System.Xml;

namespace gdml.Nodes.V01_00
{
	#region Condition
	[Serializable]
	public class Condition : __Node, IO.ICustomXMLWrite
	{
		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string name = null;

		[GDMLInnerText]
		private string text = "";

		#region Construction / Destruction

		public Condition() : base() { }

		#endregion

		#region Operations

		public override object Clone()
		{
			var clone = base.Clone() as Condition;
			clone.Name = this.Name;
			clone.Text = this.text;
			return clone;
		}

		#endregion

		#region Properties

		public override IO.GdmlVersion GdmlVersion
		{
			get { return IO.GdmlVersion.V01_00; }
		}

		#endregion

		#region Internals

		internal override void FillMembersFrom(__Node node, IO.GdmlVersion newVersion)
		{
			var other = node as Condition;
			Name = other.Name;
			Text = other.Text;
			base.FillMembersFrom(node, newVersion);
		}

		public override void Accept(Visitors.VisitorBase v) { v.VisitExpression(this); }

		#endregion

		#region Public Members

		public string Name { get { return name; } set { name = value; } }

		public string Text { get { return text; } set { text = value; } }

		#endregion

		#region ICustomXMLWrite Members

		public void WriteNode(XmlWriter xmlWriter, IO.GdmlSaver gdmlSaver)
		{
			xmlWriter.WriteStartElement("extra");

			xmlWriter.WriteAttributeString("name", Name);

			// A CDATA section lets Text hold characters such as "<" or "&" without entity
			// escaping. Text starts as an empty string, so a fresh condition writes an empty CDATA
			// section.
			xmlWriter.WriteCData(this.Text);

			xmlWriter.WriteEndElement();
		}

		public event EventHandler<IO.WriteDefaultEventArgs> WriteDefault;

		protected void OnWriteDefault(XmlWriter xmlWriter, IO.GdmlSaver gdmlSaver)
		{
			// The handler is read into a local first, so an unsubscribe between the null check and
			// the call cannot leave a null delegate to invoke.
			var handler = WriteDefault;
			if (handler != null)
				handler(this, new IO.WriteDefaultEventArgs(xmlWriter, gdmlSaver));
		}

		#endregion
	}
	#endregion
}
