/*
 * Provides the shared content of a channel: any number of components and kinematics definitions,
 * plus at most one initial kinematics. Clone builds new collections from cloned items, and
 * FillMembersFrom converts every child to the requested version. VisitChildren visits components,
 * then kinematics definitions, then the initial kinematics if it is set.
 */
using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public abstract class _Channel : __Node
    {
        [GDMLElement(Min = 0, Max = UInt32.MaxValue)]
        private ObservableCollection<Component> components;

        [GDMLElement(Min = 0, Max = UInt32.MaxValue)]
        private ObservableCollection<KinematicsDefinition> kinematicsDefinitions;

        [GDMLElement(Min = 0, Max = 1)]
        private _InitialKinematics initialKinematics;

        public _Channel()
        {
            // VisitChildren iterates both collections without a null check, so they start empty
            // rather than null.
            this.InitialKinematics = null;
            this.Components = new ObservableCollection<Component>();
            this.KinematicsDefinitions = new ObservableCollection<KinematicsDefinition>();
        }

        public override object Clone()
        {
            var newObj = (_Channel) base.Clone();
            // Properties are used here, so each new collection and the initial kinematics pass
            // through the same setters as ordinary assignments.
            newObj.Components = new ObservableCollection<Component>(__Node.ListClone<Component>(this.components));
            newObj.KinematicsDefinitions = new ObservableCollection<KinematicsDefinition>(__Node.ListClone<KinematicsDefinition>(this.kinematicsDefinitions));
            newObj.InitialKinematics = SafeClone(this.initialKinematics);
            return newObj;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as _Channel;
            this.Components = __Node.ConvertList<Component>(useVersion, n.Components);
            // Abstract conversion is used because the concrete subtypes may differ per version.
            this.KinematicsDefinitions = __Node.ConvertAbstractList<KinematicsDefinition>(useVersion, n.KinematicsDefinitions);
            this.InitialKinematics = __Node.ConvertAbstract<_InitialKinematics>(useVersion, n.InitialKinematics);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (var x in this.components)
            {
                x.Accept(v);
            }

            foreach (var x in this.kinematicsDefinitions)
            {
                x.Accept(v);
            }

            // The initial kinematics is optional, so it is the only child checked for null before
            // visiting.
            if (this.initialKinematics != null)
            {
                this.initialKinematics.Accept(v);
            }
        }

        public ObservableCollection<Component> Components
        {
            get { return this.components; }
            internal set { this.SetElementCollection(ref this.components, value); }
        }

        public ObservableCollection<KinematicsDefinition> KinematicsDefinitions
        {
            get { return this.kinematicsDefinitions; }
            // Unlike Components, this setter is public, so callers outside the assembly can
            // replace the whole collection.
            set { this.SetElementCollection(ref this.kinematicsDefinitions, value); }
        }

        public _InitialKinematics InitialKinematics
        {
            get { return this.initialKinematics; }
            // Stored through SetAbstractElement, matching the abstract conversion used for this
            // child in FillMembersFrom.
            set { this.SetAbstractElement(ref this.initialKinematics, value); }
        }
    }
}
