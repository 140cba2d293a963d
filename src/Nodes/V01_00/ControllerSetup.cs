/*
 * Holds a named controller setup with a machine-data child and a channel-data child, either of
 * which may be null. Children are always assigned through the properties, whose setters call
 * SetElement. This happens in the constructor, in Clone with SafeClone results, and in
 * FillMembersFrom with Convert results for the target version. VisitChildren walks the base
 * children first, then the machine data and then the channel data, skipping any child that is
 * null.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class ControllerSetup : __Node
    {
        #region Attributes

        [GDMLAttribute(Use = Use.Required)]
        private string name;

        [GDMLElement(0, 1)]
        private CtrlMachineData machineData;

        [GDMLElement(0, 1)]
        private ChannelData channelData;

        #endregion //Attributes

        #region Construction

        public ControllerSetup()
        {
            // The name is formatted from NodeID. The children start as null through the setters,
            // so SetElement sees every assignment.
            this.Name = string.Format(A.g.bn(25992), this.NodeID);
            this.MachineData = null;
            this.ChannelData = null;
        }

        #endregion //Construction

        #region __Node Overrides

        public override object Clone()
        {
            ControllerSetup clone = base.Clone() as ControllerSetup;
            clone.name = this.name;
            // Each child is passed through SafeClone and assigned via its property, so SetElement
            // handles the clone's child as well.
            clone.MachineData = SafeClone(this.machineData);
            clone.ChannelData = SafeClone(this.channelData);
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            ControllerSetup helper = node as ControllerSetup;

            this.name = helper.name;
            // Children are run through Convert with useVersion before being stored, unlike the
            // name, which is copied as it is.
            this.MachineData = Convert(useVersion, helper.MachineData);
            this.ChannelData = Convert(useVersion, helper.ChannelData);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitControllerSetup(this);
        }

        /// <summary>
        /// Children are visited in this order: base children, then machineData, then channelData. A
        /// visitor therefore meets them in that sequence.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            if (this.machineData != null)
                this.machineData.Accept(v);

            if (this.channelData != null)
                this.channelData.Accept(v);
        }

        #endregion //__Node Overrides

        #region Properties

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public CtrlMachineData MachineData
        {
            get { return this.machineData; }
            set { base.SetElement(ref this.machineData, value); }
        }

        public ChannelData ChannelData
        {
            get { return this.channelData; }
            set { base.SetElement(ref this.channelData, value); }
        }

        #endregion //Properties
    }
}
