namespace gdml.Nodes.V02_00
{
    using System;
    using System.Collections.ObjectModel;
    using BinarySpaces.SimNCApiBasics;
    using BinarySpaces.SimNCControllerApi;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    /// <summary>
    /// Version 2.0 setup that adds annotations and protection state to the V01_00 controller setup.
    /// </summary>
    [Serializable]
    public class ControllerSetup: V01_00.ControllerSetup, KeyNode
    {
        /// <summary>
        /// Zero or more annotations; the constructor always starts with an empty collection, so the
        /// field is never null after construction.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        protected ObservableCollection<V01_00.Annotation> annotations;

        private bool wasEncrypted;
        private bool wasSigned;

        public ControllerSetup()
        {
            this.Annotations = new ObservableCollection<V01_00.Annotation>();
        }

        /// <summary>
        /// Annotations are cloned element by element, so the copy does not share annotation nodes
        /// with the source.
        /// </summary>
        public override object Clone()
        {
            var res = base.Clone() as ControllerSetup;
            res.wasEncrypted = this.wasEncrypted;
            res.wasSigned = this.wasSigned;
            res.Annotations =
                new ObservableCollection<V01_00.Annotation>(ListClone(this.annotations));

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // Only a V02_00 source carries annotations and flags; an older source leaves them as
            // they were and only the base members convert.
            var setup = node as V02_00.ControllerSetup;
            if (setup != null)
            {
                this.wasEncrypted = setup.wasEncrypted;
                this.wasSigned = setup.wasSigned;

                this.Annotations = ConvertList<V01_00.Annotation>(useVersion, setup.Annotations);
            }

            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitControllerSetup(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (var i in this.annotations)
            {
                i.Accept(v);
            }
        }

        public ObservableCollection<V01_00.Annotation> Annotations
        {
            get => this.annotations;
            internal set => this.SetElementCollection(ref this.annotations, value);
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
        /// A controller setup is never read-only here, even when IsProtected is true.
        /// </summary>
        public virtual bool IsReadOnly => false;

        public bool IsProtected => this.wasEncrypted || this.wasSigned;
    }
}
