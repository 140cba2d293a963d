/*
 * Holds a single text value stored as the inner text of a NodeName element; Clone and
 * FillMembersFrom copy that text, and Accept hands the node to VisitCtrlNode.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("NodeName")]
    public class CtrlNode : __Node
    {
        [GDMLInnerText] private string text;

        public CtrlNode()
        {
            // Starts as an empty string rather than null, so Text can be read without a null check
            // until null is assigned.
            this.text = "";
        }

        public override object Clone()
        {
            var newObj = (CtrlNode) base.Clone();
            newObj.text = this.text;
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as CtrlNode;
            this.text = n.text;
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlNode(this);
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }
    }
}
