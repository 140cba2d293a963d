/*
 * Represents a named annotation node whose text is kept as the element's inner text. Cloning and
 * version conversion copy both the name and the text, and Accept hands the node to the visitor's
 * annotation handler.
 */
using System;
using System.ComponentModel;
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
  [TypeConverter(typeof (AnnotationTypeConverter))]
  [Serializable]
  public class Annotation : __Node
  {
    [GDMLAttribute(Use = Use.Required)]
    private string name;
    [GDMLInnerText]
    private string text;

    public Annotation(string name, string text)
    {
      this.name = name;
      this.text = text;
    }

    public Annotation(string name)
      : this(name, "")
    {
    }

    public Annotation()
      : this("", "")
    {
    }

    public override object Clone()
    {
      Annotation annotation = base.Clone() as Annotation;
      annotation.name = this.name;
      annotation.text = this.text;
      return annotation;
    }

    public override GdmlVersion GdmlVersion => GdmlVersion.V01_00;

    /// <summary>
    /// The source must be an Annotation, since this level's fields are read from it before the base
    /// class fills its own members.
    /// </summary>
    internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
    {
      Annotation annotation = node as Annotation;
      this.name = annotation.name;
      this.text = annotation.text;
      base.FillMembersFrom(node, useVersion);
    }

    public override void Accept(VisitorBase v) => v.VisitAnnotation(this);

    [Category("Value")]
    public string AnnotationName
    {
      get => this.name;
      set
      {
        // Only this setter checks the name; the constructors assign the field directly, so the
        // parameterless one leaves the name empty.
        if (string.IsNullOrEmpty(value))
          throw new ArgumentException("Name of Annotation can't be Null or Empty.");
        this.name = value;
      }
    }

    [Category("Value")]
    public string Text
    {
      get => this.text;
      set => this.text = value;
    }

    /// <summary>
    /// Gives the name alone when the text is null or empty, e.g. "Part", and otherwise gives "Part:
    /// note".
    /// </summary>
    public override string ToString() => string.IsNullOrEmpty(this.text) ? this.name : this.name + ": " + this.text;
  }
}
