/*
 * Holds a pair of required string attributes, a node name and an alias name, as a version 01_00
 * GDML node. The constructor gives both names defaults formatted from NodeID. Clone and
 * FillMembersFrom copy the two fields across, and Accept passes the node to the visitor's
 * VisitAliasPair.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class AliasPair : __Node
    {
        #region Attributes

        [GDMLAttribute(Use = Use.Required)]
        private string nodeName;

        [GDMLAttribute(Use = Use.Required)]
        private string aliasName;

        #endregion //Attributes

        #region Construction

        /// <summary>
        /// Both defaults are built with String.Format, with NodeID as the only argument. NodeID is
        /// read here, after the __Node constructor has run.
        /// </summary>
        public AliasPair()
        {
            this.nodeName = String.Format(A.g.bn(25944), this.NodeID);
            this.aliasName = String.Format(A.g.bn(25967), this.NodeID);
        }

        #endregion //Construction

        #region __Node Overrides

        /// <summary>
        /// base.Clone() supplies the new object and the two names are then copied by hand, so any
        /// field added to this class must also be copied here and in FillMembersFrom.
        /// </summary>
        public override object Clone()
        {
            AliasPair clone = base.Clone() as AliasPair;
            clone.aliasName = this.aliasName;
            clone.nodeName = this.nodeName;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            AliasPair helper = node as AliasPair;

            this.aliasName = helper.aliasName;
            this.nodeName = helper.nodeName;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitAliasPair(this);
        }

        #endregion //__Node Overrides

        #region Properties

        /// <summary>
        /// Overrides the base NodeName so that reads and writes go to this class's own nodeName
        /// field.
        /// </summary>
        public override string NodeName
        {
            get { return this.nodeName; }
            set { this.nodeName = value; }
        }

        public string AliasName
        {
            get { return this.aliasName; }
            set { this.aliasName = value; }
        }

        #endregion //Properties
    }
}
