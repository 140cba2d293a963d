/*
 * Node whose only data is a string written as the element's inner text, with cloning, copying from
 * another node and visitor dispatch.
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
    public class ReferencePositionName: __Node
    {
        [GDMLInnerText]
        private string text;

        public ReferencePositionName()
        {
            // Starts as an empty string, not null.
            this.text = "";
        }

        public override object Clone()
        {
            var res = base.Clone() as ReferencePositionName;
            res.text = this.text;
            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            var referencePositionName = node as ReferencePositionName;
            // Copies the text from the source, which must be a ReferencePositionName, before the
            // base class copies its members.
            this.text = referencePositionName.text;
            base.FillMembersFrom(node, newVersion);
        }

        /// <summary>
        /// Dispatches through AcceptReferencePositionName.
        /// </summary>
        public override void Accept(VisitorBase v) => v.AcceptReferencePositionName(this);

        public string Text
        {
            get => this.text;
            set => this.text = value;
        }
    }
}
