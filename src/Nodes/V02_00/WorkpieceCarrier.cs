/*
 * Version 2.0 component node with no stored members of its own; cloning and filling from another
 * node go to _Component, and Accept dispatches to VisitWorkpieceCarrier.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using gdml.Nodes.V01_00;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class WorkpieceCarrier : _Component
    {
        public WorkpieceCarrier()
        {
        }

        public override object Clone()
        {
            // Yields null if the base clone is not a WorkpieceCarrier.
            return base.Clone() as WorkpieceCarrier;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            // The same value for every instance: no field backs it, so FillMembersFrom and Clone
            // cannot change it.
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.Workpiece; }
        }

        public override void Accept( VisitorBase v )
        {
            v.VisitWorkpieceCarrier( this );
        }
        #endregion
    }
}
