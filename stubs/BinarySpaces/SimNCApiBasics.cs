// Stand-in for the outside SimNC API (namespace BinarySpaces.SimNCApiBasics), written for gdml
// from its call sites. This is not the vendor's code; only the members gdml uses are provided.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace BinarySpaces.SimNCApiBasics
{
	/// <summary>
	/// Result code of the API calls. Ok and Success are the same value; values below zero are
	/// failures, values above zero are successes with a warning.
	/// </summary>
	public enum EResult
	{
		Ok = 0,
		Success = 0,
		Warning = 1,
		Error = -1,
		InvalidArgument = -2,
		FileNotFound = -3,
		InvalidFormat = -4,
	}

	/// <summary>
	/// Tolerant comparisons of doubles.
	/// </summary>
	public static class BS
	{
		public const double EPSILON = 1e-9;

		public static bool IsZero(double value)
		{
			return Math.Abs(value) <= EPSILON;
		}

		/// <summary>
		/// Absolute tolerance near zero, relative tolerance for values larger than 1.
		/// </summary>
		public static bool IsEqual(double a, double b)
		{
			return Math.Abs(a - b) <= EPSILON * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));
		}
	}

	/// <summary>
	/// Text form shared by the vector and point types: numbers separated by white space, for
	/// example "0.0 0.0 1.0".
	/// </summary>
	internal static class SText
	{
		public static double[] Parse(string text, int count, IFormatProvider provider)
		{
			if (text == null) throw new ArgumentNullException(nameof(text));
			provider = provider ?? CultureInfo.InvariantCulture;
			// Commas separate numbers too, unless the provider uses them as decimal separator.
			bool commaIsDecimal = NumberFormatInfo.GetInstance(provider).NumberDecimalSeparator == ",";
			char[] separators = commaIsDecimal ? new[] { ' ', '\t', '\r', '\n', ';' } : new[] { ' ', '\t', '\r', '\n', ';', ',' };
			string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != count)
				throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Expected {0} numbers but found {1} in \"{2}\".", count, parts.Length, text));
			double[] values = new double[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = double.Parse(parts[i], NumberStyles.Float, provider);
			}
			return values;
		}

		public static string Format(string format, IFormatProvider provider, params double[] values)
		{
			provider = provider ?? CultureInfo.InvariantCulture;
			string[] parts = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				parts[i] = values[i].ToString(format ?? "R", provider);
			}
			return string.Join(" ", parts);
		}
	}

	/// <summary>
	/// TypeConverter base for the text form, so that DefaultValueAttribute(Type, string) and
	/// the property grid can convert the structs from and to strings.
	/// </summary>
	public abstract class STextConverter<T> : TypeConverter
	{
		protected abstract T Parse(string text, IFormatProvider provider);
		protected abstract string Format(T value, IFormatProvider provider);

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
				return Parse(text, culture ?? CultureInfo.InvariantCulture);
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is T)
				return Format((T)value, culture ?? CultureInfo.InvariantCulture);
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	public sealed class SVector2Converter : STextConverter<SVector2>
	{
		protected override SVector2 Parse(string text, IFormatProvider provider) { return SVector2.Parse(text, provider); }
		protected override string Format(SVector2 value, IFormatProvider provider) { return value.ToXml(provider); }
	}

	public sealed class SVector3Converter : STextConverter<SVector3>
	{
		protected override SVector3 Parse(string text, IFormatProvider provider) { return SVector3.Parse(text, provider); }
		protected override string Format(SVector3 value, IFormatProvider provider) { return value.ToXml(provider); }
	}

	public sealed class SPoint2Converter : STextConverter<SPoint2>
	{
		protected override SPoint2 Parse(string text, IFormatProvider provider) { return SPoint2.Parse(text, provider); }
		protected override string Format(SPoint2 value, IFormatProvider provider) { return value.ToXml(provider); }
	}

	public sealed class SPoint3Converter : STextConverter<SPoint3>
	{
		protected override SPoint3 Parse(string text, IFormatProvider provider) { return SPoint3.Parse(text, provider); }
		protected override string Format(SPoint3 value, IFormatProvider provider) { return value.ToXml(provider); }
	}

	/// <summary>
	/// 2d vector.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SVector2Converter))]
	public struct SVector2 : IEquatable<SVector2>
	{
		private double x, y;

		public SVector2(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double X { get { return x; } }
		public double Y { get { return y; } }

		public static SVector2 Parse(string text, IFormatProvider provider)
		{
			double[] v = SText.Parse(text, 2, provider);
			return new SVector2(v[0], v[1]);
		}

		public static SVector2 FromXml(string text, IFormatProvider provider) { return Parse(text, provider); }
		public string ToXml(IFormatProvider provider) { return SText.Format(null, provider, x, y); }
		public string ToXml(string format, IFormatProvider provider) { return SText.Format(format, provider, x, y); }
		public override string ToString() { return ToXml(CultureInfo.InvariantCulture); }

		public bool Equals(SVector2 other) { return x == other.x && y == other.y; }
		public override bool Equals(object obj) { return obj is SVector2 && Equals((SVector2)obj); }
		public override int GetHashCode() { return x.GetHashCode() * 397 ^ y.GetHashCode(); }
		public static bool operator ==(SVector2 a, SVector2 b) { return a.Equals(b); }
		public static bool operator !=(SVector2 a, SVector2 b) { return !a.Equals(b); }
	}

	/// <summary>
	/// 2d point, used for window coordinates.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SPoint2Converter))]
	public struct SPoint2 : IEquatable<SPoint2>
	{
		private double x, y;

		public static readonly SPoint2 ORIGIN = new SPoint2(0, 0);

		public SPoint2(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }

		public static SPoint2 Parse(string text, IFormatProvider provider)
		{
			double[] v = SText.Parse(text, 2, provider);
			return new SPoint2(v[0], v[1]);
		}

		public static SPoint2 FromXml(string text, IFormatProvider provider) { return Parse(text, provider); }
		public string ToXml(IFormatProvider provider) { return SText.Format(null, provider, x, y); }
		public string ToXml(string format, IFormatProvider provider) { return SText.Format(format, provider, x, y); }
		public override string ToString() { return ToXml(CultureInfo.InvariantCulture); }

		public static SPoint2 operator -(SPoint2 a, SPoint2 b) { return new SPoint2(a.x - b.x, a.y - b.y); }
		public static SPoint2 operator *(SPoint2 a, double f) { return new SPoint2(a.x * f, a.y * f); }

		public bool Equals(SPoint2 other) { return x == other.x && y == other.y; }
		public override bool Equals(object obj) { return obj is SPoint2 && Equals((SPoint2)obj); }
		public override int GetHashCode() { return x.GetHashCode() * 397 ^ y.GetHashCode(); }
		public static bool operator ==(SPoint2 a, SPoint2 b) { return a.Equals(b); }
		public static bool operator !=(SPoint2 a, SPoint2 b) { return !a.Equals(b); }
	}

	/// <summary>
	/// 3d vector (direction). Normalize and Rotate change the vector in place.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SVector3Converter))]
	public struct SVector3 : IEquatable<SVector3>
	{
		private double x, y, z;

		public static readonly SVector3 ZERO = new SVector3(0, 0, 0);
		public static readonly SVector3 X_AXIS_POS = new SVector3(1, 0, 0);
		public static readonly SVector3 Y_AXIS_POS = new SVector3(0, 1, 0);
		public static readonly SVector3 Z_AXIS_POS = new SVector3(0, 0, 1);
		public static readonly SVector3 Z_AXIS_NEG = new SVector3(0, 0, -1);

		public SVector3(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// The vector pointing from <paramref name="from"/> to <paramref name="to"/>.
		/// </summary>
		public SVector3(SPoint3 from, SPoint3 to)
		: this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
		{
		}

		public double X { get { return x; } }
		public double Y { get { return y; } }
		public double Z { get { return z; } }

		public double NormQ { get { return x * x + y * y + z * z; } }
		public double Norm { get { return Math.Sqrt(NormQ); } }

		/// <summary>
		/// Unit vector of the same direction; the zero vector stays zero.
		/// </summary>
		public SVector3 Normalized
		{
			get
			{
				SVector3 v = this;
				v.Normalize();
				return v;
			}
		}

		public void Normalize()
		{
			double n = Norm;
			if (n == 0.0) return;
			x /= n;
			y /= n;
			z /= n;
		}

		/// <summary>
		/// Rotates this vector about <paramref name="axis"/> (through the origin) by
		/// <paramref name="angleDeg"/> degrees, right-handed (Rodrigues' formula). A zero axis
		/// leaves the vector unchanged.
		/// </summary>
		public void Rotate(SVector3 axis, double angleDeg)
		{
			SVector3 k = axis.Normalized;
			if (k.NormQ == 0.0) return;
			double a = angleDeg * Math.PI / 180.0;
			double c = Math.Cos(a), s = Math.Sin(a);
			SVector3 v = this;
			this = v * c + (k % v) * s + k * ((k * v) * (1.0 - c));
		}

		public static SVector3 Parse(string text, IFormatProvider provider)
		{
			double[] v = SText.Parse(text, 3, provider);
			return new SVector3(v[0], v[1], v[2]);
		}

		public static SVector3 FromXml(string text, IFormatProvider provider) { return Parse(text, provider); }
		public string ToXml(IFormatProvider provider) { return SText.Format(null, provider, x, y, z); }
		public string ToXml(string format, IFormatProvider provider) { return SText.Format(format, provider, x, y, z); }
		public override string ToString() { return ToXml(CultureInfo.InvariantCulture); }

		public static SVector3 operator +(SVector3 a, SVector3 b) { return new SVector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static SVector3 operator -(SVector3 a, SVector3 b) { return new SVector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static SVector3 operator -(SVector3 a) { return new SVector3(-a.x, -a.y, -a.z); }
		public static SVector3 operator *(SVector3 a, double f) { return new SVector3(a.x * f, a.y * f, a.z * f); }
		public static SVector3 operator *(double f, SVector3 a) { return a * f; }

		/// <summary>
		/// Dot product.
		/// </summary>
		public static double operator *(SVector3 a, SVector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		/// <summary>
		/// Cross product.
		/// </summary>
		public static SVector3 operator %(SVector3 a, SVector3 b)
		{
			return new SVector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static explicit operator SPoint3(SVector3 v) { return new SPoint3(v.x, v.y, v.z); }
		public static explicit operator SVector3(SPoint3 p) { return new SVector3(p.X, p.Y, p.Z); }

		public bool Equals(SVector3 other) { return x == other.x && y == other.y && z == other.z; }
		public override bool Equals(object obj) { return obj is SVector3 && Equals((SVector3)obj); }
		public override int GetHashCode() { return (x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode(); }
		public static bool operator ==(SVector3 a, SVector3 b) { return a.Equals(b); }
		public static bool operator !=(SVector3 a, SVector3 b) { return !a.Equals(b); }
	}

	/// <summary>
	/// 3d point.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(SPoint3Converter))]
	public struct SPoint3 : IEquatable<SPoint3>
	{
		private double x, y, z;

		public static readonly SPoint3 ORIGIN = new SPoint3(0, 0, 0);

		public SPoint3(double x, double y, double z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public double X { get { return x; } set { x = value; } }
		public double Y { get { return y; } set { y = value; } }
		public double Z { get { return z; } set { z = value; } }

		/// <summary>
		/// Distance from the origin.
		/// </summary>
		public double Norm { get { return Math.Sqrt(x * x + y * y + z * z); } }

		public static double Distance(SPoint3 a, SPoint3 b) { return (a - b).Norm; }

		public static SPoint3 Parse(string text, IFormatProvider provider)
		{
			double[] v = SText.Parse(text, 3, provider);
			return new SPoint3(v[0], v[1], v[2]);
		}

		public static SPoint3 FromXml(string text, IFormatProvider provider) { return Parse(text, provider); }
		public string ToXml(IFormatProvider provider) { return SText.Format(null, provider, x, y, z); }
		public string ToXml(string format, IFormatProvider provider) { return SText.Format(format, provider, x, y, z); }
		public override string ToString() { return ToXml(CultureInfo.InvariantCulture); }

		public static SPoint3 operator +(SPoint3 a, SPoint3 b) { return new SPoint3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static SPoint3 operator -(SPoint3 a, SPoint3 b) { return new SPoint3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static SPoint3 operator +(SPoint3 p, SVector3 v) { return new SPoint3(p.x + v.X, p.y + v.Y, p.z + v.Z); }
		public static SPoint3 operator -(SPoint3 p, SVector3 v) { return new SPoint3(p.x - v.X, p.y - v.Y, p.z - v.Z); }
		public static SPoint3 operator *(SPoint3 a, double f) { return new SPoint3(a.x * f, a.y * f, a.z * f); }
		public static SPoint3 operator /(SPoint3 a, double f) { return new SPoint3(a.x / f, a.y / f, a.z / f); }

		public bool Equals(SPoint3 other) { return x == other.x && y == other.y && z == other.z; }
		public override bool Equals(object obj) { return obj is SPoint3 && Equals((SPoint3)obj); }
		public override int GetHashCode() { return (x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode(); }
		public static bool operator ==(SPoint3 a, SPoint3 b) { return a.Equals(b); }
		public static bool operator !=(SPoint3 a, SPoint3 b) { return !a.Equals(b); }
	}

	/// <summary>
	/// Rigid transformation: a rotation by RotationAngle degrees (right-handed) about the axis
	/// through RotationAxisPoint with direction RotationAxisDirection, followed by a shift by
	/// Translation:  p' = R·(p − c) + c + t.
	/// <para>
	/// The constructors keep the given values as they are. Results of Mult are decomposed as a
	/// screw: the axis point is the point of the axis nearest to the origin and the translation
	/// runs along the axis; without rotation the axis is X, the point the origin and the angle 0.
	/// </para>
	/// </summary>
	[Serializable]
	public struct STransformation3
	{
		private SVector3 translation;
		private SPoint3 rotationAxisPoint;
		private SVector3 rotationAxisDirection;
		private double rotationAngle;

		public STransformation3(SVector3 translation)
		: this(translation, SPoint3.ORIGIN, SVector3.X_AXIS_POS, 0.0)
		{
		}

		public STransformation3(SVector3 translation, SPoint3 rotationCenter, SVector3 axis, double angleDeg)
		{
			this.translation = translation;
			this.rotationAxisPoint = rotationCenter;
			this.rotationAxisDirection = axis;
			this.rotationAngle = angleDeg;
		}

		public SVector3 Translation { get { return translation; } }
		public SVector3 RotationAxisDirection { get { return rotationAxisDirection; } }
		public SPoint3 RotationAxisPoint { get { return rotationAxisPoint; } }
		public double RotationAngle { get { return rotationAngle; } }

		/// <summary>
		/// Row-major 3x3 rotation matrix m and offset o with p' = m·p + o. A zero axis counts as
		/// no rotation.
		/// </summary>
		internal void ToMatrix(out double[] m, out SVector3 o)
		{
			m = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
			SVector3 k = rotationAxisDirection.Normalized;
			if (k.NormQ != 0.0 && rotationAngle != 0.0)
			{
				double a = rotationAngle * Math.PI / 180.0;
				double c = Math.Cos(a), s = Math.Sin(a), t = 1.0 - c;
				double x = k.X, y = k.Y, z = k.Z;
				m = new double[]
				{
					t * x * x + c,     t * x * y - s * z, t * x * z + s * y,
					t * x * y + s * z, t * y * y + c,     t * y * z - s * x,
					t * x * z - s * y, t * y * z + s * x, t * z * z + c,
				};
			}
			SVector3 cv = (SVector3)rotationAxisPoint;
			o = cv - Apply(m, cv) + translation;
		}

		internal static SVector3 Apply(double[] m, SVector3 v)
		{
			return new SVector3(
				m[0] * v.X + m[1] * v.Y + m[2] * v.Z,
				m[3] * v.X + m[4] * v.Y + m[5] * v.Z,
				m[6] * v.X + m[7] * v.Y + m[8] * v.Z);
		}

		/// <summary>
		/// Builds the axis/angle form back from a rotation matrix and offset (see the class
		/// remarks for the chosen decomposition).
		/// </summary>
		internal static STransformation3 FromMatrix(double[] m, SVector3 o)
		{
			double cos = Math.Max(-1.0, Math.Min(1.0, (m[0] + m[4] + m[8] - 1.0) / 2.0));
			double angle = Math.Acos(cos);
			// The antisymmetric part of m is 2·sin(angle)·k for the unit axis k.
			SVector3 axis = new SVector3(m[7] - m[5], m[2] - m[6], m[3] - m[1]);
			if (cos > 0.0 && axis.Norm < 1e-12)
			{
				// no rotation: a pure translation
				return new STransformation3(o);
			}
			if (cos < 0.0 && axis.Norm < 1e-6)
			{
				// near a half turn the axis comes from the symmetric part m = cos·I + (1 − cos)·k·kᵀ,
				// its sign from the (small) antisymmetric part
				SVector3 sign = axis;
				double f = 1.0 - cos;
				double kx = Math.Sqrt(Math.Max(0.0, (m[0] - cos) / f));
				double ky = Math.Sqrt(Math.Max(0.0, (m[4] - cos) / f));
				double kz = Math.Sqrt(Math.Max(0.0, (m[8] - cos) / f));
				if (kx >= ky && kx >= kz) axis = new SVector3(kx, (m[1] + m[3]) / (2.0 * f * kx), (m[2] + m[6]) / (2.0 * f * kx));
				else if (ky >= kz) axis = new SVector3((m[1] + m[3]) / (2.0 * f * ky), ky, (m[5] + m[7]) / (2.0 * f * ky));
				else axis = new SVector3((m[2] + m[6]) / (2.0 * f * kz), (m[5] + m[7]) / (2.0 * f * kz), kz);
				if (axis * sign < 0.0) axis = -axis;
			}
			SVector3 u = axis.Normalized;
			// Screw decomposition: o = (I − R)·c + t with t along u and c perpendicular to u;
			// for w = o − t this gives c = (w + cot(angle/2)·(u × w)) / 2.
			SVector3 t = u * (o * u);
			SVector3 w = o - t;
			SVector3 c = (w + (u % w) * (1.0 / Math.Tan(angle / 2.0))) * 0.5;
			return new STransformation3(t, (SPoint3)c, u, angle * 180.0 / Math.PI);
		}
	}

	public static class STransformation3Extensions
	{
		/// <summary>
		/// Composition "a after b", like the matrix product a·b: the result applied to a point p
		/// gives a(b(p)). So Mult(parent, local) maps local coordinates into the parent's.
		/// </summary>
		public static STransformation3 Mult(this STransformation3 a, STransformation3 b)
		{
			double[] ma, mb;
			SVector3 oa, ob;
			a.ToMatrix(out ma, out oa);
			b.ToMatrix(out mb, out ob);
			double[] m = new double[9];
			for (int r = 0; r < 3; r++)
			{
				for (int c = 0; c < 3; c++)
				{
					m[r * 3 + c] = ma[r * 3] * mb[c] + ma[r * 3 + 1] * mb[3 + c] + ma[r * 3 + 2] * mb[6 + c];
				}
			}
			return STransformation3.FromMatrix(m, STransformation3.Apply(ma, ob) + oa);
		}
	}

	public static class Global
	{
		/// <summary>
		/// Transforms a point fully and a normal and a tangent by the rotation part only.
		/// </summary>
		public static EResult ApplyTransformation(STransformation3 t, SPoint3 p, SVector3 n, SVector3 tangent, out SPoint3 pOut, out SVector3 nOut, out SVector3 tangentOut)
		{
			double[] m;
			SVector3 o;
			t.ToMatrix(out m, out o);
			pOut = (SPoint3)(STransformation3.Apply(m, (SVector3)p) + o);
			nOut = STransformation3.Apply(m, n);
			tangentOut = STransformation3.Apply(m, tangent);
			return EResult.Ok;
		}
	}

	/// <summary>
	/// Colour that may be unset (default value).
	/// </summary>
	[Serializable]
	public struct SColor
	{
		private Color color;
		private bool isSet;

		public SColor(Color color)
		{
			this.color = color;
			this.isSet = true;
		}

		public Color SysColor { get { return color; } }
		public bool IsSet { get { return isSet; } }
	}

	/// <summary>
	/// Surface material. NOT_SET (the default value) means "no material"; any constructor call or
	/// property assignment makes it set.
	/// </summary>
	[Serializable]
	public struct SMaterial
	{
		private SColor color, ambient, emission, specularIntensity;
		private double shininess, transparency;
		private bool isSet;

		public static readonly SMaterial NOT_SET = new SMaterial();

		/// <param name="ambient">null leaves the ambient colour unset</param>
		public SMaterial(Color color, double transparency, double shininess, Color specularIntensity, Color? ambient, Color emission)
		{
			this.color = new SColor(color);
			this.transparency = transparency;
			this.shininess = shininess;
			this.specularIntensity = new SColor(specularIntensity);
			this.ambient = ambient.HasValue ? new SColor(ambient.Value) : new SColor();
			this.emission = new SColor(emission);
			this.isSet = true;
		}

		public SColor Color { get { return color; } set { color = value; isSet = true; } }
		public SColor Ambient { get { return ambient; } set { ambient = value; isSet = true; } }
		public SColor Emission { get { return emission; } set { emission = value; isSet = true; } }
		public SColor SpecularIntensity { get { return specularIntensity; } set { specularIntensity = value; isSet = true; } }
		public double Shininess { get { return shininess; } set { shininess = value; isSet = true; } }
		public double Transparency { get { return transparency; } set { transparency = value; isSet = true; } }
		public bool IsSet { get { return isSet; } }
	}
}
