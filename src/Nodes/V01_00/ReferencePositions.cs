/*
 * Holds two ordered lists, reference axis positions and reference coordinate systems, both V02_00
 * node types, and exposes each list through its own explicit IList implementation so callers can
 * treat the node as either collection. Clone and FillMembersFrom rebuild both lists from cloned
 * items. VisitChildren visits the axis positions and then the coordinate systems after the base
 * children, and IsIgnoreable is true only while both lists are empty.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using gdml.Nodes.V02_00;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Container for V01_00.ReferencePosition. Only one of each type allowed.
  /// </summary>
  [Serializable]
  public class ReferencePositions : _ReferencePositions, IIgnoreable, 
    IList<V02_00.ReferenceAxisPosition>, IList<V02_00.ReferenceCoordinateSystem> {

    /// <summary>
    /// Both lists are created by field initializers, so they are non-null before any constructor
    /// body runs.
    /// </summary>
    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<V02_00.ReferenceAxisPosition> axisPositions = 
      new ObservableCollection<Nodes.V02_00.ReferenceAxisPosition>();

    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<V02_00.ReferenceCoordinateSystem> coordinateSystems =
      new ObservableCollection<Nodes.V02_00.ReferenceCoordinateSystem>();

    public ReferencePositions() {
      // Replaces the axis list created by the initializer with a new empty one; coordinateSystems
      // keeps the instance from its initializer.
      axisPositions = new ObservableCollection<V02_00.ReferenceAxisPosition>();
    }

    /// <summary>
    /// Axis positions and coordinate systems are deep-copied here.
    /// </summary>
    public override object Clone() {
      var clone = base.Clone() as ReferencePositions;
      // Assigning through the properties installs the new lists via SetElementCollection instead
      // of writing the fields.
      clone.AxisPositions = new ObservableCollection<Nodes.V02_00.ReferenceAxisPosition>(
        __Node.ListClone(axisPositions));
      clone.CoordinateSystems = new ObservableCollection<Nodes.V02_00.ReferenceCoordinateSystem>(
        __Node.ListClone(coordinateSystems));
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    /// <summary>
    /// Expects a ReferencePositions source; axis positions and coordinate systems are cloned, not
    /// converted to another version.
    /// </summary>
    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as ReferencePositions;
      // The source must be a ReferencePositions, or node_ is null and the read throws. Its lists
      // are read through the fields, not the properties.
      this.AxisPositions = new ObservableCollection<V02_00.ReferenceAxisPosition>(
        __Node.ListClone(node_.axisPositions));
      this.CoordinateSystems = new ObservableCollection<V02_00.ReferenceCoordinateSystem>(
        __Node.ListClone(node_.coordinateSystems));
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitReferencePositions(this);
    }

    /// <summary>
    /// The base traversal visits the kinematics definitions; then axis positions are visited
    /// through the kinematics-specific method, and then the coordinate systems.
    /// </summary>
    public override void VisitChildren(Visitors.VisitorBase v) {
      base.VisitChildren(v);
      foreach(var item in axisPositions) {
        // Axis positions are dispatched directly to Kin_VisitReferenceAxisPosition instead of
        // through their own Accept, while the coordinate systems below use Accept.
        v.Kin_VisitReferenceAxisPosition(item);
      }
      foreach(var item in coordinateSystems) {
        item.Accept(v);
      }
    }

    #region Properties

    public ObservableCollection<V02_00.ReferenceAxisPosition> AxisPositions {
      get { return axisPositions; }
      set { this.SetElementCollection(ref axisPositions, value); }
    }

    /// <summary>
    /// Because the class implements IList for two element types, these members are explicit and a
    /// caller must cast first. For example,
    /// ((IList&lt;V02_00.ReferenceAxisPosition&gt;)positions).Insert(0, p) inserts into
    /// axisPositions, while the same call through the coordinate-system interface goes to
    /// coordinateSystems.
    /// </summary>
    int IList<V02_00.ReferenceAxisPosition>.IndexOf(V02_00.ReferenceAxisPosition item) {
      return axisPositions.IndexOf(item);
    }

    void IList<V02_00.ReferenceAxisPosition>.Insert(int index, V02_00.ReferenceAxisPosition item) {
      axisPositions.Insert(index, item);
    }

    void IList<V02_00.ReferenceAxisPosition>.RemoveAt(int index) {
      axisPositions.RemoveAt(index);
    }

    V02_00.ReferenceAxisPosition IList<V02_00.ReferenceAxisPosition>.this[int index] {
      get {
        return axisPositions[index];
      }
      set {
        axisPositions[index] = value;
      }
    }

    void ICollection<V02_00.ReferenceAxisPosition>.Add(V02_00.ReferenceAxisPosition item) {
      axisPositions.Add(item);
    }

    void ICollection<V02_00.ReferenceAxisPosition>.Clear() {
      axisPositions.Clear();
    }

    bool ICollection<V02_00.ReferenceAxisPosition>.Contains(V02_00.ReferenceAxisPosition item) {
      return axisPositions.Contains(item);
    }

    void ICollection<V02_00.ReferenceAxisPosition>.CopyTo(V02_00.ReferenceAxisPosition[] array, int arrayIndex) {
      axisPositions.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Counts only the axis positions. The coordinate-system interface reports its own count, so
    /// neither equals the total number of children.
    /// </summary>
    int ICollection<V02_00.ReferenceAxisPosition>.Count {
      get { return axisPositions.Count; }
    }

    /// <summary>
    /// Both lists stay writable through these interfaces.
    /// </summary>
    bool ICollection<V02_00.ReferenceAxisPosition>.IsReadOnly {
      get { return false; }
    }

    bool ICollection<V02_00.ReferenceAxisPosition>.Remove(V02_00.ReferenceAxisPosition item) {
      return axisPositions.Remove(item);
    }

    IEnumerator<V02_00.ReferenceAxisPosition> IEnumerable<V02_00.ReferenceAxisPosition>.GetEnumerator() {
      return axisPositions.GetEnumerator();
    }

    public ObservableCollection<V02_00.ReferenceCoordinateSystem> CoordinateSystems {
      get { return coordinateSystems; }
      set { this.SetElementCollection(ref coordinateSystems, value); }
    }

    /// <summary>
    /// ReferenceCoordinateSystem here is the V02_00 type through the using directive, and every
    /// member of this interface forwards to coordinateSystems.
    /// </summary>
    int IList<ReferenceCoordinateSystem>.IndexOf(ReferenceCoordinateSystem item) {
      return coordinateSystems.IndexOf(item);
    }

    void IList<ReferenceCoordinateSystem>.Insert(int index, ReferenceCoordinateSystem item) {
      coordinateSystems.Insert(index, item);
    }

    void IList<ReferenceCoordinateSystem>.RemoveAt(int index) {
      coordinateSystems.RemoveAt(index);
    }

    ReferenceCoordinateSystem IList<ReferenceCoordinateSystem>.this[int index] {
      get {
        return coordinateSystems[index];
      }
      set {
        coordinateSystems[index] = value;
      }
    }

    void ICollection<ReferenceCoordinateSystem>.Add(ReferenceCoordinateSystem item) {
      coordinateSystems.Add(item);
    }

    void ICollection<ReferenceCoordinateSystem>.Clear() {
      coordinateSystems.Clear();
    }

    bool ICollection<ReferenceCoordinateSystem>.Contains(ReferenceCoordinateSystem item) {
      return coordinateSystems.Contains(item);
    }

    void ICollection<ReferenceCoordinateSystem>.CopyTo(ReferenceCoordinateSystem[] array, int arrayIndex) {
      coordinateSystems.CopyTo(array, arrayIndex);
    }

    int ICollection<ReferenceCoordinateSystem>.Count {
      get { return coordinateSystems.Count; }
    }

    bool ICollection<ReferenceCoordinateSystem>.IsReadOnly {
      get { return false; }
    }

    bool ICollection<ReferenceCoordinateSystem>.Remove(ReferenceCoordinateSystem item) {
      return coordinateSystems.Remove(item);
    }

    IEnumerator<ReferenceCoordinateSystem> IEnumerable<ReferenceCoordinateSystem>.GetEnumerator() {
      return coordinateSystems.GetEnumerator();
    }

    /// <summary>
    /// The non-generic enumerator yields only axis positions, so a foreach over the node typed as
    /// IEnumerable never sees the coordinate systems.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
      return axisPositions.GetEnumerator();
    }

    #endregion










    /// <summary>
    /// For example, one coordinate system and no axis positions gives false; only two empty lists
    /// give true.
    /// </summary>
    public bool IsIgnoreable {
      get { return axisPositions.Count == 0 && coordinateSystems.Count == 0; }
    }
  }
}
