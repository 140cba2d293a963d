/*
 * Keeps a signature element as raw XML text and does not interpret its content. ReadNode stores
 * the element's complete outer XML. WriteNode parses that string again and copies it into the
 * output writer, so the element is passed through unchanged. Clone and FillMembersFrom copy the
 * stored string. ReadDefault and WriteDefault events are declared with raiser methods, but this
 * class never calls those raisers.
 */
using System;
using System.Xml;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class Signature : __Node, ICustomXML, ICustomXMLRead, ICustomXMLWrite
    {
        private string nodeText;

        public Signature()
        {
            nodeText = null;
        }

        public override object Clone()
        {
            var that = base.Clone() as Signature;
            that.nodeText = nodeText;
            return that;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var that = node as Signature;
            // A source that is not a Signature leaves nodeText as it is, and the base fill still
            // runs.
            if (that != null)
            {
                this.nodeText = that.nodeText;
            }            

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitSignatureXml(this);
        }
        
        public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            // OuterXml includes the element's own tag and attributes as well as its content. The
            // loader argument is not used.
            this.nodeText = xmlElement.OuterXml;
        }

        public event System.EventHandler<ReadDefaultEventArgs> ReadDefault;
        protected void OnReadDefault(ReadDefaultEventArgs e) { if (ReadDefault != null) ReadDefault(this, e); }

        /// <summary>
        /// nodeText must have been set first, normally by ReadNode. With the constructor's null
        /// value, the StringReader constructor throws ArgumentNullException.
        /// </summary>
        public void WriteNode(System.Xml.XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings();
            var xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(nodeText), xmlSettings);
            // Passing false means default attributes from a DTD or schema are not written; the
            // reader's nodes are copied as they appear.
            xmlWriter.WriteNode(xmlReader, false);
        }

        public event System.EventHandler<WriteDefaultEventArgs> WriteDefault;
        protected void OnWriteDefault(WriteDefaultEventArgs e) { if (WriteDefault != null) WriteDefault(this, e); }
    }
}
