/*
 * Version 2.0 machine definition that adds encrypted and signed flags to the 1.0 form and
 * overrides the base WasEncrypted, WasSigned and IsProtected with them. Clone copies the flags
 * onto the base clone, and FillMembersFrom copies them before the base copy runs. Visiting defers
 * to the base class.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using BinarySpaces.SimNCApiBasics;
    using BinarySpaces.SimNCControllerApi;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class MachineDefinition: V01_00.MachineDefinition
    {
        private bool wasEncrypted;
        private bool wasSigned;

        public MachineDefinition()
        {
        }

        public override object Clone()
        {
            var res = base.Clone() as MachineDefinition;
            res.wasEncrypted = this.wasEncrypted;
            res.wasSigned = this.wasSigned;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var machine = node as MachineDefinition;
            // Only a V02_00 MachineDefinition supplies flags; a 1.0 source leaves both false on a
            // new node.
            if (machine != null)
            {
                this.wasEncrypted = machine.wasEncrypted;
                this.wasSigned = machine.wasSigned;
            }

            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitMachineDefinition(this);

        /// <summary>
        /// Adds nothing; the children visited are those the base class visits.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        public override bool WasEncrypted
        {
            get => this.wasEncrypted;
            internal set => this.wasEncrypted = value;
        }
        
        public override bool WasSigned
        {
            get => this.wasSigned;
            internal set => this.wasSigned = value;
        }

        /// <summary>
        /// Replaces the base value with the flags, so the node counts as protected when it is
        /// encrypted, signed or both.
        /// </summary>
        public override bool IsProtected => this.wasEncrypted || this.wasSigned;
    }
}
