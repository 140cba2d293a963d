/*
 * Holds a tool's flags and types plus two lists of child nodes: correction data and technology
 * data. The constructor sets each scalar to the value named in its GDMLAttribute (false, MILLTOOL,
 * UNKNOWN) and gives both lists empty collections through the internal setters. Clone,
 * FillMembersFrom and VisitChildren all handle the lists in the same order, corrections before
 * technology data, and a whole list is always replaced through SetElementCollection.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using gdml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;
using S=System;

namespace gdml.Nodes.V01_00
{
    /// <summary>
    /// Holds simulation information for a milling tool.
    /// </summary>
    [Serializable]
    public class ToolData
        : __Node
    {
        [GDMLAttribute(false)]
        private bool driven;

        [GDMLAttribute( ToolType.MILLTOOL)]
        private ToolType toolType;

        /// <summary>
        /// Defaults to UNKNOWN here, while TechnologyData nodes default to MILLING, so a tool and
        /// its technology entries can start out with different types.
        /// </summary>
        [GDMLAttribute( TechnologyType.UNKNOWN)]
        private TechnologyType technologyType;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<CorrData> corrData;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<TechnologyData> technologyData;
        
        public ToolData()
            : base()
        {
            this.driven = false;
            this.toolType = ToolType.MILLTOOL;
            this.technologyType = TechnologyType.UNKNOWN;
            // Assigned through the properties rather than the fields, so the new collections pass
            // through SetElementCollection like any later replacement.
            this.CorrData = new ObservableCollection<CorrData>();
            this.TechnologyData = new ObservableCollection<TechnologyData>();
        }

        public override object Clone()
        {
            var clone = base.Clone() as ToolData;
            clone.driven = this.driven;
            clone.toolType = this.toolType;
            clone.technologyType = this.technologyType;
            // Each list gets a new collection built from ListClone, so adding or removing entries
            // on the clone does not change this node's lists.
            clone.CorrData = new ObservableCollection<CorrData>( __Node.ListClone( corrData));
            clone.TechnologyData = new ObservableCollection<TechnologyData>( __Node.ListClone( technologyData));

            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as ToolData;

            driven = typedNode.driven;
            this.toolType = typedNode.toolType;
            this.technologyType = typedNode.technologyType;

            // Both lists are rebuilt through ConvertList for useVersion, while the scalar fields
            // above are copied unchanged.
            this.CorrData = __Node.ConvertList<CorrData>( useVersion, typedNode.CorrData);
            this.TechnologyData = __Node.ConvertList<TechnologyData>( useVersion, typedNode.TechnologyData);   

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) 
        {
            v.VisitToolData( this); 
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children are visited first, then every correction entry, then every technology
            // entry. A visitor that relies on order sees them in this sequence.
            base.VisitChildren(v);

            foreach( var c in corrData)
            {
                c.Accept(v);
            }

            foreach( var c in technologyData)
            {
                c.Accept(v);
            }
        }

        public bool Driven
        {
            get { return this.driven; }
            set { this.driven = value; }
        }

        public ToolType ToolType
        {
            get { return this.toolType; }
            set { this.toolType = value; }
        }

        public TechnologyType TechnologyType
        {
            get { return this.technologyType; }
            set { this.technologyType = value; }
        }

        /// <summary>
        /// The setter is internal, so callers outside the assembly edit the returned collection in
        /// place instead of swapping it.
        /// </summary>
        public ObservableCollection<CorrData> CorrData
        {
            get { return this.corrData; }
            internal set { this.SetElementCollection( ref this.corrData, value); }
        }

        public ObservableCollection<TechnologyData> TechnologyData
        {
            get { return this.technologyData; }
            internal set { this.SetElementCollection( ref this.technologyData, value); }
        }
    }
}
