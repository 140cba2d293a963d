/*
 * Three static factories build a view of type T from different sources: a separator-delimited
 * string, an XML element's attributes, or the "Workpiece" section of a GdmlInfoIterator. Each one
 * fills Position, Orientation, Angle and FieldOfView, and parses numbers with the invariant
 * culture. The attribute override on the class prohibits the viewName attribute, which is what
 * separates this element from a named View.
 */
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCMachineApi;
using gdml.Attributes;
using System;
using System.Globalization;
using System.Xml;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    [GDMLAttributeOverride("viewName", "", Use = Use.Prohibited)]
    public class UnnamedView : View
    {
        public UnnamedView() { }

        public static T FromString<T>(string viewString)
            where T : UnnamedView, new()
        {
            T ret = new T();

            // Only fields 1 to 4 are read and field 0 is skipped; a string with fewer than five
            // fields throws IndexOutOfRangeException.
            string[] data = viewString.Split(Separator);

            // The text is parsed as an SPoint3 and then converted to SVector3; Orientation is
            // handled the same way.
            ret.Position = (SVector3)(SPoint3)gdml.Attributes.ExtensionMethods.FromXml(data[1], typeof(SPoint3));
            ret.Orientation = (SVector3)(SPoint3)gdml.Attributes.ExtensionMethods.FromXml(data[2], typeof(SPoint3));
            ret.Angle = double.Parse(data[3], CultureInfo.InvariantCulture);
            ret.FieldOfView = double.Parse(data[4], CultureInfo.InvariantCulture);
            return ret;
        }

        public static T FromXmlElement<T>(XmlElement elt)
            where T : UnnamedView, new()
        {
            // The element's local name must be exactly "UnnamedView".
            if (elt.LocalName != "UnnamedView")
                throw new ArgumentException("elt neither instance of View nor of UnnamedView", "elt");

            T ret = new T();
            ret.Position = (SVector3)(SPoint3)gdml.Attributes.ExtensionMethods.FromXml(elt.GetAttribute("Position"), typeof(SPoint3));
            ret.Orientation = (SVector3)(SPoint3)gdml.Attributes.ExtensionMethods.FromXml(elt.GetAttribute("Orientation"), typeof(SPoint3));
            // A missing attribute comes back as text that double.Parse cannot read, so it throws
            // instead of producing a default.
            ret.Angle = double.Parse(elt.GetAttribute("Angle"), CultureInfo.InvariantCulture);
            ret.FieldOfView = double.Parse(elt.GetAttribute("FieldOfView"), CultureInfo.InvariantCulture);
            return ret;
        }

        public static T FromGdmlInfoIterator<T>(GdmlInfoIterator II)
            where T : UnnamedView, new()
        {
            T ret = new T();

            EResult res;
            // Any lookup that does not return Success gives null instead of throwing, but a value
            // that is present and badly formatted still throws during parsing.
            if ((res = II.FindSection("Workpiece")) != EResult.Success)
                return null;
            if ((res = II.FindProperty("UnnamedView")) != EResult.Success)
                return null;

            // Workpiece.UnnamedView stuff here!
            string attval;
            // ViewName needs not to be specified

            if ((res = II.GetAttributeValueByName("Position", out attval)) != EResult.Success)
                return null;
            // This path parses vectors with SVector3.Parse directly, where the string and XML
            // factories go through SPoint3.
            ret.Position = SVector3.Parse(attval, CultureInfo.InvariantCulture);

            if ((res = II.GetAttributeValueByName("Orientation", out attval)) != EResult.Success)
                return null;
            ret.Orientation = SVector3.Parse(attval, CultureInfo.InvariantCulture);

            if ((res = II.GetAttributeValueByName("Angle", out attval)) != EResult.Success)
                return null;
            ret.Angle = double.Parse(attval, CultureInfo.InvariantCulture);

            if ((res = II.GetAttributeValueByName("FieldOfView", out attval)) != EResult.Success)
                return null;
            ret.FieldOfView = double.Parse(attval, CultureInfo.InvariantCulture);

            return ret;
        }
    }
}
