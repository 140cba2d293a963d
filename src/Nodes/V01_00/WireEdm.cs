/*
 * Initial-kinematics node storing two names and two planes, each plane given by an origin, an
 * X-axis vector and a Y-axis vector. Clone and FillMembersFrom copy all eight fields, which are
 * plain strings and SVector3 values, and Accept routes to VisitWireEdm. Nothing here checks the
 * vectors.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Initial guess of two planes. As under the hood a non-linear
  /// optimization is used to find solutions, a good initial guess
  /// should be given.
  /// </summary>
  [Serializable]
  public class WireEdm : __Node, _InitialKinematics {

    /// <summary>
    /// Fields with suffix 0 describe the first plane and its name, and suffix 1 the second. The two
    /// sets are independent and are never compared here.
    /// </summary>
    [GDMLAttribute(Use = Use.Required)]
    private string name0;
    [GDMLAttribute(Use = Use.Required)]
    private string name1;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeOrigin0;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeXAxis0;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeYAxis0;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeOrigin1;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeXAxis1;
    [GDMLAttribute(Use = Use.Required)]
    private SVector3 planeYAxis1;

    /// <summary>
    /// Both planes start identical: origin at zero, X along the positive X axis and Y along the
    /// positive Y axis. An untouched node therefore describes two coincident planes, and both names
    /// start empty.
    /// </summary>
    public WireEdm() {
      name0 = "";
      name1 = "";
      planeOrigin0 = SVector3.ZERO;
      planeXAxis0 = SVector3.X_AXIS_POS;
      planeYAxis0 = SVector3.Y_AXIS_POS;
      planeOrigin1 = SVector3.ZERO;
      planeXAxis1 = SVector3.X_AXIS_POS;
      planeYAxis1 = SVector3.Y_AXIS_POS;
    }

    public override object Clone() {
      var clone = base.Clone() as WireEdm;
      clone.name0 = this.name0;
      clone.name1 = this.name1;
      // SVector3 is a value type, so these assignments copy the vectors and the clone shares no
      // vector state with this node.
      clone.planeOrigin0 = this.planeOrigin0;
      clone.planeXAxis0 = this.planeXAxis0;
      clone.planeYAxis0 = this.planeYAxis0;
      clone.planeOrigin1 = this.planeOrigin1;
      clone.planeXAxis1 = this.planeXAxis1;
      clone.planeYAxis1 = this.planeYAxis1;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      // Requires a WireEdm source; with any other node type node_ is null and the first field read
      // throws.
      var node_ = node as WireEdm;
      this.name0 = node_.name0;
      this.name1 = node_.name1;
      this.planeOrigin0 = node_.planeOrigin0;
      this.planeXAxis0 = node_.planeXAxis0;
      this.planeYAxis0 = node_.planeYAxis0;
      this.planeOrigin1 = node_.planeOrigin1;
      this.planeXAxis1 = node_.planeXAxis1;
      this.planeYAxis1 = node_.planeYAxis1;
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitWireEdm(this);
    }
    #region Properties

    public string Name0 {
      get { return name0; }
      set { name0 = value; }
    }

    public string Name1 {
      get { return name1; }
      set { name1 = value; }
    }

    public SVector3 PlaneOrigin0 {
      get { return planeOrigin0; }
      set { planeOrigin0 = value; }
    }

    /// <summary>
    /// Any vector is accepted, including one parallel to the Y axis or of zero length; the setter
    /// does no normalisation or orthogonality check.
    /// </summary>
    public SVector3 PlaneXAxis0 {
      get { return planeXAxis0; }
      set { planeXAxis0 = value; }
    }

    public SVector3 PlaneYAxis0 {
      get { return planeYAxis0; }
      set { planeYAxis0 = value; }
    }

    public SVector3 PlaneOrigin1 {
      get { return planeOrigin1; }
      set { planeOrigin1 = value; }
    }

    public SVector3 PlaneXAxis1 {
      get { return planeXAxis1; }
      set { planeXAxis1 = value; }
    }

    public SVector3 PlaneYAxis1 {
      get { return planeYAxis1; }
      set { planeYAxis1 = value; }
    }


    #endregion








  }
}
