/*
 * Names two nodes by string that together form one obstacle pair. Both names are required
 * attributes that start as empty strings, so a new pair refers to nothing until both are set.
 * Clone and FillMembersFrom copy the two names field by field along with the base members.
 */
using System;
using System.Xml.Serialization;

using gdml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;
using S=System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class ObstaclePair
        : __Node, _Obstacle, ICloneable, IAccepting
    {
        [GDMLAttribute( Use=Attributes.Use.Required )]
        private string firstNodeName;
        [GDMLAttribute( Use=Attributes.Use.Required )]
        private string secondNodeName;
        
        public ObstaclePair()
            : base()
        {
            this.firstNodeName = "";
            this.secondNodeName = "";
        }

        public override object Clone()
        {
            var clone = base.Clone() as ObstaclePair;
            clone.firstNodeName = this.firstNodeName;
            clone.secondNodeName = this.secondNodeName;
            
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        /// <summary>
        /// node must be an ObstaclePair; otherwise the as cast yields null and reading its fields
        /// throws NullReferenceException.
        /// </summary>
        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as ObstaclePair;

            firstNodeName = typedNode.firstNodeName;
            secondNodeName = typedNode.secondNodeName;

            base.FillMembersFrom(node, useVersion);
        }
        
        public override void Accept(VisitorBase v) 
        {
            v.VisitObstaclePair( this); 
        }
        
        /// <summary>
        /// Unlike Reference.ReferencedComponent, this setter applies no name check, so any string,
        /// null included, is stored as given.
        /// </summary>
        public string FirstNodeName
        {
            get { return this.firstNodeName; }
            set { this.firstNodeName = value; }
        }

        public string SecondNodeName
        {
            get { return this.secondNodeName; }
            set { this.secondNodeName = value; }
        }
    }
}
