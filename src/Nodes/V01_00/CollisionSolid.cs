/*
 * Adds no data to _Solid; its only behaviour of its own is writing. WriteNode skips a node whose
 * geometry is null and otherwise raises WriteDefault. The actual XML is left to whatever handler
 * is attached, so with no handler nothing is written.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.Xml;

namespace gdml.Nodes.V01_00
{
    //The "collisionsolid" is a way to have more complex geometries for collision detection (and have simpler geometries to be displayed).
    [Serializable]
    public class CollisionSolid : _Solid, ICustomXMLWrite
    {
        #region Construction

        public CollisionSolid()
        {
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            return base.Clone() as CollisionSolid;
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
            v.VisitCollisionSolid(this);
        }
        #endregion //__Node Overrides

        #region ICustomXMLWrite Members

        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            //there is no point in writing empty collision solids
            if (this.geometry == null)
                return;

            // Hands the output to the WriteDefault subscribers, passing the xmlWriter and saver
            // through unchanged in the event arguments.
            this.OnWriteDefault(xmlWriter, gdmlSaver);
        }

        public event EventHandler<WriteDefaultEventArgs> WriteDefault;
        /// <summary>
        /// The handler is checked for null, so raising the event with no subscriber does nothing
        /// instead of throwing NullReferenceException.
        /// </summary>
        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            if (WriteDefault != null)
                WriteDefault(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }
        #endregion
    }
}
