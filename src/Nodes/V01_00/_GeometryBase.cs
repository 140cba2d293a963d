/*
 * Base for geometry nodes that adds one accuracy value, which defaults to 0.5 in the attribute,
 * the constructor and DefaultValue. Unlike the other nodes here, Clone and FillMembersFrom throw
 * InvalidCastException when the node is not a _GeometryBase, instead of failing later on a null
 * reference.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Xml.Serialization;

using gdml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public abstract class _GeometryBase
        : _Node, _GeometryNodes, ICloneable, IAccepting
    {
        [GDMLAttribute( 0.5)]
        protected double accuracy;
        
        protected _GeometryBase()
            : base()
        {
            this.accuracy = 0.5;
        }

        public override object Clone()
        {
            var clone = base.Clone() as _GeometryBase;
            
            if( clone == null)
                throw new InvalidCastException();
            
            clone.accuracy = this.accuracy;
            
            return clone;
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as _GeometryBase;
            
            if( typedNode == null)
                throw new InvalidCastException();
            
            this.accuracy = typedNode.accuracy;

            base.FillMembersFrom(node, useVersion);
        }
        
        [DefaultValue(0.5)]
        public double Accuracy
        {
            get { return this.accuracy; }
            set 
            {
                // The check runs before the store and passes an empty argument name. Clone and
                // FillMembersFrom set the field directly and so skip this check.
                this.CheckArgumentRange( value, 0.00001, true, 0.0, null, "");
                this.accuracy = value;
            }
        }
    }
}
