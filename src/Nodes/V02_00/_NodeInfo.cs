/*
 * An abstract version 2.0 base node storing manufacturer, series and model as optional string
 * attributes. Each starts as the empty string, the same value passed first to its GDMLAttribute.
 * Clone copies the three strings onto the base clone. FillMembersFrom fills the base first and
 * then copies them from the source. Visitors are dispatched to Visit_NodeInfo.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;


namespace gdml.Nodes.V02_00
{
    [Serializable]
    public abstract class _NodeInfo : __Node
    {
        [GDMLAttribute("", Use = Use.Optional)]
        private string manufacturer;

        [GDMLAttribute("", Use = Use.Optional)]
        private string series;

        [GDMLAttribute("", Use = Use.Optional)]
        private string model;


        public _NodeInfo()
        {
            manufacturer = "";
            series = "";
            model = "";
        }

        public override object Clone()
        {
            var that = base.Clone() as _NodeInfo;
            that.manufacturer = manufacturer;
            that.series = series;
            that.model = model;
            return that;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);

            // The source must be a _NodeInfo; any other node leaves that null and the next line
            // throws.
            var that = node as _NodeInfo;
            manufacturer = that.manufacturer;
            series = that.series;
            model = that.model;
        }

        public override void Accept(VisitorBase v)
        {
            v.Visit_NodeInfo(this);
        }


        public string Manufacturer
        {
            get { return manufacturer; }
            // The setters accept null, so the empty-string starting value is not kept as a rule
            // once a caller assigns one.
            set { manufacturer = value; }
        }

        public string Series
        {
            get { return series; }
            set { series = value; }
        }

        public string Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
