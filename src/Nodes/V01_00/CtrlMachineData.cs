/*
 * Models a V01_00 machine-data node that holds at most one each of a component map, tool data map,
 * legacy machine coordinate system, newer coordinate systems, reference positions, constraints and
 * configuration. Clone copies each child through SafeClone. FillMembersFrom rebuilds each child
 * from another CtrlMachineData by converting it to the requested version. Accept and VisitChildren
 * let a visitor handle this node and then each present child in a fixed order. Every setter goes
 * through SetElement, so children are stored the same way whether assigned by construction,
 * cloning or conversion.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("MachineData")]
    public class CtrlMachineData : __Node
    {
        [GDMLElement(Min = 0, Max = 1)]
        private ComponentMap componentMap;

        [GDMLElement(Min = 0, Max = 1)]
        private ToolDataMap toolDataMap;

        [GDMLElement(Min = 0, Max = 1)]
        private MachineCoordinateSystem machineCoordinateSystem;

        /// <summary>
        /// Typed from the V02_00 namespace although this node reports V01_00; it is the property
        /// the obsolete MachineCoordinateSystem points to.
        /// </summary>
        [GDMLElement(Min = 0, Max = 1)]
        private gdml.Nodes.V02_00.CoordinateSystems coordinateSystems;

        [GDMLElement(Min = 0, Max = 1)]
        private ReferencePositions referencePositions;

        [GDMLElement(Min = 0, Max = 1)]
        private Constraints constraints;

        [GDMLElement(Min = 0, Max = 1)]
        private CtrlConfiguration configuration;

        /// <summary>
        /// Only Constraints starts with an object. CoordinateSystems is not set here and keeps the
        /// field default of null. Configuration is set to null but is created on its first read by
        /// the getter.
        /// </summary>
        public CtrlMachineData()
        {
            this.ComponentMap = null;
            this.ToolDataMap = null;
            this.MachineCoordinateSystem = null;
            this.ReferencePositions = null;
            this.Constraints = new Constraints();
            this.Configuration = null;
        }

        public override object Clone()
        {
            var newObj = (CtrlMachineData) base.Clone();
            newObj.ComponentMap = SafeClone(this.componentMap);
            newObj.ToolDataMap = SafeClone(this.toolDataMap);
            newObj.MachineCoordinateSystem = SafeClone(this.machineCoordinateSystem);
            newObj.CoordinateSystems = SafeClone(this.coordinateSystems);
            newObj.ReferencePositions = SafeClone(this.referencePositions);
            newObj.Constraints = SafeClone(this.constraints);
            // Uses the private field, so a configuration that was never read stays null in the
            // copy instead of being created here.
            newObj.Configuration = SafeClone(this.configuration);
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        /// <summary>
        /// Converts each child to the requested version.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as CtrlMachineData;
            this.ComponentMap = __Node.Convert<ComponentMap>(useVersion, n.ComponentMap);
            this.ToolDataMap = __Node.Convert<ToolDataMap>(useVersion, n.ToolDataMap);
            this.MachineCoordinateSystem =
                __Node.Convert<MachineCoordinateSystem>(useVersion, n.MachineCoordinateSystem);
            this.CoordinateSystems = __Node.Convert<gdml.Nodes.V02_00.CoordinateSystems>(useVersion, n.CoordinateSystems);
            this.ReferencePositions = __Node.Convert<ReferencePositions>(useVersion, n.ReferencePositions);
            this.Constraints = __Node.Convert<Constraints>(useVersion, n.Constraints);
            // Configuration is read through its getter, so a source without one first gets a new
            // empty CtrlConfiguration, which is then converted instead of a null.
            this.Configuration = __Node.Convert<CtrlConfiguration>(useVersion, n.Configuration);
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlMachineData(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children come first, and the ?. calls skip null children. Because fields are
            // read, the configuration is visited only once it exists, for example after
            // Configuration has been read.
            base.VisitChildren(v);
            // Children are visited in this fixed order.
            this.componentMap?.Accept(v);
            this.toolDataMap?.Accept(v);
            this.machineCoordinateSystem?.Accept(v);
            this.coordinateSystems?.Accept(v);
            this.referencePositions?.Accept(v);
            this.constraints?.Accept(v);
            this.configuration?.Accept(v);
        }

        public ComponentMap ComponentMap
        {
            get { return this.componentMap; }
            set { this.SetElement(ref this.componentMap, value); }
        }

        public ToolDataMap ToolDataMap
        {
            get { return this.toolDataMap; }
            set { this.SetElement(ref this.toolDataMap, value); }
        }

        /// <summary>
        /// Still cloned, converted and visited like the other children, so data in this slot is
        /// kept alongside CoordinateSystems.
        /// </summary>
        [Obsolete("Please use 'CoordinateSystems'.")]
        public MachineCoordinateSystem MachineCoordinateSystem
        {
            get { return this.machineCoordinateSystem; }
            set { this.SetElement(ref this.machineCoordinateSystem, value); }
        }

        public gdml.Nodes.V02_00.CoordinateSystems CoordinateSystems
        {
            get { return this.coordinateSystems; }
            set { this.SetElement(ref this.coordinateSystems, value); }
        }

        public ReferencePositions ReferencePositions
        {
            get { return this.referencePositions; }
            set { this.SetElement(ref this.referencePositions, value); }
        }

        public Constraints Constraints
        {
            get { return this.constraints; }
            set { this.SetElement(ref this.constraints, value); }
        }

        public CtrlConfiguration Configuration
        {
            get
            {
                // Creates an empty CtrlConfiguration on first read, so this getter never returns
                // null; the new object is assigned to the field directly rather than through
                // SetElement.
                if (this.configuration == null)
                {
                    this.configuration = new CtrlConfiguration();
                }

                return this.configuration;
            }
            set { this.SetElement(ref this.configuration, value); }
        }
    }
}
