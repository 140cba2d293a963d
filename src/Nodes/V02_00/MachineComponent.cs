/*
 * Version 2.0 machine component that prohibits the id attribute, implements KeyNode, and adds
 * flags recording whether its data was encrypted or signed. Cloning and conversion copy both
 * flags, and IsProtected reports whether either one is set.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    [GDMLAttributeOverride("id", Use = Use.Prohibited)]
    public class MachineComponent: V01_00.MachineComponent, KeyNode
    {
        /// <summary>
        /// These flags are not GDML attributes; they are written through the internal setters or
        /// copied by Clone and FillMembersFrom.
        /// </summary>
        private bool wasEncrypted;
        private bool wasSigned;

        public MachineComponent()
        {
        }

        public override object Clone()
        {
            var res = base.Clone() as MachineComponent;
            res.wasEncrypted = this.wasEncrypted;
            res.wasSigned = this.wasSigned;
            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // Flags are copied only from a V02_00 MachineComponent; any other source leaves the
            // current values in place.
            var machineComponent = node as MachineComponent;
            if (machineComponent != null)
            {
                this.wasEncrypted = machineComponent.wasEncrypted;
                this.wasSigned = machineComponent.wasSigned;
            }

            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitMachineComponent(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        /// <summary>
        /// The getter returns null and the setter discards the value, matching the prohibited id
        /// attribute.
        /// </summary>
        [Obsolete]
        public override string Id
        {
            get => null;
            set
            {
            }
        }

        public bool WasEncrypted
        {
            get => this.wasEncrypted;
            internal set => this.wasEncrypted = value;
        }
        
        public bool WasSigned
        {
            get => this.wasSigned;
            internal set => this.wasSigned = value;
        }

        /// <summary>
        /// True if either flag is set.
        /// </summary>
        public bool IsProtected => this.wasEncrypted || this.wasSigned;
    }
}
