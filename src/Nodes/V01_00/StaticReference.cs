/*
 * Holds the name of a coordinate system as a kinematics element. The constructor leaves the name
 * null, and only the CoordinateSystemName setter validates it, rejecting null or empty strings.
 * Clone and FillMembersFrom copy the field directly, and Accept passes the node to
 * VisitStaticReference.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class StaticReference : __Node, _KinematicsElement, ICloneable
    {
        #region Attributes

        [GDMLAttribute(Use = Use.Required)]
        private string coordinateSystemName;

        #endregion //Attributes

        #region Construction

        public StaticReference()
        {
            // Starts as null although the attribute is required, so a new node has no valid name
            // until the setter is called.
            this.coordinateSystemName = null;
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            StaticReference clone = base.Clone() as StaticReference;
            clone.coordinateSystemName = this.coordinateSystemName;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            StaticReference helper = node as StaticReference;

            this.coordinateSystemName = helper.coordinateSystemName;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitStaticReference(this);
        }

        #endregion //__Node Overrides

        #region Properties

        public string CoordinateSystemName
        {
            get { return this.coordinateSystemName; }
            set
            {
                // Throws ArgumentException for null or an empty string and leaves the previous
                // name in place; whitespace-only names such as " " pass this test.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentException(A.g.bn(13949));

                this.coordinateSystemName = value;
            }
        }

        #endregion //Properties
    }
}
