/*
 * Node with a required integer index, a required node name and any number of ReferencePositionName
 * children. Clone and FillMembersFrom copy both attributes and give the target a new collection
 * built by ListClone. Visiting dispatches to VisitStation, and the class has no VisitChildren
 * override of its own.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class Station: __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private int index;

        [GDMLAttribute(Use = Use.Required)]
        private string nodeName;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<ReferencePositionName> referencePositionName;

        public Station()
        {
            this.index = 0;
            this.nodeName = "";
            this.referencePositionName = new ObservableCollection<ReferencePositionName>();
        }

        public override object Clone()
        {
            var res = base.Clone() as Station;
            res.index = this.index;
            res.nodeName = this.nodeName;
            // The clone's list is a new collection built from ListClone, separate from the
            // original's instance.
            res.referencePositionName = new ObservableCollection<ReferencePositionName>(ListClone(this.referencePositionName));
            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            var station = node as Station;
            this.index = station.index;
            this.nodeName = station.nodeName;
            // Writes the field directly rather than through the ReferencePositionName setter, so
            // SetElementCollection is not called here.
            this.referencePositionName = new ObservableCollection<ReferencePositionName>(ListClone(station.referencePositionName));
            base.FillMembersFrom(node, newVersion);
        }

        public override void Accept(VisitorBase v) => v.VisitStation(this);

        public int Index
        {
            get => this.index;
            set => this.index = value;
        }

        /// <summary>
        /// Browsable(true) keeps NodeName shown in property grids.
        /// </summary>
        [Browsable(true)]
        public string NodeName
        {
            get => this.nodeName;
            set => this.nodeName = value;
        }

        public ObservableCollection<ReferencePositionName> ReferencePositionName
        {
            get => this.referencePositionName;
            // This setter is public, unlike the internal collection setters in other nodes, and
            // routes through SetElementCollection.
            set => this.SetElementCollection(ref this.referencePositionName, value);
        }
    }
}
