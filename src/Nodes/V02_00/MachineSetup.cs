/*
 * Version 2.0 machine setup that adds three element lists (collision data, fixture states and
 * jaws) and encrypted and signed flags to the 1.0 form, and implements KeyNode. Clone and
 * FillMembersFrom give the target new collections built by ListClone of the source lists.
 * VisitChildren visits the base children and then each list in turn. IsReadOnly follows only the
 * encrypted flag, while IsProtected also counts signing.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Collections.ObjectModel;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class MachineSetup: V01_00.MachineSetup, KeyNode
    {
        /// <summary>
        /// Each of the three lists allows any number of elements, including none, and starts empty
        /// in the constructor.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<SetupCollisionData> collisionData;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<SetupFixtureState> fixtureState;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<SetupJaw> jaw;

        private bool wasEncrypted;
        private bool wasSigned;

        public MachineSetup()
        {
            this.collisionData = new ObservableCollection<SetupCollisionData>();
            this.fixtureState = new ObservableCollection<SetupFixtureState>();
            this.jaw = new ObservableCollection<SetupJaw>();
        }

        public override object Clone()
        {
            // A base clone that is not a MachineSetup raises InvalidCastException instead of
            // returning null.
            if (!(base.Clone() is MachineSetup res))
            {
                throw new InvalidCastException();
            }

            // Each list becomes a new collection built from ListClone, so adding to or removing
            // from the clone's list leaves the original's list unchanged.
            res.collisionData = new ObservableCollection<SetupCollisionData>(ListClone(this.collisionData));
            res.fixtureState = new ObservableCollection<SetupFixtureState>(ListClone(this.fixtureState));
            res.jaw = new ObservableCollection<SetupJaw>(ListClone(this.jaw));
            res.wasEncrypted = this.wasEncrypted;
            res.wasSigned = this.wasSigned;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var setup = node as MachineSetup;
            if (setup != null)
            {
                // Lists are assigned through the internal property setters and so pass through
                // SetElementCollection; they are ListClone copies, not version conversions.
                this.CollisionData =
                    new ObservableCollection<SetupCollisionData>(ListClone(setup.CollisionData));
                this.FixtureState =
                    new ObservableCollection<SetupFixtureState>(ListClone(setup.FixtureState));
                this.Jaw = new ObservableCollection<SetupJaw>(ListClone(setup.Jaw));
                this.wasEncrypted = setup.wasEncrypted;

                this.wasSigned = setup.wasSigned;
            }

            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitMachineSetup(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // The visiting order is the base children, then collision data, fixture states and
            // jaws, each in list order.
            foreach (var i in this.collisionData)
            {
                i.Accept(v);
            }

            foreach (var i in this.fixtureState)
            {
                i.Accept(v);
            }

            foreach (var i in this.jaw)
            {
                i.Accept(v);
            }
        }

        public ObservableCollection<SetupCollisionData> CollisionData
        {
            get => this.collisionData;
            // The setters are internal, so only this assembly can replace a whole list; other
            // callers edit the returned collection.
            internal set => this.SetElementCollection(ref this.collisionData, value);
        }

        public ObservableCollection<SetupFixtureState> FixtureState
        {
            get => this.fixtureState;
            internal set => this.SetElementCollection(ref this.fixtureState, value);
        }

        public ObservableCollection<SetupJaw> Jaw
        {
            get => this.jaw;
            internal set => this.SetElementCollection(ref this.jaw, value);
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
        /// True only when encrypted, so a setup that is signed but not encrypted gives false here
        /// while IsProtected gives true.
        /// </summary>
        public virtual bool IsReadOnly => this.wasEncrypted;

        public bool IsProtected => this.wasEncrypted || this.wasSigned;
    }
}
