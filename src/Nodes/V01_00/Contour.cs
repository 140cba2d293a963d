/*
 * Represents a profile contour whose turning direction is fixed to counter-clockwise. It holds no
 * data of its own: cloning and member filling are left to _Profile, and Accept passes the node to
 * VisitContour.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Contour : _Profile, IAccepting
    {
        #region Construction

        public Contour()
        {
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            return base.Clone() as Contour;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitContour(this);
        }

        #endregion //__Node Overrides

        #region Properties

        /// <summary>
        /// Overrides Direction with a constant CCW and no setter, and hides it from property grids
        /// because it cannot be chosen.
        /// </summary>
        [Browsable(false)]
        public override ArcDirection Direction
        {
            get { return ArcDirection.CCW; }
        }

        #endregion //Properties
    }
}
