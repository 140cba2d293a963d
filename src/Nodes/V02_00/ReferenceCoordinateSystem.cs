/*
 * A named coordinate system holding an ordered list of reference positions, at least one according
 * to the element declaration. Besides exposing the list as ReferenceCoordinatePositions, it
 * implements IList<ReferenceCoordinatePosition> explicitly, with every member forwarding to that
 * same ObservableCollection. Edits made through the interface therefore raise the collection's
 * change notifications. The name setter rejects null and empty strings, while the constructor,
 * Clone and FillMembersFrom write the field directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class ReferenceCoordinateSystem : __Node, IList<ReferenceCoordinatePosition>
    {
        public ReferenceCoordinateSystem()
        {
            // Starts null through the field, bypassing the setter, which would throw on null.
            this.coordinateSystemName = null;
            this.referenceCoordinatePositions = new ObservableCollection<ReferenceCoordinatePosition>();
        }

        public override object Clone()
        {
            var clone = base.Clone() as ReferenceCoordinateSystem;
            clone.coordinateSystemName = coordinateSystemName;
            // A new collection around the ListClone result keeps the clone's list separate from
            // this one, so edits through either IList view stay apart.
            clone.ReferenceCoordinatePositions = new ObservableCollection<ReferenceCoordinatePosition>(
                ListClone(referenceCoordinatePositions));
            return clone;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a ReferenceCoordinateSystem; for any other type the cast yields null
            // and the next line throws.
            var referenceCoordinateSystem = node as ReferenceCoordinateSystem;
            this.coordinateSystemName = referenceCoordinateSystem.coordinateSystemName;
            // ConvertList converts the positions for useVersion, and the internal setter stores
            // them through SetElementCollection.
            this.ReferenceCoordinatePositions = ConvertList<ReferenceCoordinatePosition>(
                useVersion, referenceCoordinateSystem.referenceCoordinatePositions);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitReferenceCoordinateSystem(this);
        }

        /// <summary>
        /// The positions are visited as children, like the sweep nodes' profiles.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Positions follow the base children, in list order.
            foreach (var position in this.referenceCoordinatePositions)
                position.Accept(v);
        }

        #region GDML member

        #region CoordinateSystemName
        [GDMLAttribute(Use = Use.Required)]
        String coordinateSystemName;
        public String CoordinateSystemName
        {
            get { return this.coordinateSystemName; }
            set
            {
                // Checked before the assignment, so a rejected name leaves the old value in place.
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentException("CoordinateSystemName can't be empty.");
               
                    this.coordinateSystemName = value;
            }
        }
        #endregion

        #region Points
        /// <summary>
        /// At least one position element, up to UInt32.MaxValue.
        /// </summary>
        [GDMLElement(1U, UInt32.MaxValue)]
        ObservableCollection<ReferenceCoordinatePosition> referenceCoordinatePositions;
        public ObservableCollection<ReferenceCoordinatePosition> ReferenceCoordinatePositions
        {
            get { return referenceCoordinatePositions; }
            // Only code in this assembly can swap the whole collection; outside callers edit the
            // existing one in place, either directly or through the IList view.
            internal set { SetElementCollection(ref referenceCoordinatePositions, value); }
        }
        #endregion

        #endregion
        #endregion
        #region IList
        /// <summary>
        /// Explicit implementations are reachable only through an interface-typed reference. Each
        /// forwards to the positions collection, so indexes and exceptions are that collection's.
        /// </summary>
        int IList<ReferenceCoordinatePosition>.IndexOf(ReferenceCoordinatePosition item)
        {
            return referenceCoordinatePositions.IndexOf(item);
        }

        void IList<ReferenceCoordinatePosition>.Insert(int index, ReferenceCoordinatePosition item)
        {
            referenceCoordinatePositions.Insert(index, item);
        }

        void IList<ReferenceCoordinatePosition>.RemoveAt(int index)
        {
            referenceCoordinatePositions.RemoveAt(index);
        }

        ReferenceCoordinatePosition IList<ReferenceCoordinatePosition>.this[int index]
        {
            get
            {
                return referenceCoordinatePositions[index];
            }
            set
            {
                // Going straight to the ObservableCollection, a replacement raises its Replace
                // notification.
                referenceCoordinatePositions[index] = value;
            }
        }
        #endregion
        #region ICollection
        void ICollection<ReferenceCoordinatePosition>.Add(ReferenceCoordinatePosition item)
        {
            referenceCoordinatePositions.Add(item);
        }

        void ICollection<ReferenceCoordinatePosition>.Clear()
        {
            referenceCoordinatePositions.Clear();
        }

        bool ICollection<ReferenceCoordinatePosition>.Contains(ReferenceCoordinatePosition item)
        {
            return referenceCoordinatePositions.Contains(item);
        }

        void ICollection<ReferenceCoordinatePosition>.CopyTo(ReferenceCoordinatePosition[] array, int arrayIndex)
        {
            referenceCoordinatePositions.CopyTo(array, arrayIndex);
        }

        int ICollection<ReferenceCoordinatePosition>.Count
        {
            get { return referenceCoordinatePositions.Count; }
        }

        bool ICollection<ReferenceCoordinatePosition>.IsReadOnly
        {
            // Always false, because the list can be edited through the interface.
            get { return false; }
        }

        bool ICollection<ReferenceCoordinatePosition>.Remove(ReferenceCoordinatePosition item)
        {
            return referenceCoordinatePositions.Remove(item);
        }
        #endregion
        #region IEnumerable
        IEnumerator<ReferenceCoordinatePosition> IEnumerable<ReferenceCoordinatePosition>.GetEnumerator()
        {
            // Both enumerators come from the collection, so changing it during enumeration makes
            // the enumerator throw on the next MoveNext.
            return referenceCoordinatePositions.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return referenceCoordinatePositions.GetEnumerator();
        }
        #endregion
    }
}
