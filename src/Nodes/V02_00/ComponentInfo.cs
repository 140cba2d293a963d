/*
 * Describes a node that carries a component type on top of what _NodeInfo holds, with OTHER as the
 * starting value. Clone and FillMembersFrom both run the base step first and then copy the type
 * field. Accept hands the node to the visitor's VisitComponentInfo.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using gdml.Nodes.V01_00;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class ComponentInfo : _NodeInfo
    {
        public ComponentInfo()
        {
            this.componentType = Nodes.ComponentType.OTHER;
        }

        public override object Clone()
        {
            var clone = base.Clone() as ComponentInfo;
            clone.componentType = componentType;
            return clone;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);

            // The node passed in must be a ComponentInfo; for any other type the cast yields null
            // and the next line throws.
            var other = node as ComponentInfo;
            this.componentType = other.componentType;
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitComponentInfo(this);
        }

        #region GDML member

        #region ComponentType
        [GDMLAttribute(ComponentType.OTHER, Use = Use.Optional)]
        private ComponentType componentType;
        public ComponentType ComponentType
        {
            get { return this.componentType; }
            set { this.componentType = value; }
        }
        #endregion

        #endregion
        #endregion
    }
}
