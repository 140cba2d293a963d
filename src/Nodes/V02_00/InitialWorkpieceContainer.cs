/*
 * A version 2.00 machine component that reports INITIAL_WORKPIECE as its type and dispatches to
 * VisitInitialWorkpieceContainer; everything else comes from the version 1.00 component base.
 */
using System;
using BinarySpaces.SimNCControllerApi;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class InitialWorkpieceContainer : gdml.Nodes.V01_00._Component
    {
        public InitialWorkpieceContainer() { }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;
        public override EMachineComponentType ComponentType => EMachineComponentType.INITIAL_WORKPIECE;
        public override void Accept(VisitorBase v) => v.VisitInitialWorkpieceContainer(this);
    }
}
