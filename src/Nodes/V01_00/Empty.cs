/*
 * Represents a geometry with no shape data that handles its own XML reading and writing. ReadNode
 * ignores the element and only sets Accuracy to 0.5. WriteNode emits one element with no
 * attributes or children. Neither method raises the ReadDefault or WriteDefault event.
 */
using gdml.IO;
using gdml.Visitors;
using System;
using System.Xml;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Empty : _GeometryBase, ICustomXML
    {
        #region Construction

        public Empty()
        {
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            return base.Clone() as Empty;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }   

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitEmpty(this);
        }

        #endregion //__Node Overrides

        #region ICustomXMLRead Members

        /// <summary>
        /// The xmlElement and loader are not consulted, so no attributes from the file are read
        /// back; Accuracy is the only state set.
        /// </summary>
        public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            this.Accuracy = 0.5;
        }

        public event EventHandler<ReadDefaultEventArgs> ReadDefault;
        protected void OnReadDefault(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            if (this.ReadDefault != null)
                this.ReadDefault(this, new ReadDefaultEventArgs(xmlElement, gdmlLoader));
        }

        #endregion //ICustomXMLRead Members

        #region ICustomXMLWrite Members

        /// <summary>
        /// Writes the start and end of a single element back to back, giving an empty element
        /// whatever this node's state is.
        /// </summary>
        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            xmlWriter.WriteStartElement(A.g.bn(26061));
            xmlWriter.WriteEndElement();
        }

        public event EventHandler<WriteDefaultEventArgs> WriteDefault;
        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            if (this.WriteDefault != null)
                this.WriteDefault(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }

        #endregion //ICustomXMLWrite Members
    }
}
