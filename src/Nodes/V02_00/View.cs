/*
 * Version 2.0 camera view that prohibits zoom, requires fieldOfView with a default of 45.0, and
 * converts to and from a single string. ToString joins the name, position, orientation, angle and
 * field of view with the separator character, and FromString splits such a string back into a new
 * View.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    [GDMLAttributeOverride("zoom", 1.0, Use = Use.Prohibited)]
    [GDMLAttributeOverride("fieldOfView", 45.0, Use = Use.Required)]
    public class View: V01_00.View
    {
        public const char Separator = '║';

        public View()
        {
        }

        public override object Clone() => base.Clone() as View;

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }

        [Obsolete]
        public override double Zoom
        {
            // Reports defaultZoom and ignores writes.
            get => defaultZoom;
            set
            {
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb
                .Append(this.ViewName + Separator)
                .Append(this.Position.ToXml()+ Separator)
                .Append(this.Orientation.ToXml()+ Separator)
                .Append(this.Angle.ToXml()+ Separator)
                .Append(this.FieldOfView.ToXml());
            return sb.ToString();
        }

        public static View FromString(string viewString)
        {
            var vw = new View();

            // Needs at least five fields, or the indexing below throws. A separator inside the
            // view name shifts every later field.
            var elements = viewString.Split(Separator);

            vw.ViewName = elements[0];
            // Position and orientation are parsed as SPoint3 and cast to SVector3. Angle and field
            // of view use the invariant culture, so "45.5" parses the same under any system
            // culture.
            vw.Position = (SVector3)(SPoint3)elements[1].FromXml(typeof(SPoint3));
            vw.Orientation = (SVector3)(SPoint3)elements[2].FromXml(typeof(SPoint3));
            vw.Angle = Double.Parse(elements[3], CultureInfo.InvariantCulture);
            vw.FieldOfView = Double.Parse(elements[4], CultureInfo.InvariantCulture);

            return vw;
        }
    }
}
