using System;
using System.ComponentModel;
using System.Drawing.Design;
using BinarySpaces.SimNCApiBasics;
using gdml.Design;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// May assign a component name to a translational axis. Translational axes that 
  /// do not have any rule assigned are temporarily rather called passive axes.
  /// When there are no ambiguities, G-Code machining loop can still be carried out.
  /// </summary>
  [Serializable]
  public class Rule : __Node {

    /// <summary>
    /// Both fields are optional and start as null, so a rule with no component name is allowed.
    /// </summary>
    [GDMLAttribute(Use = Use.Optional)]
    private RuleType? type;
    [GDMLAttribute(Use = Use.Optional)]
    private string componentName;

    public Rule() {
      type = null;
      componentName = null;
    }

    /// <summary>
    /// Both values are copied straight across; a nullable enum and a string need no deep copy.
    /// </summary>
    public override object Clone() {
      var clone = base.Clone() as Rule;
      clone.type = type;
      clone.componentName = componentName;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    /// <summary>
    /// Expects a Rule source; copies the type and name before the base fills the rest.
    /// </summary>
    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as Rule;
      this.type = node_.type;
      this.componentName = node_.componentName;
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.Kin_VisitRule(this);
    }
    #region Properties


    /// <summary>
    /// Gets or sets the rule type. Optional.
    /// Required for macro variables, ignored for geometry and tool rules.
    /// </summary>
    [Editor(typeof(NullableLocalizedEnumEditor<RuleType>), typeof(UITypeEditor))]
    public RuleType? Type {
      // Null means no type is set, which these comments allow for geometry and tool rules.
      get { return this.type; }
      set { this.type = value; }
    }

    /// <summary>
    /// Gets or sets the component name. Optional;
    /// can be omitted to build passive axis rules.
    /// </summary>
    public string ComponentName {
      // A null name gives a passive axis rule.
      get { return this.componentName; }
      set { this.componentName = value; }
    }

    #endregion





  }
}
