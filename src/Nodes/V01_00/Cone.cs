/*
 * Describes a cone or truncated cone by top radius, bottom radius and height. The defaults of 0,
 * 10 and 20 are set the same way in the attributes, the constructor and the DefaultValue markers.
 * The property setters pass each value through CheckArgumentRange before storing it, while the
 * constructor, Clone and FillMembersFrom write the fields directly and so skip that call. Accept
 * passes the node to VisitCone.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Cone : _GeometryBase
    {
        #region Attributes

        /// <summary>
        /// Radius of the smaller base face
        /// </summary>
        [GDMLAttribute(0.0)]
        private double topRadius;

        /// <summary>
        /// Radius of the larger base face
        /// </summary>
        [GDMLAttribute(10.0)]
        private double bottomRadius;

        /// <summary>
        /// The depth of the cone
        /// </summary>
        [GDMLAttribute(20.0)]
        private double height;

        #endregion //Attributes

        #region Construction

        /// <summary>
        /// A top radius of 0 makes the default shape a full cone ending in a point at the top; a
        /// positive top radius gives a truncated one.
        /// </summary>
        public Cone()
        {
            this.topRadius = 0.0;
            this.bottomRadius = 10.0;
            this.height = 20.0;
        }

        #endregion //Construction

        #region __Node Overrides

        /// <summary>
        /// The three dimensions are copied after base.Clone(), so a new dimension needs a line here
        /// and in FillMembersFrom.
        /// </summary>
        public override object Clone()
        {
            Cone clone = base.Clone() as Cone;
            clone.topRadius = this.topRadius;
            clone.bottomRadius = this.bottomRadius;
            clone.height = this.height;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Cone helper = node as Cone;

            this.topRadius = helper.topRadius;
            this.bottomRadius = helper.bottomRadius;
            this.height = helper.height;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCone(this);
        }

        #endregion //__Node Overrides

        #region Properties

        [DefaultValue(0.0)]
        public double TopRadius
        {
            get { return this.topRadius; }
            set
            {
                // The radius setters use a longer CheckArgumentRange call than Height does,
                // passing 0.00001 followed by further bounds and flags. The field changes only
                // after that call returns.
                this.CheckArgumentRange(value, 0.00001, true, 0.0, null, "", false, null, 0.0);
                this.topRadius = value;
            }
        }

        [DefaultValue(10.0)]
        public double BottomRadius
        {
            get { return this.bottomRadius; }
            set
            {
                this.CheckArgumentRange(value, 0.00001, true, 0.0, null, "", false, null, 0.0);
                this.bottomRadius = value;
            }
        }

        [DefaultValue(20.0)]
        public double Height
        {
            get { return this.height; }
            set
            {
                // Height uses the short form of the check, with only 0.00001 and true.
                this.CheckArgumentRange(value, 0.00001, true);
                this.height = value;
            }
        }

        #endregion //Properties
    }
}
