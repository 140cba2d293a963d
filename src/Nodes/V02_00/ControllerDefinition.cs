namespace gdml.Nodes.V02_00
{
    using System;
    using BinarySpaces.SimNCApiBasics;
    using BinarySpaces.SimNCControllerApi;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    /// <summary>
    /// Version 2.0 form of a controller definition. The "id" attribute is prohibited here and a
    /// name attribute is added, with encryption and signing state kept per node.
    /// </summary>
    [Serializable]
    [GDMLAttributeOverride("id", Use = Use.Prohibited)]
    public class ControllerDefinition: V01_00.ControllerDefinition
    {
        [GDMLAttribute(null)] private string name;
        private bool wasEncrypted;
        private bool wasSigned;

        public ControllerDefinition()
        {
            this.name = null;
            this.wasEncrypted = false;
            this.wasSigned = false;
        }

        public override object Clone()
        {
            var res = base.Clone() as ControllerDefinition;
            res.name = this.name;
            res.wasEncrypted = this.wasEncrypted;
            res.wasSigned = this.wasSigned;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        /// <summary>
        /// Copies the name and protection flags only when the source is a V02_00 controller
        /// definition; older sources keep the defaults of false and null. The base then copies the
        /// shared members.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var controllerDefinition = node as ControllerDefinition;
            if (controllerDefinition != null)
            {
                this.name = controllerDefinition.Name;
                this.wasEncrypted = controllerDefinition.wasEncrypted;
                this.wasSigned = controllerDefinition.wasSigned;
            }
            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitControllerDefinition(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        public string Name
        {
            get => this.name;
            set => this.name = value;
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
        /// True when the node was read either encrypted or signed, so a signed but unencrypted node
        /// also counts as protected.
        /// </summary>
        public override bool IsProtected => this.wasEncrypted || this.wasSigned;
    }
}
