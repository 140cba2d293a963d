/*
 * Holds integer feature ids as the element's inner text; Clone copies the array reference onto the
 * base copy.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class FeatureId : __Node
    {

        public FeatureId()
        {
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitFeatureId( this );
        }

        public override object Clone()
        {
            var clone = base.Clone() as FeatureId
                ?? throw new InvalidCastException();
            // Only the reference is copied, so the clone and this node share one array and element
            // changes show in both.
            clone.Value = this.Value;
            return clone;
        }

        #region simple value
        
        #region Value
        [GDMLInnerText]
        private int[] _value;
        public int[] Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        #endregion

        #endregion
    }
}
