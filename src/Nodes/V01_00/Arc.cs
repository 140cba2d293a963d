/*
 * Describes an arc segment as a Line subclass: Line holds the end point, and this class adds the
 * arc centre and the turning direction. Both new members are required GDML attributes that default
 * to CCW and a centre of 0 0, and the parameterless constructor sets the same values. Clone copies
 * them after base.Clone(), FillMembersFrom copies them before calling the base, and Accept passes
 * the node to VisitArc.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using BinarySpaces.SimNCApiBasics;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Arc : Line
    {
        #region Attributes

        /// <summary>
        /// Determines if the arc is in counter-clockwise or clockwise direction
        /// </summary>
        [GDMLAttribute(ArcDirection.CCW, Use = Use.Required)]
        private ArcDirection arcDirection;

        /// <summary>
        /// Xc is the arc center X-coordinate
        /// Yc is the arc center Y-coordinate
        /// </summary>
        [GDMLAttribute(typeof(SVector2), "0.0 0.0", Use = Use.Required)]
        private SVector2 arcCenter;

        #endregion //Attributes

        #region Construction

        /// <summary>
        /// Sets the same values that the GDMLAttribute declarations name as defaults; the end point
        /// is left to Line's parameterless constructor.
        /// </summary>
        public Arc()
        {
            this.arcDirection = ArcDirection.CCW;
            this.arcCenter = new SVector2(0, 0);
        }

        /// <summary>
        /// The end point goes to Line's constructor, and the centre uses the same coordinates. For
        /// example, end (10,0) with centre (0,0) puts the end point at distance 10 from the centre.
        /// </summary>
        public Arc(SVector2 endPoint, SVector2 arcCenter, ArcDirection arcDirection)
            : base(endPoint)
        {
            this.arcCenter = arcCenter;
            this.arcDirection = arcDirection;
        }

        /// <summary>
        /// Passes endX and endY to Line's matching constructor and wraps the centre coordinates in
        /// a new SVector2.
        /// </summary>
        public Arc(double endX, double endY, double centerX, double centerY, ArcDirection arcDirection)
            : base (endX, endY)
        {
            this.arcCenter = new SVector2(centerX, centerY);
            this.arcDirection = arcDirection;
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            Arc clone = base.Clone() as Arc;
            clone.arcCenter = this.arcCenter;
            clone.arcDirection = this.arcDirection;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        /// <summary>
        /// Copies the arc members first and then lets the base class fill the Line members; node is
        /// expected to be an Arc.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Arc helper = node as Arc;

            this.arcCenter = helper.arcCenter;
            this.arcDirection = helper.arcDirection;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitArc(this);
        }

        #endregion //__Node Overrides

        #region Properties

        public ArcDirection ArcDirection
        {
            get { return this.arcDirection; }
            set { this.arcDirection = value; }
        }

        public SVector2 ArcCenter
        {
            get { return this.arcCenter; }
            set { this.arcCenter = value; }
        }

        #endregion //Properties
    }
}
