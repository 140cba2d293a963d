using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using System.Collections.ObjectModel;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// In contrast to gdml.Nodes.V01_04.CtrlTool, this node type
  /// allows to define geometry bindings. Such geometries then can
  /// be used for collision detection.
  /// Tools are not plannable machine components. This means,
  /// they do not appear directly in e.g. the Disposition window.
  /// </summary>
  [Serializable]
  [GDMLNodeName("Tool")]
  public class CtrlTool1 : __Node {

    [GDMLAttribute(Use = Use.Optional)]
    private string name;
    /// <summary>
    /// Binding of one or more geometries to a component. Optional.
    /// </summary>
    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<CorrData> corrData;

    /// <summary>
    /// The setter is used instead of the field so the collection is registered through
    /// SetElementCollection.
    /// </summary>
    public CtrlTool1() {
      name = null;
      this.CorrData = new ObservableCollection<CorrData>();
    }

    public override object Clone() {
      var clone = base.Clone() as CtrlTool1;
      clone.name = this.name;
      // Each entry is cloned, so the clone never shares CorrData items with the original.
      clone.CorrData = new ObservableCollection<CorrData>(__Node.ListClone(corrData));
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as CtrlTool1;
      this.name = node_.name;
      // The entries are converted to the target version, not just copied.
      this.CorrData = __Node.ConvertList(useVersion, node_.CorrData);
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.VisitCtrlTool1(this);
    }
    /// <summary>
    /// Visits all children in case of a composite node. Calls __Node.VisitChildren(Visitors.VisitorBase).
    /// </summary>
    /// <param name="v"></param>
    public override void VisitChildren(Visitors.VisitorBase v) {
      // Base children are visited first, then each CorrData entry in collection order.
      base.VisitChildren(v);
      foreach(IAccepting node in corrData) {
        node.Accept(v);
      }
    }

    #region Properties

    /// <summary>
    /// Optional component name.
    /// </summary>
    public string Name {
      get { return name; }
      set { name = value; }
    }

    public ObservableCollection<CorrData> CorrData {
      get { return corrData; }
      // Only assemblies inside the library can replace the collection; others can change its
      // contents.
      internal set { this.SetElementCollection(ref corrData, value); }
    }
    #endregion

  }
}
