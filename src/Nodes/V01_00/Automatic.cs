/*
 * Holds a kinematics element that names a start and an end component, plus two flags saying
 * whether each end is included, and carries only data. Clone and FillMembersFrom copy the same
 * four fields, each finishing with the __Node base behaviour, and Accept hands the node to the
 * visitor's Kin_VisitAutomatic.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Automatically finds translational axes between start and end component.
  /// </summary>
  [Serializable]
  public class Automatic : __Node, _KinematicsElement {


    [GDMLAttribute(Use = Use.Required)]
    private string startNodeName;
    /// <summary>
    /// Optional; default: true.
    /// </summary>
    [GDMLAttribute(true, Use = Use.Optional)]
    private bool includeStartNode;
    [GDMLAttribute(Use = Use.Required)]
    private string endNodeName;
    /// <summary>
    /// Optional; default: true.
    /// </summary>
    [GDMLAttribute(true, Use = Use.Optional)]
    private bool includeEndNode;

    /// <summary>
    /// Both names start as null even though their attributes are marked Required, so a fresh node
    /// has no endpoints until they are set. The include flags start true to match the attribute
    /// defaults.
    /// </summary>
    public Automatic() {
      startNodeName = null;
      includeStartNode = true;
      endNodeName = null;
      includeEndNode = true;
    }

    public override object Clone() {
      var clone = base.Clone() as Automatic;
      clone.startNodeName = this.startNodeName;
      clone.includeStartNode = this.includeStartNode;
      clone.endNodeName = this.endNodeName;
      clone.includeEndNode = this.includeEndNode;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      // The source must be an Automatic: with any other type the as-cast yields null and the next
      // line throws NullReferenceException.
      var node_ = node as Automatic;
      this.startNodeName = node_.startNodeName;
      this.includeStartNode = node_.includeStartNode;
      this.endNodeName = node_.endNodeName;
      this.includeEndNode = node_.includeEndNode;
      base.FillMembersFrom(node, useVersion);
    }


    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.Kin_VisitAutomatic(this);
    }
    #region Properties

    /// <summary>
    /// Gets the start component name.
    /// </summary>
    public string StartNodeName {
      get { return startNodeName; }
      set { startNodeName = value; }
    }

    public bool IncludeStartNode {
      get { return includeStartNode; }
      set { includeStartNode = value; }
    }

    public string EndNodeName {
      get { return endNodeName; }
      set { endNodeName = value; }
    }

    public bool IncludeEndNode {
      get { return includeEndNode; }
      set { includeEndNode = value; }
    }
    #endregion

  }
}
