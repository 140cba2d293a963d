/*
 * A named 3D point used as a reference position. A new instance gets a unique name from a fresh
 * GUID and sits at the origin. Clone and FillMembersFrom copy both the name and the position.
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
    public class ReferenceCoordinatePosition : __Node
    {
        public ReferenceCoordinatePosition()
        {
            // The "B" format gives 32 hex digits in hyphenated groups inside braces, upper-cased
            // here, so each new position has a distinct name until one is assigned.
            this.name = Guid.NewGuid().ToString( "B" ).ToUpperInvariant();
            this.position = SPoint3.ORIGIN;
        }

        public override object Clone()
        {
            var clone = base.Clone() as ReferenceCoordinatePosition;
            clone.name = this.name;
            clone.position = this.position;
            return clone;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a ReferenceCoordinatePosition; for any other type the cast yields null
            // and the next line throws.
            var other = node as ReferenceCoordinatePosition;
            this.name = other.name;
            this.position = other.position;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitReferenceCoordinatePosition(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        #region GDML member

        #region Name
        /// <summary>
        /// Required attribute, but the setter accepts any value, including null.
        /// </summary>
        [GDMLAttribute(Use = Use.Required)]
        String name;
        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        #endregion

        #region Position
        
        [GDMLAttribute( typeof(SPoint3), "0.0 0.0 0.0", Use = Use.Required)]
        SPoint3 position;
        public SPoint3 Position
        {
            get { return position; }
            set { position = value; }
        }
        #endregion

        #endregion
    }
}
