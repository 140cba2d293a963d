using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using BinarySpaces.SimNCApiBasics;
using System;

namespace gdml.Nodes.V01_00
{
    /// <summary>
    /// Correction data entry; index, lengths, radius and direction are stored without any
    /// cross-checks.
    /// </summary>
    [Serializable]
    public class CorrData : __Node
    {
        #region Attributes

        /// <summary>
        /// Index that helps the code to find the corresponding force that the wire is causing.
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)]
        private uint? corrIndex;

        /// <summary>
        /// For wire section. x=length, y=0, z=0.
        /// For rectangle or circle length x,y and z.
        /// </summary>
        [GDMLAttribute(typeof(SVector3), "0.0 0.0 0.0")]
        private SVector3 corrLength;

        /// <summary>
        /// Radius of the circle
        /// </summary>
        [GDMLAttribute(0.0)]
        private double corrRadius;

        /// <summary>
        /// a is the rotation between two normal planes An is the rotation of the corresponding Wire.
        /// b is the vector which representing the rotation between a and An 
        /// </summary>
        [GDMLAttribute(typeof(SVector2), "0.0 0.0")]
        private SVector2 corrDir;

        #endregion //Attributes

        #region Construction

        public CorrData()
        {
            // A null index marks the entry as having no linked force; ToString then shows the
            // direction instead of the length.
            this.corrIndex = null;
            this.corrLength = new SVector3(0, 0, 0);
            this.corrRadius = 0.0;
            this.corrDir = new SVector2(0, 0);
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            CorrData clone = base.Clone() as CorrData;
            clone.corrIndex = this.corrIndex;
            clone.corrLength = this.corrLength;
            clone.corrRadius = this.corrRadius;
            clone.corrDir = this.corrDir;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CorrData helper = node as CorrData;

            this.corrIndex = helper.corrIndex;
            this.corrLength = helper.corrLength;
            this.corrRadius = helper.corrRadius;
            this.corrDir = helper.corrDir;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCorrData(this);
        }
        #endregion //__Node Overrides

        #region Properties

        public uint? CorrIndex
        {
            get { return this.corrIndex; }
            set
            {
                // Null is always accepted; a given value is range-checked against 0, which any
                // uint passes.
                if (value != null)
                    this.CheckArgumentRange(value.Value, 0u, true);

                this.corrIndex = value;
            }
        }

        public SVector3 CorrLength
        {
            get { return this.corrLength; }
            set { this.corrLength = value; }
        }

        public double CorrRadius
        {
            get { return this.corrRadius; }
            set
            {
                // The radius may be zero but not negative; 0.0 is the default.
                this.CheckArgumentRange(value, 0, true);
                this.corrRadius = value;
            }
        }

        public SVector2 CorrDir
        {
            get { return this.corrDir; }
            set { this.corrDir = value; }
        }

        public override string ToString()
        {
            // With no index the text shows the direction; with an index it shows the formatted
            // index followed by the length.
            if (corrIndex == null)
                return A.g.bn(26029) + this.corrDir.ToString();

            return String.Format(A.g.bn(26042) + this.corrLength.ToString(), this.corrIndex);
        }

        #endregion //Properties
    }
}
