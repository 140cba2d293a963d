/*
 * Describes a box by its three edge lengths along X, Y and Z, each defaulting to 20. The
 * attribute, constructor and DefaultValue defaults agree, so a new cube measures 20 by 20 by 20.
 * The setters run each length through CheckArgumentRange with 0.00001 before storing it, while
 * Clone and FillMembersFrom copy the fields directly. Accept passes the node to VisitCube.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Cube : _GeometryBase
    {
        #region Attributes

        [GDMLAttribute(20.0)]
        private double sizeX;

        [GDMLAttribute(20.0)]
        private double sizeY;

        [GDMLAttribute(20.0)]
        private double sizeZ;

        #endregion //Attributes

        #region Construction

        public Cube()
        {
            this.sizeX = 20.0;
            this.sizeY = 20.0;
            this.sizeZ = 20.0;
        }

        #endregion //Construction

        #region __Node Overrides

        /// <summary>
        /// Each edge length is copied after base.Clone(), so a new dimension field needs a copy
        /// line here and in FillMembersFrom.
        /// </summary>
        public override object Clone()
        {
            Cube clone = base.Clone() as Cube;
            clone.sizeX = this.sizeX;
            clone.sizeY = this.sizeY;
            clone.sizeZ = this.sizeZ;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Cube helper = node as Cube;

            this.sizeX = helper.sizeX;
            this.sizeY = helper.sizeY;
            this.sizeZ = helper.sizeZ;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCube(this);
        }

        #endregion //__Node Overrides

        #region Properties

        [DefaultValue(20.0)]
        public double SizeX
        {
            get { return this.sizeX; }
            set
            {
                // All three setters make the same check, with a lower figure of 0.00001 and the
                // flag true, so every axis accepts the same range.
                this.CheckArgumentRange(value, 0.00001, true);
                this.sizeX = value;
            }
        }

        [DefaultValue(20.0)]
        public double SizeY
        {
            get { return this.sizeY; }
            set
            {
                this.CheckArgumentRange(value, 0.00001, true);
                this.sizeY = value;
            }
        }

        [DefaultValue(20.0)]
        public double SizeZ
        {
            get { return this.sizeZ; }
            set
            {
                this.CheckArgumentRange(value, 0.00001, true);
                this.sizeZ = value;
            }
        }

        #endregion //Properties
    }
}
