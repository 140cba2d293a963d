/*
 * The content wrapper of a version 2.00 document, holding an optional GdmlInfo block followed by
 * exactly one key node. Both are cloned with the node, converted element by element from other
 * versions, and visited in that order after the base children.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class Content : __Node
    {
        [GDMLElement(0, 1)]
        private GdmlInfo gdmlInfo;

        [GDMLElement(1, 1)]
        private KeyNode keyNode;

        public Content()
        {
            GdmlInfo = null;
            KeyNode = null;
        }

        public override object Clone()
        {
            Content n = base.Clone() as Content;
            n.gdmlInfo = SafeClone(gdmlInfo);
            n.keyNode = SafeClone(keyNode);
            return n;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Content n = node as Content;
            // Conversion copies the two elements only when the source is a Content; for any other
            // node, only the base members are filled.
            if (n != null)
            {
                GdmlInfo = Convert<GdmlInfo>(useVersion, n.GdmlInfo);
                KeyNode = ConvertAbstract<KeyNode>(useVersion, n.KeyNode);
            }
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) => v.VisitContent(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            if (gdmlInfo != null) gdmlInfo.Accept(v);
            // The key node is visited only when it implements IAccepting, since KeyNode itself is
            // not visited directly.
            if (keyNode is IAccepting) (keyNode as IAccepting).Accept(v);
        }

        /// <summary>
        /// Reading GdmlInfo creates and attaches an empty GdmlInfo when none is set, so this getter
        /// never returns null; KeyNode has no such default.
        /// </summary>
        public GdmlInfo GdmlInfo { get { if (gdmlInfo == null) SetElement(ref gdmlInfo, new GdmlInfo()); return gdmlInfo; } set => SetElement(ref gdmlInfo, value); }
        public KeyNode KeyNode { get => keyNode; set => SetAbstractElement(ref keyNode, value); }
    }
}
