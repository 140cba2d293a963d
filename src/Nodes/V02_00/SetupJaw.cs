/*
 * Sets up a jaw identified by node name, with three clamp values: open, closed and distance. The
 * constructor sets nothing, so a new instance has a null name and all three values at 0. Clone
 * copies the three clamp values onto the base copy and throws InvalidCastException if that copy is
 * not a SetupJaw.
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
    public class SetupJaw : __Node
    {
        public SetupJaw()
        {

        }

        public override object Clone()
        {
            var clone = base.Clone() as SetupJaw
                ?? throw new InvalidCastException();
            clone.clampOpen = clampOpen;
            clone.clampClosed = clampClosed;
            clone.clampDistance = clampDistance;
            return clone;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitSetupJaw( this );
        }

        #region members

        #region JawNodeName
        [GDMLAttribute(Use = Use.Required)]
        private String nodeName;

        public String JawNodeName
        {
            get { return nodeName; }
            set { this.nodeName = value; }
        }
        #endregion

        #region ClampOpen
        /// <summary>
        /// The attribute gives no default and the setter runs no range check, so any double is
        /// stored as is, including negative values, NaN or infinity.
        /// </summary>
        [GDMLAttribute]
        private Double clampOpen;
        public Double ClampOpen
        {
            get { return clampOpen; }
            set { this.clampOpen = value; }
        }
        #endregion
        #region ClampClosed
        [GDMLAttribute]
        private Double clampClosed;
        public Double ClampClosed
        {
            get { return clampClosed; }
            set { this.clampClosed = value; }
        }
        #endregion
        #region ClampDistance
        [GDMLAttribute]
        private Double clampDistance;
        public Double ClampDistance
        {
            get { return clampDistance; }
            set { this.clampDistance = value; }
        }
        #endregion


        #endregion

    }
}
