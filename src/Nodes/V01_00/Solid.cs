/*
 * A plain solid node with no fields of its own. Cloning and filling are left to _Solid, and XML
 * output goes through WriteNode, which delegates all writing to the WriteDefault handlers.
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
    public class Solid
        : _Solid, ICustomXMLWrite
    {

        public Solid()
            : base()
        {

        }

        public override object Clone()
        {
            return base.Clone() as Solid;
        }

        ///<summary>The GDML version used by this node.</summary>
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) { v.VisitSolid( this); }

        public void WriteNode(
            XmlWriter xmlWriter,
            GdmlSaver gdmlSaver)
        {
            // A missing geometry ends the call here, so this method writes nothing and raises no
            // event.
            if(geometry == null)
            {
                return;
            }

            WriteDefault?.Invoke(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }
        /// <summary>
        /// Not serialized with the node, so handlers have to be attached again after
        /// deserialization or WriteNode produces nothing.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<WriteDefaultEventArgs> WriteDefault;
    }
}
