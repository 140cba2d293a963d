/*
 * Describes surface appearance through base, ambient, emissive and specular colours, a shininess
 * limited to 0–128 and a byte transparency, and converts to and from the SMaterial API type. Value
 * equality lives in the == and != operators, which IsDefault uses against the shared Default
 * instance, and GetHashCode combines the same six values. Clone and FillMembersFrom copy the six
 * fields as they are, without clamping.
 */
using System;
using gdml.Attributes;
using System.Drawing;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    #region Material

    [Serializable]
    [Editor(typeof(Design.MaterialEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class Material : __Node, IMaterial, ICloneable
    {
        #region Private Members

        /// <summary>
        /// These attribute defaults repeat the values set by the parameterless constructor and by
        /// Default, so changing one means changing all three.
        /// </summary>
        [GDMLAttribute(typeof(Color), "224, 224, 224")]
        protected Color color;

        /// <summary>
        /// Nullable: null means no ambient colour, which is what FromApi produces when the API
        /// ambient is not set.
        /// </summary>
        [GDMLAttribute(Use = Attributes.Use.Optional)]
        protected Color? ambient;

        [GDMLAttribute(typeof(Color), "0, 0, 0")]
        protected Color emissive;

        [GDMLAttribute(64.0)]
        protected double shininess;

        [GDMLAttribute(typeof(Color), "0, 0, 0")]
        protected Color specularIntensity;

        [GDMLAttribute((Byte)0)]
        protected Byte transparency;

        #endregion

        #region Properties

        #region Construction / Destruction

        /// <summary>
        /// A single shared instance. IsDefault compares against it by value, so changing its
        /// properties changes what counts as default.
        /// </summary>
        public static readonly Material Default = new Material(
            Color.FromArgb(224, 224, 224),
            null,
            Color.FromArgb(0, 0, 0),
            64,
            Color.FromArgb(0, 0, 0),
            0);

        /// <summary>
        /// Sets the same values as Default and the attribute defaults, with ambient left null.
        /// </summary>
        public Material()
			: base()
        {
            color = Color.FromArgb(224, 224, 224);

            ambient = null;

            emissive = Color.FromArgb(0, 0, 0);

            shininess = 64;

            specularIntensity = Color.FromArgb(0, 0, 0);

            transparency = 0;
        }

		public Material(Color color, Color? ambient, Color emissive,
			Double shininess, Color specularIntensity, Byte transparency)
			: base()
		{
			this.color = color;

            this.ambient = ambient;

            this.emissive = emissive;

            // Shininess goes through ClampArgumentRange with bounds 0.0 and 128.0 before it is
            // stored, the same call the Shininess setter makes. The parameterless constructor and
            // Clone store shininess without it.
            this.ClampArgumentRange<double>(ref shininess, 0.0, 128.0);
            this.shininess = shininess;

            this.specularIntensity = specularIntensity;

            this.transparency = transparency;
        }

        #endregion

        #region Operations

        public override object Clone()
        {
            var clone = base.Clone() as Material;
            clone.color = this.color;
            clone.ambient = this.ambient;
            clone.emissive = this.emissive;
            clone.shininess = this.shininess;
            clone.specularIntensity = this.specularIntensity;
            clone.transparency = this.transparency;
            return clone;
        }

        #endregion

        #region Properties

        public override IO.GdmlVersion GdmlVersion
        {
            get { return IO.GdmlVersion.V01_00; }
        }

        #endregion

        #region Internals

        internal override void FillMembersFrom(__Node node, IO.GdmlVersion useVersion)
        {
            var other = node as Material;
            this.color = other.color;
            this.ambient = other.ambient;
            this.emissive = other.emissive;
            this.shininess = other.shininess;
            this.specularIntensity = other.specularIntensity;
            this.transparency = other.transparency;
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(Visitors.VisitorBase v) { v.VisitMaterial(this); }

        #endregion

        public static Material FromApi(BinarySpaces.SimNCApiBasics.SMaterial apiMaterial)
        {
            // An unset API material yields null, which ToApi turns back into SMaterial.NOT_SET.
            if (!apiMaterial.IsSet) return null;

            // Unset emissive and specular colours become black. Transparency is scaled from 0–100
            // to 0–255, rounded half up and clamped: 50 gives floor(127.5 + 0.5) = 128, 120 gives
            // 306 and then 255, and -1 gives -3 and then 0.
            return new Material(
                color: apiMaterial.Color.SysColor,
                ambient: apiMaterial.Ambient.IsSet ? (Color?)apiMaterial.Ambient.SysColor : null,
                emissive: apiMaterial.Emission.IsSet ? apiMaterial.Emission.SysColor : Color.FromArgb(0, 0, 0),
                shininess: apiMaterial.Shininess,
                specularIntensity: apiMaterial.SpecularIntensity.IsSet ? apiMaterial.SpecularIntensity.SysColor : Color.FromArgb(0, 0, 0),
                transparency: (Byte)(Math.Max(0.0, Math.Min(Math.Floor(apiMaterial.Transparency * 255.0 / 100.0 + 0.5), 255.0))));
        }

        public static BinarySpaces.SimNCApiBasics.SMaterial ToApi(Material material)
        {
            if (material == null) return BinarySpaces.SimNCApiBasics.SMaterial.NOT_SET;

            // A non-zero byte is sent as (255 - t) / 255, so 255 gives 0.0 and 128 gives 127/255,
            // about 0.498. The other five values are passed as they are.
            return new BinarySpaces.SimNCApiBasics.SMaterial(
                color: material.Color,
                transparency: (material.Transparency == 0) ? -1 : ((255 - material.Transparency) / 255.0), // 0 transparency = material invisible. Not possible with API coding!
                                                                                                            // Therefore, use -1, which is the GDML internal data coding !!!
                shininess: material.Shininess,
                specularIntensity: material.SpecularIntensity,
                ambient: material.Ambient,
                emission: material.Emissive);
        }

        #endregion

        /// <summary>
        /// Gets/Sets the material's base color.
        /// </summary>
        public Color Color { get { return color; } set { color = value; } }

        /// <summary>
        /// Gets/Sets the material's ambient color.
        /// </summary>
        [TypeConverter(typeof(Design.NullableColorConverter))]
        [Editor(typeof(Design.NullableColorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue((String)null)]
        public Color? Ambient { get { return ambient; } set { ambient = value; } }

        /// <summary>
        /// Gets/Sets the emissive color.
        /// </summary>
        public Color Emissive { get { return emissive; } set { emissive = value; } }

        /// <summary>
        /// Gets/Sets the material's shininess.
        /// </summary>
        public double Shininess { get { return shininess; } set { this.ClampArgumentRange<double>(ref value, 0.0, 128.0); shininess = value; } }

        /// <summary>
        /// Gets/Sets the material's specular intensity.
        /// </summary>
        public Color SpecularIntensity { get { return specularIntensity; } set { specularIntensity = value; } }

        /// <summary>
        /// Gets/Sets the material's transparency.
        /// </summary>
        public Byte Transparency { get { return transparency; } set { this.CheckArgumentRange<int>(value, 0, true, 255, true, "", false, null); transparency = value; } }

        /// <summary>
        /// Gets a value TRUE, if the definitions of this and <see cref="Material.Default" /> are equal.
        /// </summary>
        public bool IsDefault { get { return (this == Material.Default); } }

        #region Operators

        public static bool operator ==(Material a, Material b)
        {
            // object.Equals is used instead of == null, because comparing with == here would call
            // this operator again and recurse.
            bool double_null = object.Equals(a, null) && object.Equals(b, null);

            if (double_null)
                return true;
            else if (object.Equals(a, null) || object.Equals(b, null))
                return false;

            // Shininess, a double, is compared through BS.IsEqual, while the colours, the nullable
            // ambient and the byte use ==. Two null Ambient values count as equal.
            return ((a.Color == b.Color) && (a.Ambient == b.Ambient) && (a.Emissive == b.Emissive) &&
                    BinarySpaces.SimNCApiBasics.BS.IsEqual(a.Shininess, b.Shininess) && (a.SpecularIntensity == b.SpecularIntensity) && (a.Transparency == b.Transparency));
        }

        public static bool operator !=(Material a, Material b)
        {
            // Mirrors operator == case by case and negates its field comparison, so a != b always
            // equals !(a == b).
            bool double_null = object.Equals(a, null) && object.Equals(b, null);

            if (double_null)
                return false;
            else if (object.Equals(a, null) || object.Equals(b, null))
                return true;

            return !((a.Color == b.Color) && (a.Ambient == b.Ambient) && (a.Emissive == b.Emissive) &&
                    BinarySpaces.SimNCApiBasics.BS.IsEqual(a.Shininess, b.Shininess) && (a.SpecularIntensity == b.SpecularIntensity) && (a.Transparency == b.Transparency));
        }

        #endregion

        public override int GetHashCode()
        {
            // XORs the hashes of the six properties. An unset Ambient contributes 0, since a null
            // Nullable hashes to 0.
            return (this.Color.GetHashCode() ^ this.Ambient.GetHashCode() ^ this.Emissive.GetHashCode()
                    ^ this.Shininess.GetHashCode() ^ this.SpecularIntensity.GetHashCode() ^ this.Transparency.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            // Delegates to the base class; the field-by-field comparison is reached only through
            // == and !=.
            return base.Equals(obj);
        }
    }
    #endregion
}
