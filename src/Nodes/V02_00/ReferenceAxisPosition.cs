/*
 * Named position made of AxisValue children. Cloning and conversion copy the name and the value
 * list, and visiting descends into each AxisValue after the base children.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Collections.ObjectModel;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class ReferenceAxisPosition: __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private string name;

        /// <summary>
        /// The element bounds run from one upward, yet the constructor starts with an empty
        /// collection.
        /// </summary>
        [GDMLElement(1, uint.MaxValue)]
        private ObservableCollection<AxisValue> axisValue;

        public ReferenceAxisPosition()
        {
            this.name = "";
            // Assigned through the internal setter, so SetElementCollection receives the new
            // collection.
            this.AxisValue = new ObservableCollection<AxisValue>();
        }

        public override object Clone()
        {
            var res = base.Clone() as ReferenceAxisPosition;
            res.name = this.name;
            // The clone gets its own collection built from ListClone.
            res.AxisValue = new ObservableCollection<AxisValue>(ListClone(this.axisValue));
            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var other = node as ReferenceAxisPosition;
            this.name = other.name;
            // Axis values pass through ConvertList with useVersion. The source must be a
            // ReferenceAxisPosition, or the cast yields null and the field reads throw.
            this.AxisValue = ConvertList<AxisValue>(useVersion, other.AxisValue);
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) => v.Kin_VisitReferenceAxisPosition(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Children are visited in list order after the base children.
            foreach (var i in this.axisValue)
            {
                i.Accept(v);
            }
        }

        public string Name
        {
            get => this.name;
            set => this.name = value;
        }

        public ObservableCollection<AxisValue> AxisValue
        {
            get => this.axisValue;
            internal set => this.SetElementCollection(ref this.axisValue, value);
        }
    }
}
