/*
 * Models a V01_00 adapter list: an ordered, observable collection of CtrlNode children with at
 * least one entry required. Clone copies the list through ListClone into a fresh collection,
 * FillMembersFrom rebuilds it through ConvertList for the target version, and VisitChildren passes
 * the visitor to each child after the base visit.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using gdml.Nodes.V02_00;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Linq;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class AdapterList : __Node, _MagazineSetup, ICloneable, IAccepting
    {
        [GDMLElement(MinOccurrence = 1, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<CtrlNode> nodes = default(ObservableCollection<CtrlNode>);

        public AdapterList () : base()
        {
            // Starting with an empty collection rather than null lets VisitChildren and Clone
            // iterate nodes on a new instance without a null check.
            Nodes = new ObservableCollection<CtrlNode>();
        }

        public override object Clone()
        {
            var c = (AdapterList)base.Clone();
            {
                c.Nodes = new ObservableCollection<CtrlNode>(ListClone<CtrlNode>(nodes));
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var source = node as AdapterList;
            {
                Nodes = ConvertList<CtrlNode>(useVersion, source.Nodes);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitAdapterList(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (IAccepting e in nodes) e.Accept(v);
        }

        public ObservableCollection<CtrlNode> Nodes
        {
            get { return nodes; }
            // The setter is internal, so code outside the assembly edits the collection in place
            // instead of replacing it.
            internal set { SetElementCollection<CtrlNode>(ref nodes, value); }
        }
    }
}
