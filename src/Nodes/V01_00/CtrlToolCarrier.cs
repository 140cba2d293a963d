/*
 * Describes a tool carrier component, stored under the element name ToolCarrier, that owns a list
 * of stations typed from the V02_00 namespace. Clone and FillMembersFrom each build a new
 * collection from cloned stations, so the copy and the source never share a collection instance.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V02_00;
using gdml.Visitors;
using System;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("ToolCarrier")]
    public class CtrlToolCarrier : _Component
    {
        [GDMLElement(Min = 0, Max = UInt32.MaxValue)]
        private ObservableCollection<gdml.Nodes.V02_00.Station> stations;

        public CtrlToolCarrier() 
        { 
            // Starts with an empty collection, so Stations is not null after construction.
            this.stations = new ObservableCollection<gdml.Nodes.V02_00.Station>(); 
        }
        
        /// <summary>
        /// Clones itself.
        /// </summary>
        /// <returns>A copy of this CtrlToolCarrier object.</returns>
        public override object Clone()
        {
            var newObj = (CtrlToolCarrier) base.Clone();
            newObj.stations = new ObservableCollection<gdml.Nodes.V02_00.Station>(__Node.ListClone<gdml.Nodes.V02_00.Station>(this.stations));
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as CtrlToolCarrier;
            // Stations are cloned, not converted to useVersion, and the field is set directly
            // rather than through SetElementCollection.
            this.stations = new ObservableCollection<gdml.Nodes.V02_00.Station>(__Node.ListClone<gdml.Nodes.V02_00.Station>(n.stations));
            base.FillMembersFrom(node, useVersion);
        }

        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.ToolCarrier; }
        }

        /// <summary>
        /// VisitChildren is not overridden here, so a visitor walking children reaches only the
        /// inherited accesses, not the stations.
        /// </summary>
        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlToolCarrier(this);
        }

        public ObservableCollection<gdml.Nodes.V02_00.Station> Stations
        {
            get { return this.stations; }
            set { this.SetElementCollection(ref this.stations, value); }
        }
    }
}
