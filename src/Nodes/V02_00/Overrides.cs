/*
 * Groups any number of property changes under one version 2.0 node and holds them as
 * _PropertyChange items. The list can mix the bool, int, double, vector and transformation
 * subclasses. Clone gives the copy a new collection of cloned items through the internal setter.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;
    using System.Collections.ObjectModel;

    [Serializable]
    public class Overrides : __Node
    {
        /// <summary>
        /// Typed as the abstract base, so each entry can be any _PropertyChange subclass.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<_PropertyChange> propertyChanges;

        public Overrides()
        {
            // The constructor writes the field directly and skips SetElementCollection, whereas
            // Clone assigns through the property.
            this.propertyChanges = new ObservableCollection<_PropertyChange>();
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitOverrides(this);
        }

        public override object Clone()
        {
            Overrides overrides = base.Clone() as Overrides;
            if (overrides == null)
            {
                throw new InvalidCastException();
            }
            // The copy gets its own collection of cloned changes, so editing one node's list or
            // entries leaves the other unchanged.
            overrides.PropertyChanges = new ObservableCollection<_PropertyChange>(__Node.ListClone<_PropertyChange>(this.PropertyChanges));
            return overrides;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }

        public ObservableCollection<_PropertyChange> PropertyChanges
        {
            get
            {
                return this.propertyChanges;
            }
            // The setter is internal, so outside code adds or removes changes but cannot replace
            // the collection.
            internal set
            {
                base.SetElementCollection<_PropertyChange>(ref this.propertyChanges, value);
            }
        }
    }
}
