/*
 * Owns an ordered list of Vertex child nodes. Clone gives the copy its own collection from
 * ListClone, FillMembersFrom converts every vertex for useVersion, and VisitChildren passes each
 * vertex to the visitor in list order after the base children.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

using gdml;
using A=BinarySpaces.SimNCApiBasics;


namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class VertexList
        : __Node
    {
        /// <summary>
        /// The element attribute's first bound is 3, where the other child lists in these nodes use
        /// 0. The constructor still starts with an empty list.
        /// </summary>
        [GDMLElement(3, uint.MaxValue)]
        private ObservableCollection<Vertex> vertices;

        public VertexList()
            : base()
        {
            Vertices = new ObservableCollection<Vertex>();
        }

        public override object Clone()
        {
            var clone =  base.Clone() as VertexList;
            clone.Vertices = new ObservableCollection<Vertex>( ListClone( vertices));
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as VertexList;

            Vertices = ConvertList<Vertex>( useVersion, typedNode.Vertices);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept( VisitorBase v) 
        { 
            v.VisitVertexList( this); 
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            foreach( var c in vertices)
            {
                c.Accept(v);
            }
        }

        public ObservableCollection<Vertex> Vertices 
        {
            get { return this.vertices; }
            // The setter is internal and routed through SetElementCollection, so outside the
            // assembly the list is edited in place.
            internal set { this.SetElementCollection< Vertex>( ref vertices, value); }
        }
    }
}
