/*
 * Named container of kinematics elements with an optional AdditionalSettings child. Clone
 * deep-copies the children through ListClone and SafeClone, while FillMembersFrom converts them to
 * the requested version through ConvertAbstractList and Convert. VisitChildren walks the base
 * children, then every element in list order, then the settings if present. CollectionChanged
 * marks newly added elements as manually ignored.
 */
using System;
using gdml;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using gdml.Attributes;

namespace gdml.Nodes.V01_00 {
  /// <summary>
  /// Container for V01_00._KinematicsElement.
  /// </summary>
  [Serializable]
  public class KinematicsDefinition : __Node {

    [GDMLAttribute(Use = Use.Required)]
    private string name;

    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<_KinematicsElement> elements;

    [GDMLElement(0, 1)]
    private AdditionalSettings additionalSettings;

    public KinematicsDefinition() {
      name = null;
      // Goes through the Elements property so the collection is installed by
      // SetAbstractElementCollection rather than stored directly in the field.
      this.Elements = new ObservableCollection<_KinematicsElement>();
      this.AdditionalSettings = null;
    }

    public override object Clone() {
      var clone = base.Clone() as KinematicsDefinition;
      clone.name = this.name;
      clone.Elements = new ObservableCollection<_KinematicsElement>(__Node.ListClone(elements));
      clone.AdditionalSettings = __Node.SafeClone(additionalSettings);
      return clone;
    }
    public override GdmlVersion GdmlVersion { get { return GdmlVersion.V01_00; } }

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion) {
      var node_ = node as KinematicsDefinition;
      this.name = node_.name;
      this.Elements = __Node.ConvertAbstractList(useVersion, node_.Elements);
      this.AdditionalSettings = __Node.Convert(useVersion, node_.AdditionalSettings);
      base.FillMembersFrom(node, useVersion);
    }



    public override void Accept(gdml.Visitors.VisitorBase v) {
      v.Kin_VisitKinematicsDefinition(this);
    }
    /// <summary>
    /// Visits all children in case of a composite node. Calls __Node.VisitChildren(Visitors.VisitorBase).
    /// </summary>
    /// <param name="v"></param>
    public override void VisitChildren(Visitors.VisitorBase v) {
      base.VisitChildren(v);
      foreach(IAccepting node in elements)
        node.Accept(v);
      // The settings child is optional, so null is skipped rather than visited.
      if(additionalSettings != null)
        additionalSettings.Accept(v);
    }

    #region Properties

    public string Name {
      get { return name; }
      set { name = value; }
    }

    public ObservableCollection<_KinematicsElement> Elements {
      get { return elements; }
      set { this.SetAbstractElementCollection(ref elements, value); }
    }

    internal override void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      // Only Add actions on the elements collection are handled here; removals, replacements and
      // events from other collections pass straight to the base.
      if(sender.Equals(elements) && e.Action == NotifyCollectionChangedAction.Add) {
        // all new items will be ignoreable until user defines content
        foreach(var item in e.NewItems) {
          var element = item as _KinematicsElement;
          // Elements that do not implement IManuallyIgnoreable are left untouched. For example,
          // adding two items where only one implements it flags just that one.
          if(element as IManuallyIgnoreable != null) {
            (element as IManuallyIgnoreable).ManuallyIgnore = true;
          }
        }
      }
      // The base handler runs after the flags are set, and it runs for every action.
      base.CollectionChanged(sender, e);
    }

    #endregion

    public AdditionalSettings AdditionalSettings {
      get { return additionalSettings; }
      set { this.SetElement(ref additionalSettings, value); }
    }


  }
}
