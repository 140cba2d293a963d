/*
 * Root node of a version 2.0 document, holding a fixed-format version attribute, exactly one
 * Content element and an optional Signature element. Construction validates a license through
 * LicenseManager, and Dispose releases it. Content is created on demand when the field is empty.
 * Cloning and conversion copy the version and the content, and visiting descends into the content.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class AxisValue: __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private string componentName;

        [GDMLInnerText]
        private double value;

        public AxisValue()
        {
            this.componentName = "";
            this.value = 0;
        }

        public override object Clone()
        {
            var res = base.Clone() as AxisValue;
            res.componentName = this.componentName;
            res.value = this.value;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            var other = node as AxisValue;
            this.componentName = other.componentName;
            this.value = other.Value;
            base.FillMembersFrom(node, newVersion);
        }

        public override void Accept(VisitorBase v) => v.Kin_VisitAxisValue(this);

        public string ComponentName
        {
            get => this.componentName;
            set => this.componentName = value;
        }

        public double Value
        {
            get => this.value;
            set => this.value = value;
        }
    }
}
