/*
 * A V02_00 component node with no fields of its own; it reports the final-workpiece machine
 * component type and dispatches to the visitor's final-workpiece-container hook.
 */
using BinarySpaces.SimNCControllerApi;
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V01_00;
using gdml.Visitors;
using System;

using V01_00 = gdml.Nodes.V01_00;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class FinalWorkpieceContainer : _Component
    {
        #region Constructors, IDispose and Factories
        public FinalWorkpieceContainer() { }
        #endregion

        #region AcceptsBase Overrides
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }


        /// <summary>
        /// This value is how code working on _Component tells this container apart.
        /// </summary>
        public override EMachineComponentType ComponentType
        {
            get { return EMachineComponentType.FinalWorkpiece; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitFinalWorkpieceContainer(this);
        }

        #endregion
    }
}
