/*
 * A geometry node for a sphere described by a single radius, which defaults to 10.0. The same
 * default appears in the field's GDMLAttribute, in the constructor and in DefaultValue on Radius.
 * The three should change together so that loaded nodes, new nodes and property editing agree on
 * it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

using gdml;
using S=System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Sphere
        : _GeometryBase
    {
        [GDMLAttribute(10.0)]
        private double radius;

        public Sphere()
            : base()
        {
            this.radius = 10.0;
        }

        public override object Clone()
        {
            var clone = base.Clone() as Sphere;
            
            clone.radius = this.radius;
            
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as Sphere;

            radius = typedNode.radius;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept( VisitorBase v) 
        {
            v.VisitSphere( this); 
        }

        [DefaultValue(10.0)]
        public double Radius
        { 
            get { return this.radius; }
            set
            { 
                // The range check runs before the store. Clone and FillMembersFrom write radius
                // directly, so values arriving through them do not pass through this check.
                this.CheckArgumentRange(value, 0.00001, true, 0.0, null);
                this.radius = value; 
            }
        }



    }
}
