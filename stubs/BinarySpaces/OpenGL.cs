// Plain stand-in for the outside SimNC renderer API (BinarySpaces.OpenGL), written for gdml from
// its callers; this is not the vendor's code. There is no GL context: gl.Get answers from the
// state that the stand-in Gfx sets while it draws (identity matrices and a 640x480 viewport
// before that), and glu does the real matrix math on the arrays passed in.
using System;

namespace BinarySpaces.OpenGL
{
	public enum Parameter
	{
		GL_MODELVIEW_MATRIX,
		GL_PROJECTION_MATRIX,
		GL_VIEWPORT
	}

	/// <summary>
	/// Current "GL state": set by Gfx around its draw callbacks, read back with Get.
	/// </summary>
	public static class gl
	{
		static readonly double[] modelView = Identity();
		static readonly double[] projection = Identity();
		static readonly int[] viewport = { 0, 0, 640, 480 };

		internal static void SetState(double[] model, double[] proj, int[] vp)
		{
			Array.Copy(model, modelView, 16);
			Array.Copy(proj, projection, 16);
			Array.Copy(vp, viewport, 4);
		}

		internal static double[] Identity()
		{
			return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
		}

		static double[] Values(Parameter p)
		{
			switch (p)
			{
				case Parameter.GL_MODELVIEW_MATRIX:
					return modelView;
				case Parameter.GL_PROJECTION_MATRIX:
					return projection;
				default:
					return Array.ConvertAll(viewport, v => (double)v);
			}
		}

		public static void Get(Parameter p, double[] values)
		{
			double[] src = Values(p);
			Array.Copy(src, values, Math.Min(src.Length, values.Length));
		}

		public static void Get(Parameter p, int[] values)
		{
			double[] src = Values(p);
			for (int i = 0; i < Math.Min(src.Length, values.Length); i++)
			{
				values[i] = (int)src[i];
			}
		}
	}

	/// <summary>
	/// gluProject/gluUnProject on column-major 4x4 matrices; window depth 0 is the near plane, 1 the
	/// far plane. On failure they return false and give NaN.
	/// </summary>
	public static class glu
	{
		public static bool Project(double objX, double objY, double objZ, double[] model, double[] proj, int[] viewport, out double winX, out double winY, out double winZ)
		{
			double[] v = Transform(Multiply(proj, model), objX, objY, objZ);
			winX = winY = winZ = double.NaN;
			if (v[3] == 0)
			{
				return false;
			}
			winX = viewport[0] + viewport[2] * (v[0] / v[3] + 1) / 2;
			winY = viewport[1] + viewport[3] * (v[1] / v[3] + 1) / 2;
			winZ = (v[2] / v[3] + 1) / 2;
			return true;
		}

		public static bool UnProject(double winX, double winY, double winZ, double[] model, double[] proj, int[] viewport, out double objX, out double objY, out double objZ)
		{
			objX = objY = objZ = double.NaN;
			double[] inv = Invert(Multiply(proj, model));
			if (inv == null || viewport[2] == 0 || viewport[3] == 0)
			{
				return false;
			}
			double[] v = Transform(inv, 2 * (winX - viewport[0]) / viewport[2] - 1, 2 * (winY - viewport[1]) / viewport[3] - 1, 2 * winZ - 1);
			if (v[3] == 0)
			{
				return false;
			}
			objX = v[0] / v[3];
			objY = v[1] / v[3];
			objZ = v[2] / v[3];
			return true;
		}

		internal static double[] Multiply(double[] a, double[] b)
		{
			var c = new double[16];
			for (int col = 0; col < 4; col++)
			{
				for (int row = 0; row < 4; row++)
				{
					double s = 0;
					for (int k = 0; k < 4; k++)
					{
						s += a[k * 4 + row] * b[col * 4 + k];
					}
					c[col * 4 + row] = s;
				}
			}
			return c;
		}

		static double[] Transform(double[] m, double x, double y, double z)
		{
			var r = new double[4];
			for (int row = 0; row < 4; row++)
			{
				r[row] = m[row] * x + m[4 + row] * y + m[8 + row] * z + m[12 + row];
			}
			return r;
		}

		/// <summary>Gauss-Jordan inverse with partial pivoting; null when singular.</summary>
		static double[] Invert(double[] m)
		{
			var a = (double[])m.Clone();
			double[] inv = gl.Identity();
			for (int c = 0; c < 4; c++)
			{
				int pivot = c;
				for (int r = c + 1; r < 4; r++)
				{
					if (Math.Abs(a[c * 4 + r]) > Math.Abs(a[c * 4 + pivot]))
					{
						pivot = r;
					}
				}
				if (Math.Abs(a[c * 4 + pivot]) < 1e-300)
				{
					return null;
				}
				for (int k = 0; k < 4; k++)
				{
					Swap(a, k * 4 + c, k * 4 + pivot);
					Swap(inv, k * 4 + c, k * 4 + pivot);
				}
				double d = a[c * 4 + c];
				for (int k = 0; k < 4; k++)
				{
					a[k * 4 + c] /= d;
					inv[k * 4 + c] /= d;
				}
				for (int r = 0; r < 4; r++)
				{
					if (r == c)
					{
						continue;
					}
					double f = a[c * 4 + r];
					for (int k = 0; k < 4; k++)
					{
						a[k * 4 + r] -= f * a[k * 4 + c];
						inv[k * 4 + r] -= f * inv[k * 4 + c];
					}
				}
			}
			return inv;
		}

		static void Swap(double[] a, int i, int j)
		{
			double t = a[i];
			a[i] = a[j];
			a[j] = t;
		}
	}
}
