/*
 * Groups an alias, an assembly, collision data and a view list, each optional, under a required
 * configuration name. New instances start with all four children created. The shared Empty
 * instance has all four set to null and a resource message as its name. Cloning, version
 * conversion and visiting all walk the same four children in the same order.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Properties;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class Configuration : __Node
  {
    /// <summary>
    /// Built once by the static constructor; because its children are null, visiting it reaches
    /// none of the four child nodes.
    /// </summary>
    public static readonly Configuration Empty;
    [GDMLAttribute(Use = Use.Required)]
    private string configurationName;
    [GDMLElement(0, 1)]
    private Alias alias;
    [GDMLElement(0, 1)]
    private Assembly assembly;
    [GDMLElement(0, 1)]
    private CollisionData collisionData;
    [GDMLElement(0, 1)]
    private ViewList views;

    public Configuration()
    {
      // The default name comes from the node id, e.g. id 12 gives "Configuration12".
      this.configurationName = string.Format("Configuration{0}", this.NodeID);
      this.Alias = new Alias();
      this.Assembly = new Assembly();
      this.CollisionData = new CollisionData();
      this.ViewList = new ViewList();
    }

    static Configuration()
    {
      // The instance constructor runs first, so Empty also gets a generated name and new children
      // before both are replaced here.
      Configuration.Empty = new Configuration();
      Configuration.Empty.Alias = null;
      Configuration.Empty.Assembly = null;
      Configuration.Empty.CollisionData = null;
      Configuration.Empty.ConfigurationName = Resources.MSG_NoConfig;
      Configuration.Empty.ViewList = null;
    }

    public override object Clone()
    {
      Configuration configuration = (Configuration) base.Clone();
      configuration.configurationName = this.configurationName;
      // Clones are assigned through the property setters, as in the constructor, so SetElement
      // handles each child.
      configuration.Alias = __Node.SafeClone<Alias>(this.alias);
      configuration.Assembly = __Node.SafeClone<Assembly>(this.assembly);
      configuration.CollisionData = __Node.SafeClone<CollisionData>(this.collisionData);
      configuration.ViewList = __Node.SafeClone<ViewList>(this.views);
      return configuration;
    }

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
    {
      Configuration configuration = (Configuration) node;
      this.configurationName = configuration.configurationName;
      // Each child is converted to the requested version before it is stored, and the base class
      // fills its own members only after these.
      this.Alias = __Node.Convert<Alias>(useVersion, configuration.alias);
      this.Assembly = __Node.Convert<Assembly>(useVersion, configuration.assembly);
      this.CollisionData = __Node.Convert<CollisionData>(useVersion, configuration.collisionData);
      this.ViewList = __Node.Convert<ViewList>(useVersion, configuration.views);
      base.FillMembersFrom(node, useVersion);
    }

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitConfiguration(this);

    public override void VisitChildren(gdml.Visitors.VisitorBase v)
    {
      // Base children are visited first, then the four children in fixed order, and null children
      // are skipped.
      base.VisitChildren(v);
      this.alias?.Accept(v);
      this.assembly?.Accept(v);
      this.collisionData?.Accept(v);
      this.views?.Accept(v);
    }

    /// <type>Attribute, Required</type>
    /// <version>1.0</version>
    public string ConfigurationName
    {
      get => this.configurationName;
      set => this.configurationName = value;
    }

    /// <type>Element, 0..1</type>
    /// <version>1.0</version>
    public Alias Alias
    {
      get => this.alias;
      set => this.SetElement<Alias>(ref this.alias, value);
    }

    /// <type>Element, 0..1</type>
    /// <version>1.0</version>
    public Assembly Assembly
    {
      get => this.assembly;
      set => this.SetElement<Assembly>(ref this.assembly, value);
    }

    /// <type>Element, 0..1</type>
    /// <version>1.0</version>
    public CollisionData CollisionData
    {
      get => this.collisionData;
      set => this.SetElement<CollisionData>(ref this.collisionData, value);
    }

    /// <type>Element, 0..1</type>
    /// <version>1.0</version>
    public ViewList ViewList
    {
      get => this.views;
      set => this.SetElement<ViewList>(ref this.views, value);
    }
  }
}
