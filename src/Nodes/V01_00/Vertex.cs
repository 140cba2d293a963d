/*
 * A single point whose coordinates are stored as the element's inner text rather than as an
 * attribute, starting at the origin (0, 0, 0). The setter stores any value without checks. Clone
 * and FillMembersFrom copy the one field along with the base members, and there are no child nodes
 * to visit.
 */
using BinarySpaces.SimNCApiBasics;
using System;
using System.Xml.Serialization;
using gdml;
using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;


namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Vertex : __Node
    {
        [GDMLInnerText]
        private SVector3 coordinates;

        public Vertex()
            : base()
        {
            coordinates = new SVector3( 0.0, 0.0, 0.0);
        }

        public override object Clone()
        {
            var clone =  base.Clone() as Vertex;

            clone.coordinates = this.coordinates;

            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as Vertex;

            coordinates = typedNode.coordinates;

            base.FillMembersFrom(node, useVersion);
        }
        
        public override void Accept( VisitorBase v) 
        { 
            v.VisitVertex( this); 
        }

        public SVector3 Coordinates
        { 
            get { return this.coordinates; }
            set { this.coordinates = value; }
        }

    }
}
