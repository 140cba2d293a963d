/*
 * Describes a fixture machine component with optional open and close times and a jaw-time flag.
 * ComponentType reports e_MACHINE_FIXTURE and Accept routes to VisitCtrlFixture. Clone and
 * FillMembersFrom copy the three fields on top of the _Component base.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;
using BinarySpaces.SimNCControllerApi;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Fixtures are machine components.
  /// </summary>
  [Serializable]
  [GDMLNodeName("Fixture")]
  public class CtrlFixture : _Component {

    [GDMLAttribute(Use = Use.Optional)]
    private double? openTime;
    [GDMLAttribute(Use = Use.Optional)]
    private double? closeTime;
    [GDMLAttribute(Use = Use.Optional)]
    private bool useAdditionalTimeFromJaws;

    /// <summary>
    /// The times are nullable, yet a new fixture gets 0 rather than null, so both have a value
    /// unless a caller sets null explicitly.
    /// </summary>
    public CtrlFixture() {
      openTime = 0;
      closeTime = 0;
      useAdditionalTimeFromJaws = false;
    }

    public override object Clone() {
      var clone = base.Clone() as CtrlFixture;
      clone.openTime = this.openTime;
      clone.closeTime = this.closeTime;
      clone.useAdditionalTimeFromJaws = this.useAdditionalTimeFromJaws;
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      // Requires a CtrlFixture source; any other type makes node_ null and the field reads throw.
      var node_ = node as CtrlFixture;
      this.openTime = node_.openTime;
      this.closeTime = node_.closeTime;
      this.useAdditionalTimeFromJaws = node_.useAdditionalTimeFromJaws;
      base.FillMembersFrom(node, useVersion);
    }



    public override EMachineComponentType ComponentType {
      get { return EMachineComponentType.e_MACHINE_FIXTURE; }
    }


    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitCtrlFixture(this);
    }

    #region Properties

    /// <summary>
    /// Gets or sets the open time.;[s], ≥0
    /// </summary>
    public double? OpenTime {
      get { return openTime; }
      // A null value skips the range check and is stored as is. A number goes through
      // CheckArgumentRange with 0 as the bound, in line with the documented ≥0 rule, before it is
      // stored.
      set {
        if(value.HasValue)
          this.CheckArgumentRange(value.Value, 0d, true, 0d, null, "", false, null);
        openTime = value;
      }
    }

    /// <summary>
    /// Gets or sets the close time.;[s], ≥0
    /// </summary>
    public double? CloseTime {
      get { return closeTime; }
      // Same as OpenTime: null bypasses CheckArgumentRange, and numbers are checked before
      // assignment.
      set {
        if(value.HasValue)
          this.CheckArgumentRange(value.Value, 0d, true, 0d, null, "", false, null);
        closeTime = value;
      }
    }

    /// <summary>
    /// Minimum movement time of translational axes opening and closing the fixture.
    /// Optional; default: false; 
    /// </summary>
    public bool UseAdditionalTimeFromJaw {
      get { return useAdditionalTimeFromJaws; }
      set { useAdditionalTimeFromJaws = value; }
    }




    #endregion





  }
}
