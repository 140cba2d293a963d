/*
 * Version 2.0 node recording an encryption entry as a _By subclass with two optional string
 * attributes, the requesting party and a version. Clone throws InvalidCastException instead of
 * returning null when the base copy does not match the type. Accept dispatches to
 * VisitEncryptedBy.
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
    public class EncryptedBy : _By
    {
        public EncryptedBy()
        {

        }

        public override object Clone()
        {
            return base.Clone() as EncryptedBy
                ?? throw new InvalidCastException();
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitEncryptedBy( this );
        }

        #region members

        #region RequestedBy
        /// <summary>
        /// Optional and without a default, so it stays null until set.
        /// </summary>
        [GDMLAttribute(Use = Use.Optional)]
        private String requestedBy;
        public String RequestedBy
        {
            get { return this.requestedBy; }
            set { this.requestedBy = value; }
        }
        #endregion
        #region Version
        [GDMLAttribute(Use = Use.Optional)]
        private String version;
        public String Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        #endregion

        #endregion
    }
}
