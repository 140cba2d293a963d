using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Matches a NC-Code variable as initial kinematics.
  /// </summary>
  [Serializable]
  public class Standard : __Node, _InitialKinematics {

    /// <summary>
    /// Variable name of a kinematics axis of the machine.
    /// </summary>
    [GDMLAttribute(Use = Use.Required)]
    private string name;

    /// <summary>
    /// The variable name starts as an empty string; the setter applies no check.
    /// </summary>
    public Standard() {
      name = "";
    }

    public override object Clone() {
      var clone = base.Clone() as Standard;
      clone.name = this.name;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    /// <summary>
    /// Expects a Standard source; only the name is copied.
    /// </summary>
    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as Standard;
      this.name = node_.name;
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitStandard(this);
    }
    
    /// <summary>
    /// Visits all children in case of a composite node.
    /// </summary>
    /// <param name="v"></param>
    public override void VisitChildren(Visitors.VisitorBase v) {
      // Has no child elements of its own, so only the base traversal runs.
      base.VisitChildren(v);
    }

    #region Properties
    /// <summary>
    /// Gets or sets the variable name of the machine axis. 
    /// </summary>
    public string Name {
      get { return name; }
      set {
        name = value;
      }
    }
    #endregion



  }
}
