/*
 * Version 2.0 component type that reports eSteadyRest as its ComponentType and dispatches to
 * VisitSteadyRestDevice, adding no data of its own to _Component.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Nodes.V01_00;
    using gdml.Visitors;
    using System;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using BinarySpaces.SimNCControllerApi;

    [Serializable]
    public class SteadyRestDevice: _Component
    {
        public SteadyRestDevice()
        {
        }
        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;
        /// <summary>
        /// The component type is fixed by the class, not stored in a field.
        /// </summary>
        public override EMachineComponentType ComponentType => EMachineComponentType.eSteadyRest;

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitSteadyRestDevice(this);
    }
}
