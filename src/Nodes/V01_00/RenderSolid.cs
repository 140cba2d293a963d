/*
 * A solid node used as the render solid of a cutter shape. It writes its own XML through
 * ICustomXMLWrite, but only by raising WriteDefault, so the element content comes entirely from
 * whichever handler is attached.
 */
using System;
using System.Collections.Concurrent;
using System.Xml;
using System.Xml.Serialization;

using gdml;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class RenderSolid
        : _Solid, ICustomXMLWrite
    {
        public RenderSolid()
            : base()
        {

        }

        public override object Clone()
        {
            return base.Clone() as RenderSolid;
        }

        ///<inheritdoc/>
        override public GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }
        
        public override void Accept(VisitorBase v)
        {
            v.VisitRenderSolid(this);
        }

        public void WriteNode(
            XmlWriter xmlWriter,
            GdmlSaver gdmlSaver)
        {
            // With no geometry, this method writes nothing and does not raise the event.
            if(geometry == null)
            {
                return;
            }

            WriteDefault?.Invoke(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }
        /// <summary>
        /// Marked NonSerialized so subscribers are not stored with the node. After deserialization
        /// the event is empty, and WriteNode writes nothing until a handler is attached again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<WriteDefaultEventArgs> WriteDefault;
    }
}
