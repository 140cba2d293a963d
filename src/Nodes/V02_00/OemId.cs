/*
 * Single integer id held as the element's inner text. Clone copies the value onto the base copy
 * and throws InvalidCastException when that copy is not an OemId.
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
    public class OemId : __Node
    {

        public OemId()
        {
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitOemId( this );
        }

        public override object Clone()
        {
            var clone = base.Clone() as OemId
                ?? throw new InvalidCastException();
            clone.Value = this.Value;
            return clone;
        }

        #region simple value
        
        #region Value
        /// <summary>
        /// As an int it is 0 unless set; DpSecurity's constructor starts it at -1.
        /// </summary>
        [GDMLInnerText]
        private int _value;
        public int Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        #endregion

        #endregion
    }
}
