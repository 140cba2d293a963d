/*
 * Holds plain integer indices as the element's inner text. Because they are ints and not nodes,
 * there is nothing to convert or visit, and the class has no VisitChildren override.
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
    /// <summary>
    /// Provides list of vertex indices. 
    /// </summary>
    [Serializable]
    public class VertexIndices : __Node
    {
        [GDMLInnerText]
        private ObservableCollection<int> indices;

        public VertexIndices()
            : base()
        {
            indices = new ObservableCollection<int>();
        }

        public override object Clone()
        {
            var clone =  base.Clone() as VertexIndices;
            // A new collection is built from the same ints, so the clone's list can be edited
            // without touching this one.
            clone.indices = new ObservableCollection<int>( indices);
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as VertexIndices;

            // Copies the source's indices unchanged into a new collection, since version
            // conversion does not apply to ints.
            Indices = new ObservableCollection<int>( typedNode.Indices);

            base.FillMembersFrom(node, useVersion);
        }
        
        public override void Accept( VisitorBase v) 
        { 
            v.VisitVertexIndices( this); 
        }

        public ObservableCollection<int> Indices
        { 
            get { return this.indices; }
            // Stores the given collection itself, without copying it and without calling
            // SetElementCollection, so the caller and this node share it afterwards.
            set { this.indices = value; }
        }

    }
}
