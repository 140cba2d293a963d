/*
 * Describes a cylinder by radius and height, defaulting to 10 and 20 in the attributes, the
 * constructor and the DefaultValue markers alike. The setters check each value with
 * CheckArgumentRange and a lower figure of 0.00001 before storing it, whereas Clone and
 * FillMembersFrom copy the fields directly. Accept passes the node to VisitCylinder.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Cylinder : _GeometryBase
    {
        #region Attributes

        [GDMLAttribute(10.0)]
        private double radius;

        [GDMLAttribute(20.0)]
        private double height;
        #endregion //Attributes

        #region Construction

        public Cylinder()
        {
            this.radius = 10.0;
            this.height = 20.0;
        }

        #endregion //Construction

        #region __Node Overrides

        /// <summary>
        /// Radius and height are copied after base.Clone(), so any new field needs a line here and
        /// in FillMembersFrom.
        /// </summary>
        public override object Clone()
        {
            Cylinder clone = base.Clone() as Cylinder;
            clone.radius = this.radius;
            clone.height = this.height;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        /// <summary>
        /// The cylinder fields are set first and the base members last; node is expected to be a
        /// Cylinder.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Cylinder helper = node as Cylinder;

            this.radius = helper.radius;
            this.height = helper.height;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCylinder(this);
        }

        #endregion //__Node Overrides

        #region Properties

        [DefaultValue(10.0)]
        public double Radius
        {
            get { return this.radius; }
            set
            {
                this.CheckArgumentRange(value, 0.00001, true);
                this.radius = value;
            }
        }

        [DefaultValue(20.0)]
        public double Height
        {
            get { return this.height; }
            set
            {
                this.CheckArgumentRange(value, 0.00001, true);
                this.height = value;
            }
        }

        #endregion //Properties
    }
}
