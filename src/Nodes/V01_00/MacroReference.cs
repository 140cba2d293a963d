/*
 * Stands for the output of a plugin macro, named by macro name and version, together with the
 * parameter values chosen for it. The macro object itself is not serialized; it is looked up by
 * name among the plugin manager's known macros, both after binary deserialization and when reading
 * XML. Reading Result pushes the stored parameter values into the macro and caches the node it
 * produces, and SetParameterValue drops that cache. XML is read and written by custom code: either
 * the full reference or, when exporting, the result node alone.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using gdml.Plugin;

namespace gdml.Nodes.V01_00
{
  [Serializable]
  public class MacroReference : __Node,
    gdml.Nodes._ChildNode,
    ICloneable,
    IAccepting,
    gdml.Nodes.V01_00._GeometryNodes,
    gdml.Nodes._Fixture,
    gdml.Nodes._Holder,
    gdml.Nodes._Jaw,
    gdml.Nodes._Tool,
    gdml.Nodes.V02_00._Cutter,
    gdml.Nodes._Workpiece,
    gdml.Nodes._MacroReference,
    gdml.IO.ICustomXML,
    gdml.IO.ICustomXMLRead,
    gdml.IO.ICustomXMLWrite
  {
    [GDMLAttribute(Use = Use.Required)]
    private string macroName;
    [GDMLAttribute(Format = "##0.00", Use = Use.Required)]
    private double macroVersion;
    [GDMLElement(0, uint.MaxValue)]
    private ObservableCollection<MacroParameter> macroParameters;
    [GDMLElement(0, 1)]
    private gdml.Nodes.__Node result;
    /// <summary>
    /// Restored by ResolveMacro after deserialization. Clone copies this reference, so a clone and
    /// its original share one macro object.
    /// </summary>
    [NonSerialized]
    private IMacro iMacro;

    public MacroReference()
    {
      this.macroName = null;
      this.macroVersion = 0.0;
      this.MacroParameters = new ObservableCollection<MacroParameter>();
      this.iMacro = null;
    }

    /// <summary>
    /// Creates one parameter per macro parameter, keyed by position, e.g. a macro with three
    /// parameters gives indices 0, 1 and 2.
    /// </summary>
    public MacroReference(IMacro iMacro)
    {
      this.macroName = iMacro.MacroName;
      this.macroVersion = iMacro.MacroVersion;
      this.MacroParameters = new ObservableCollection<MacroParameter>();
      for (int index = 0; index < iMacro.Parameters.Count; ++index)
        this.MacroParameters.Add(new MacroParameter(iMacro, index));
      this.iMacro = iMacro;
    }

    public override object Clone()
    {
      MacroReference macroReference = base.Clone() as MacroReference;
      macroReference.macroName = this.macroName;
      macroReference.macroVersion = this.macroVersion;
      macroReference.MacroParameters = new ObservableCollection<MacroParameter>(__Node.ListClone<MacroParameter>(this.macroParameters));
      macroReference.iMacro = this.iMacro;
      return macroReference;
    }

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    internal override void FillMembersFrom(gdml.Nodes.__Node node, GdmlVersion useVersion)
    {
      MacroReference macroReference = node as MacroReference;
      this.macroName = macroReference.macroName;
      this.macroVersion = macroReference.macroVersion;
      this.MacroParameters = gdml.Nodes.__Node.ConvertList<MacroParameter>(useVersion, macroReference.MacroParameters);
      this.iMacro = macroReference.iMacro;
      base.FillMembersFrom(node, useVersion);
    }

    public override void Accept(gdml.Visitors.VisitorBase v) => v.VisitMacroReference(this);

    public override void VisitChildren(gdml.Visitors.VisitorBase v)
    {
      base.VisitChildren(v);
      foreach (IAccepting macroParameter in this.macroParameters)
        macroParameter.Accept(v);
      // The result is visited after all parameters, and only when it accepts visitors; a null
      // result is skipped.
      if (!(this.result is IAccepting result))
        return;
      result.Accept(v);
    }

    public string MacroName
    {
      get => this.macroName;
      internal set => this.macroName = value;
    }

    public double MacroVersion
    {
      get => this.macroVersion;
      internal set => this.macroVersion = value;
    }

    [Browsable(false)]
    public ObservableCollection<MacroParameter> MacroParameters
    {
      get => this.macroParameters;
      internal set => this.SetElementCollection<MacroParameter>(ref this.macroParameters, value);
    }

    public gdml.Nodes.__Node Result
    {
      get
      {
        // Computed lazily. Without a macro, the stored result is returned as it is, whether it was
        // read from XML or is null.
        if (this.result == null && this.iMacro != null)
        {
          // The macro object can be shared with clones, so this reference's values are written
          // into it just before asking for its node.
          foreach (MacroParameter macroParameter in this.macroParameters)
            this.iMacro.Parameters[macroParameter.Index].Value = macroParameter.Value;
          // If the macro's node is not a __Node, the cast gives null, and the computation repeats
          // on the next read.
          this.result = this.iMacro.Node as gdml.Nodes.__Node;
        }
        return this.result;
      }
    }

    public IMacro IMacro => this.iMacro;

    /// <summary>
    /// When the name is unknown, the lookup leaves the out field at its default, so the macro ends
    /// up null.
    /// </summary>
    [OnDeserialized]
    private void ResolveMacro(StreamingContext context) => this.iMacro = PluginManager.Instance.KnownMacros.TryGetValue(this.macroName, out this.iMacro) ? this.iMacro : null;

    public void SetParameterValue(MacroParameter mp, object value)
    {
      // Parameters outside this reference's collection are ignored. Otherwise the value goes to
      // the macro, if there is one, and to the parameter, and the cached result is dropped so that
      // Result recomputes it.
      if (!this.macroParameters.Contains(mp))
        return;
      if (this.iMacro != null)
        this.iMacro.Parameters[mp.Index].Value = value;
      mp.Value = value;
      this.ResetResult();
    }

    public void ResetResult() => this.result = null;

    public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
    {
      this.macroName = (string) xmlElement.GetAttribute("macroName").FromXml(typeof (string));
      this.macroVersion = (double) xmlElement.GetAttribute("macroVersion").FromXml(typeof (double));
      // With a known macro, the parameter list follows the macro's own parameters rather than the
      // XML. Each parameter is matched to an element by its identifier, and elements with other
      // names are ignored. A missing element leaves the parameter at the value MacroParameter
      // gives it.
      if (PluginManager.Instance.KnownMacros.TryGetValue(this.macroName, out this.iMacro))
      {
        for (int index = 0; index < this.iMacro.Parameters.Count; ++index)
        {
          MacroParameter macroParameter = new MacroParameter(this.iMacro, index);
          if (xmlElement.SelectSingleNode("./" + __Node.GetXmlElementName(typeof(MacroParameter)) + "[@parameterName = '" + this.iMacro.Parameters[index].Identifier + "']") is XmlElement parameterElement)
          {
            string attribute = parameterElement.GetAttribute("value");
            TypeConverter converter = TypeDescriptor.GetConverter(this.iMacro.Parameters[index].ParameterType);
            // The stored string is parsed with the parameter type's converter in the invariant
            // culture, and the raw string is kept as well.
            macroParameter.Value = converter.ConvertFromInvariantString(attribute);
            macroParameter.ValueString = attribute;
          }
          this.macroParameters.Add(macroParameter);
        }
      }
      else
      {
        foreach (XmlElement parameterElement in xmlElement.SelectNodes("./" + __Node.GetXmlElementName(typeof(MacroParameter))))
        {
          MacroParameter node = new MacroParameter(parameterElement.GetAttribute("parameterName"), parameterElement.GetAttribute("value"));
          this.macroParameters.Add(node);
        }
      }
      // Only the first child element inside the elements wrapper is read as the result; without a
      // wrapper, the result field is left as it was.
      if (!(xmlElement.SelectSingleNode("./" + __Node.ElementsName + "/*") is XmlElement resultElement))
        return;
      this.result = gdmlLoader.ReadNode(resultElement, null, typeof (gdml.Nodes.__Node));
    }

    public event EventHandler<ReadDefaultEventArgs> ReadDefault;

    public void OnReadDefault(ReadDefaultEventArgs e)
    {
      // The handler is copied to a local first, so an unsubscribe between the null check and the
      // call cannot turn it null.
      EventHandler<ReadDefaultEventArgs> readDefault = this.ReadDefault;
      if (readDefault == null)
        return;
      readDefault(this, e);
    }

    public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
    {
      // A normal save writes the reference itself in the layout ReadNode expects, including the
      // elements wrapper around the result.
      if (!gdmlSaver.IsExporting)
      {
        xmlWriter.WriteStartElement(__Node.GetXmlElementName(typeof(MacroReference)));
        xmlWriter.WriteAttributeString("macroName", this.macroName.ToXml());
        xmlWriter.WriteAttributeString("macroVersion", this.macroVersion.ToXml("##0.00"));
        foreach (MacroParameter macroParameter in this.macroParameters)
        {
          // With a live macro, the value string is refreshed from this reference's own value, since
          // the plugin is shared and may hold another reference's values.
          if (this.iMacro != null)
          {
            TypeConverter converter = TypeDescriptor.GetConverter(this.iMacro.Parameters[macroParameter.Index].ParameterType);
            macroParameter.ValueString = converter.ConvertToInvariantString(macroParameter.Value);
          }
          xmlWriter.WriteStartElement(__Node.GetXmlElementName(typeof(MacroParameter)));
          xmlWriter.WriteAttributeString("parameterName", macroParameter.ParameterName.ToXml());
          xmlWriter.WriteAttributeString("value", macroParameter.ValueString);
          xmlWriter.WriteEndElement();
        }
        // This uses the cached field, so a result that was never computed is not generated here
        // and is left out.
        if (this.result != null)
        {
          xmlWriter.WriteStartElement(gdml.Nodes.__Node.ElementsName);
          gdmlSaver.WriteNode(this.result, null, xmlWriter);
          xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
      }
      else
      {
        // When exporting, only the result node is written in place of the reference, and nothing
        // at all is written when there is no cached result.
        if (this.result == null)
          return;
        gdmlSaver.WriteNode(this.result, null, xmlWriter);
      }
    }

    public event EventHandler<WriteDefaultEventArgs> WriteDefault;

    protected void OnWriteDefault(WriteDefaultEventArgs e)
    {
      EventHandler<WriteDefaultEventArgs> writeDefault = this.WriteDefault;
      if (writeDefault == null)
        return;
      writeDefault(this, e);
    }

    public double Accuracy
    {
      get
      {
        // Delegates to the cached result when it is a geometry node. A null or any other result
        // throws NotImplementedException in both the getter and the setter.
        if (!(this.result is _GeometryNodes))
          throw new NotImplementedException();
        return (this.result as _GeometryNodes).Accuracy;
      }
      set
      {
        if (!(this.result is _GeometryNodes))
          throw new NotImplementedException();
        (this.result as _GeometryNodes).Accuracy = value;
      }
    }
  }
}
