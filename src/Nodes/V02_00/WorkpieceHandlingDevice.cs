/*
 * A version 2.0 machine component with no state of its own. It reports the WorkpieceHandlingDevice
 * component type from the controller API enumeration and routes visitors to
 * VisitWorkpieceHandlingDevice.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V01_00;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [System.Serializable]
    public class WorkpieceHandlingDevice : _Component
    {

        
        public WorkpieceHandlingDevice()
        {
           
        }



        

        

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        
        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.WorkpieceHandlingDevice; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitWorkpieceHandlingDevice(this);
        }
    }
}
