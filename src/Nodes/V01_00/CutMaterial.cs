/*
 * Describes the surface appearance of a cut material: base colour, an optional ambient colour,
 * emissive colour, shininess and specular intensity. The type also acts as a value. A static
 * Default instance holds the standard values, and IsDefault tests a node against them. The ==
 * operator and GetHashCode compare only colour, shininess and specular intensity. Clone and
 * FillMembersFrom copy all five fields, and Accept passes the node to VisitCutMaterial.
 */
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using gdml.Visitors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [Editor(typeof(MaterialEditor), typeof(UITypeEditor))]
    public class CutMaterial : __Node, IMaterial, ICloneable
    {
        #region Attributes

        [GDMLAttribute(typeof(Color), "224, 224, 224")]
        protected Color color;

        [GDMLAttribute(Use = Use.Optional)]
        protected Color? ambient;

        [GDMLAttribute(typeof(Color), "0, 0, 0")]
        protected Color emissive;

        [GDMLAttribute(64.0)]
        protected double shininess;

        [GDMLAttribute(typeof(Color), "0, 0, 0")]
        protected Color specularIntensity;

        #endregion //Attributes

        #region Construction

        /// <summary>
        /// Ambient stays null.
        /// </summary>
        public CutMaterial()
        {
            // These values match the GDMLAttribute defaults and the static Default instance:
            // colour 224, 224, 224, black emissive and specular, and shininess 64.
            this.color = Color.FromArgb(224, 224, 224);
            this.emissive = Color.FromArgb(0, 0, 0);
            this.shininess = 64.0;
            this.specularIntensity = Color.FromArgb(0, 0, 0);
        }

        /// <summary>
        /// Stores the values as given, so shininess set here does not go through the range check in
        /// the Shininess setter.
        /// </summary>
        public CutMaterial(Color color, Color? ambient, Color emissive, double shininess, Color specularIntensity)
        {
            this.color = color;
            this.ambient = ambient;
            this.emissive = emissive;
            this.shininess = shininess;
            this.specularIntensity = specularIntensity;
        }

        #endregion //Construction

        #region __Node Overrides

        /// <summary>
        /// All five fields, including the nullable ambient, are copied after base.Clone().
        /// </summary>
        public override object Clone()
        {
            CutMaterial clone = base.Clone() as CutMaterial;
            clone.color = this.color;
            clone.ambient = this.ambient;
            clone.emissive = this.emissive;
            clone.shininess = this.shininess;
            clone.specularIntensity = this.specularIntensity;
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CutMaterial helper = node as CutMaterial;

            this.color = helper.color;
            this.ambient = helper.ambient;
            this.emissive = helper.emissive;
            this.shininess = helper.shininess;
            this.specularIntensity = helper.specularIntensity;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCutMaterial(this);
        }

        #endregion //__Node Overrides

        #region Properties

        /// <summary>
        /// Default is a single shared static node with settable properties, so changing its
        /// properties changes them for every holder of Default.
        /// </summary>
        public static readonly CutMaterial Default = new CutMaterial(Color.FromArgb(224, 224, 224), null,
            Color.FromArgb(0, 0, 0), 64.0, Color.FromArgb(0, 0, 0));

        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        /// <summary>
        /// The ambient color of this material. 
        /// </summary>
        [Editor(typeof(NullableColorEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(NullableColorConverter))]
        [DefaultValue(null)]
        public Color? Ambient
        {
            get { return this.ambient; }
            set { this.ambient = value; }
        }

        public Color Emissive
        {
            get { return this.emissive; }
            set { this.emissive = value; }
        }

        public double Shininess
        {
            get { return this.shininess; }
            set
            {
                // The value is checked by CheckArgumentRange against 0 and 128.0 before the field
                // is written; the default of 64 lies between them.
                this.CheckArgumentRange(value, 0, true, 128.0, true);
                this.shininess = value;
            }
        }

        public Color SpecularIntensity
        {
            get { return this.specularIntensity; }
            set { this.specularIntensity = value; }
        }

        /// <summary>
        /// Both accessors throw NotSupportedException, so any read or write of this obsolete member
        /// fails at run time.
        /// </summary>
        [Obsolete]
        public byte Transparency
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Indicates that this material still has it's default values.
        /// </summary>
        public bool IsDefault
        {
            // Compares only colour, shininess and specular intensity. For example, a material with
            // default values but emissive set to 255, 0, 0, or with a non-null ambient, still
            // reports true.
            get
            {
                return
                    this.color == Color.FromArgb(224, 224, 224) &&
                    this.shininess == 64.0 &&
                    this.specularIntensity == Color.FromArgb(0, 0, 0);
            }
        }

        #endregion //Properties

        #region Operators

        /// <summary>
        /// The null tests use object.Equals so that this operator is not called recursively. Two
        /// nulls are equal; one null and one material are not.
        /// </summary>
        public static bool operator ==(CutMaterial a, CutMaterial b)
        {
            bool aIsNull = object.Equals(a, null);
            bool bIsNull = object.Equals(b, null);
            if (aIsNull && bIsNull) return true;
            if (aIsNull || bIsNull) return false;
            // Ambient and emissive are ignored, so two materials that differ only in emissive
            // compare equal.
            return (a.Color == b.Color) && (a.Shininess == b.Shininess) && (a.SpecularIntensity == b.SpecularIntensity);
        }

        public static bool operator !=(CutMaterial a, CutMaterial b)
        {
            bool aIsNull = object.Equals(a, null);
            bool bIsNull = object.Equals(b, null);
            if (aIsNull && bIsNull) return false;
            if (aIsNull || bIsNull) return true;
            // Written as the exact negation of ==, with the same null handling and the same three
            // fields.
            return (a.Color != b.Color) || (a.Shininess != b.Shininess) || (a.SpecularIntensity != b.SpecularIntensity);
        }

        public override int GetHashCode()
        {
            // XORs the hash codes of the same three fields that == compares, so materials that are
            // equal under == get equal hash codes.
            return this.Color.GetHashCode() ^ this.Shininess.GetHashCode() ^ this.SpecularIntensity.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Defers to the base class Equals instead of the three-field comparison written above.
            return base.Equals(obj);
        }

        #endregion //Operators
    }
}
