/*
 * Magazine-setup node holding a name prefix, an optional first index and an optional increment,
 * with defaults MAG_, 0 and 1. The constructor sets these defaults and the DefaultValue attributes
 * repeat them. The setters of the two indices validate numbers and let null through, and Clone and
 * FillMembersFrom copy all three fields.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using System.ComponentModel;
using gdml.Attributes;
using BinarySpaces.SimNCControllerApi;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Simple adapter that by node name -&gt; machine component name rule.
  /// </summary>
  [Serializable]
  public class GenericAdapter : __Node, _MagazineSetup {

    [GDMLAttribute(Use = Use.Required)]
    private string prefix;
    [GDMLAttribute(Use = Use.Optional)]
    private int? firstIndex;
    [GDMLAttribute(Use = Use.Optional)]
    private int? increment;

    public GenericAdapter() {
      // These values mirror the DefaultValue attributes on Prefix, FirstIndex and Increment.
      prefix = "MAG_";
      firstIndex = 0;
      increment = 1;
    }

    public override object Clone() {
      var clone = base.Clone() as GenericAdapter;
      clone.prefix = this.prefix;
      clone.firstIndex = this.firstIndex;
      clone.increment = this.increment;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      // Requires a GenericAdapter source; otherwise node_ is null and the reads throw.
      var node_ = node as GenericAdapter;
      this.prefix = node_.prefix;
      this.firstIndex = node_.firstIndex;
      this.increment = node_.increment;
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitGenericAdapter(this);
    }

    #region Properties



    [DefaultValue("MAG_")]
    public string Prefix {
      get { return prefix; }
      set { prefix = value; }
    }


    [DefaultValue(0)]
    public int? FirstIndex {
      get { return firstIndex; }
      set {
        if(value.HasValue)
          this.CheckArgumentRange(value.Value, 0, true, 0, null, "", false, null);
        firstIndex = value;
      }
    }

    [DefaultValue(1)]
    public int? Increment {
      get { return increment; }
      set {
        // Checked like FirstIndex, except that the third argument to CheckArgumentRange is false
        // instead of true; null skips the check.
        if(value.HasValue)
          this.CheckArgumentRange(value.Value, 0, false, 0, null, "", false, null);
        increment = value;
      }
    }

    #endregion

  }
}
