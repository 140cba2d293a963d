/*
 * Wraps an ObservableCollection of CoordinateSystem nodes as a GDML node and exposes it through
 * explicit IList, ICollection and IEnumerable implementations. Each interface member forwards
 * straight to the inner collection, so the node and the Systems property see the same items. Clone
 * builds a new collection from per-item clones. FillMembersFrom replaces the collection with items
 * converted from another node. Both replace the collection through the internal Systems setter,
 * which passes it to SetElementCollection. VisitChildren runs the base traversal first and then
 * lets each system accept the visitor in list order.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [Serializable]
    public class CoordinateSystems : __Node, IList<CoordinateSystem>, ICollection<CoordinateSystem>, IEnumerable<CoordinateSystem>, IEnumerable
    {
        /// <summary>
        /// The bounds zero to uint.MaxValue allow any number of child system elements.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<CoordinateSystem> systems;

        public CoordinateSystems()
        {
            // Assigned through the property rather than the field, so SetElementCollection handles
            // the collection from the start.
            this.Systems = new ObservableCollection<CoordinateSystem>();
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCoordinateSystems(this);
        }

        public override object Clone()
        {
            CoordinateSystems clone = base.Clone() as CoordinateSystems;
            // Wrapping the cloned items in a new collection means the clone and the original never
            // share one list.
            clone.Systems = new ObservableCollection<CoordinateSystem>(__Node.ListClone<CoordinateSystem>(this.systems));
            return clone;
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Enumerates the live collection, so adding or removing systems during a visit makes
            // the enumerator throw InvalidOperationException.
            foreach (CoordinateSystem system in this.systems)
            {
                system.Accept(v);
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CoordinateSystems other = node as CoordinateSystems;
            // ConvertList produces the collection for the requested version from the other node's
            // systems.
            this.Systems = __Node.ConvertList<CoordinateSystem>(useVersion, other.Systems);
            base.FillMembersFrom(node, useVersion);
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        public ObservableCollection<CoordinateSystem> Systems
        {
            get
            {
                return this.systems;
            }
            // The setter is internal, so outside code changes the items in the collection and
            // cannot swap the collection itself.
            internal set
            {
                base.SetElementCollection<CoordinateSystem>(ref this.systems, value);
            }
        }

        /// <summary>
        /// These members are explicit, so they are reachable only through an interface-typed
        /// reference. Other callers work through Systems.
        /// </summary>
        int IList<CoordinateSystem>.IndexOf(CoordinateSystem item)
        {
            return this.systems.IndexOf(item);
        }

        void IList<CoordinateSystem>.Insert(int index, CoordinateSystem item)
        {
            this.systems.Insert(index, item);
        }

        void IList<CoordinateSystem>.RemoveAt(int index)
        {
            this.systems.RemoveAt(index);
        }

        CoordinateSystem IList<CoordinateSystem>.this[int index]
        {
            get
            {
                return this.systems[index];
            }
            // Replacing an item raises the collection's change event. An index outside 0..Count-1
            // throws ArgumentOutOfRangeException.
            set
            {
                this.systems[index] = value;
            }
        }

        void ICollection<CoordinateSystem>.Add(CoordinateSystem item)
        {
            this.systems.Add(item);
        }

        void ICollection<CoordinateSystem>.Clear()
        {
            this.systems.Clear();
        }

        bool ICollection<CoordinateSystem>.Contains(CoordinateSystem item)
        {
            return this.systems.Contains(item);
        }

        void ICollection<CoordinateSystem>.CopyTo(CoordinateSystem[] array, int arrayIndex)
        {
            this.systems.CopyTo(array, arrayIndex);
        }

        int ICollection<CoordinateSystem>.Count
        {
            get
            {
                return this.systems.Count;
            }
        }

        /// <summary>
        /// Always reports writable, matching the inner ObservableCollection.
        /// </summary>
        bool ICollection<CoordinateSystem>.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        bool ICollection<CoordinateSystem>.Remove(CoordinateSystem item)
        {
            return this.systems.Remove(item);
        }

        IEnumerator<CoordinateSystem> IEnumerable<CoordinateSystem>.GetEnumerator()
        {
            return this.systems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator comes from the same collection, so both enumerators see
            // the same items in the same order.
            return ((IEnumerable) this.systems).GetEnumerator();
        }
    }
}
