/*
 * A version 2.00 machine component that reports BARFEED_DEVICE as its type and dispatches to
 * VisitBarFeedDevice; everything else comes from the version 1.00 component base.
 */
using System;
using BinarySpaces.SimNCControllerApi;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class BarFeedDevice : gdml.Nodes.V01_00._Component
    {
        public BarFeedDevice() { }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;
        public override EMachineComponentType ComponentType => EMachineComponentType.BARFEED_DEVICE;
        public override void Accept(VisitorBase v) => v.VisitBarFeedDevice(this);
    }
}
