/*
 * Named string value node whose value is the element's inner text. Name is validated with
 * MatchNCName on assignment, and Clone and FillMembersFrom copy both fields.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Named value that is accessible everywhere in the file.
  /// Can be accessed via MVariable.
  /// </summary>
  [Serializable]
  public class Parameter : __Node {

    [GDMLAttribute(Use = Use.Required)]
    private string name;
    [GDMLInnerText]
    private string value;

    public Parameter() {
      // The constructor writes the field directly, so the placeholder name does not go through the
      // MatchNCName check.
      name = "Name";
      value = null;
    }

    public override object Clone() {
      var clone = base.Clone() as Parameter;
      clone.name = this.name;
      clone.value = this.value;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as Parameter;
      this.name = node_.name;
      this.value = node_.value;
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitParameter(this);
    }

    #region Properties

    public string Name {
      get { return name; }
      set {
        // Any name that MatchNCName rejects throws ArgumentException and leaves the old name in
        // place.
        if(!MatchNCName(value, false)) throw new ArgumentException();
        name = value;
      }
    }

    public string Value {
      get { return this.value; }
      set { this.value = value; }
    }


    #endregion
  }
}
