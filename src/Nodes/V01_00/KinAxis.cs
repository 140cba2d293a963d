/*
 * Kinematics element naming the component of one translational axis, with an optional direction
 * vector. Clone and FillMembersFrom copy both fields, and Accept routes to VisitKinAxis.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Design;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Defines a translational axis.
  /// </summary>
  [Serializable]
  [GDMLNodeName("Axis")]
  public class KinAxis : __Node, _KinematicsElement {

    [GDMLAttribute(Use = Use.Required)]
    private string componentName;

    /// <summary>
    /// Automatically identified direction. Optional.
    /// </summary>
    [GDMLAttribute(Use = Use.Optional)]
    private SVector3? direction;

    /// <summary>
    /// The name starts empty, not null, while direction starts null, so no direction is identified
    /// yet.
    /// </summary>
    public KinAxis() {
      componentName = "";
      direction = null;
    }

    public override object Clone() {
      var clone = base.Clone() as KinAxis;
      clone.componentName = this.componentName;
      // SVector3 is a value type, as its use in a nullable shows, so this copies the vector rather
      // than sharing it.
      clone.direction = this.direction;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as KinAxis;
      this.componentName = node_.componentName;
      this.direction = node_.direction;
      base.FillMembersFrom(node, useVersion);
    }





    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitKinAxis(this);
    }
    #region Properties

    public string ComponentName {
      get { return componentName; }
      set { componentName = value; }
    }

    public SVector3? Direction {
      get { return direction; }
      set { direction = value; }
    }

    #endregion

  }
}
