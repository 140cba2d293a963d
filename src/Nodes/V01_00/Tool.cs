/*
 * Describes a tool as a group node with one required tool data element and any number of named
 * mountings. Cloning, version conversion and visiting each handle the tool data before the
 * mountings. TryGetMounting looks up a mounting's text by its name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class Tool : 
    _Group,
    _ChildNode,
    ICloneable,
    IAccepting,
    _Tool
  {
    [GDMLElement(1, 1)]
    protected ToolData toolData;
    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<Mounting> mountings;

    public Tool()
    {
      // Tool data is required exactly once, so every new tool starts with a default one.
      this.ToolData = new ToolData();
      this.Mountings = new ObservableCollection<Mounting>();
    }

    public override object Clone()
    {
      Tool tool = base.Clone() as Tool;
      tool.ToolData = __Node.AlwaysClone<ToolData>(this.toolData);
      // The mountings go into a new collection of cloned items, so adding to the clone's list does
      // not change this tool's list.
      tool.Mountings = new ObservableCollection<Mounting>(__Node.ListClone<Mounting>(this.mountings));
      return tool;
    }

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(gdml.Nodes.__Node node, GdmlVersion useVersion)
    {
      Tool tool = node as Tool;
      this.ToolData = __Node.Convert<ToolData>(useVersion, tool.ToolData);
      this.Mountings = __Node.ConvertList<Mounting>(useVersion, tool.Mountings);
      base.FillMembersFrom(node, useVersion);
    }

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitTool(this);

    public override void VisitChildren(gdml.Visitors.VisitorBase v)
    {
      base.VisitChildren(v);
      this.toolData?.Accept(v);
      foreach (Mounting mounting in this.mountings)
        mounting.Accept(v);
    }

    public ToolData ToolData
    {
      get => this.toolData;
      set => this.SetElement<ToolData>(ref this.toolData, value);
    }

    public ObservableCollection<Mounting> Mountings
    {
      get => this.mountings;
      internal set => this.SetElementCollection<Mounting>(ref this.mountings, value);
    }

    public bool TryGetMounting(string mountingName, out string text)
    {
      // A linear search with exact, case-sensitive matching. With duplicate names the first
      // mounting wins, and a miss returns false with null text.
      foreach (Mounting mounting in this.mountings)
      {
        if (mounting.MountingName == mountingName)
        {
          text = mounting.Text;
          return true;
        }
      }
      text = null;
      return false;
    }
  }
}
