/*
 * Provides what every machine component shares: required node and component names, any number of
 * access entries, and an abstract ComponentType that each subclass answers with its kind. Clone
 * copies the names and clones the accesses into a new collection. FillMembersFrom copies the names
 * and converts the accesses to the requested version. VisitChildren hands each access to the
 * visitor.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public abstract class _Component : __Node
    {
        [GDMLAttribute(Use = Use.Required)] private string nodeName;

        [GDMLAttribute(Use = Use.Required)] private string componentName;

        [GDMLElement(Min = 0, Max = UInt32.MaxValue)]
        private ObservableCollection<Access> accesses;

        public _Component()
        {
            // Both required names start null; CtrlMagazine.WriteNode, for one, writes them as
            // empty strings while they are unset.
            this.nodeName = null;
            this.componentName = null;
            this.Accesses = new ObservableCollection<Access>();
        }

        public override object Clone()
        {
            var newObj = (_Component) base.Clone();
            newObj.nodeName = this.nodeName;
            newObj.componentName = this.componentName;
            newObj.Accesses = new ObservableCollection<Access>(__Node.ListClone<Access>(this.accesses));
            return newObj;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as _Component;
            this.nodeName = n.nodeName;
            this.componentName = n.componentName;
            // Accesses are converted to useVersion, while the names, plain strings, are copied
            // unchanged.
            this.Accesses = __Node.ConvertList<Access>(useVersion, n.Accesses);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (var x in this.accesses)
            {
                x.Accept(v);
            }
        }

        /// <summary>
        /// Overrides the base NodeName so the name comes from this component's required nodeName
        /// attribute.
        /// </summary>
        public override String NodeName
        {
            get { return this.nodeName; }
            set { this.nodeName = value; }
        }

        public String ComponentName
        {
            get { return this.componentName; }
            set { this.componentName = value; }
        }

        public ObservableCollection<Access> Accesses
        {
            get { return this.accesses; }
            internal set { this.SetElementCollection(ref this.accesses, value); }
        }

        public abstract BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType { get; }
    }
}
