// Plain stand-in for the outside SimNC renderer API (BinarySpaces.SimNCApiGfx), written for gdml
// from its callers; this is not the vendor's code. Nothing is rendered: the Gfx keeps its camera,
// colour, callbacks and object containers, projects with the camera's view (see Camera), runs the
// custom-draw callbacks on Redraw with that view set as the gl state, and paints its window in
// the background colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BinarySpaces.OpenGL;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCMachineApi;

namespace BinarySpaces.SimNCApiGfx
{
	/// <summary>Handed to the custom-draw callback; carries nothing here.</summary>
	public struct SCustomDrawContext
	{
	}

	/// <summary>Which display lists the custom-draw callback filled.</summary>
	public struct SCustomDrawResult
	{
		public bool displayListForBackgroundUserDrawingsUsed;
		public bool displayListForOpaqueUserDrawingsUsed;
		public bool displayListForOverlayUserDrawingsUsed;
		public bool displayListForTransparentUserDrawingsUsed;
	}

	public delegate void CustomDrawCallback(SCustomDrawContext ctx, out SCustomDrawResult result);

	/// <summary>Gets the scene box and may replace either corner to make room for its drawings.</summary>
	public delegate void CustomDrawGetBoundingBoxCallback(object userData, ref SPoint3 minPt, ref SPoint3 maxPt);

	public enum EPictureFormat
	{
		Bmp,
		Png,
		Jpeg
	}

	/// <summary>
	/// View of a window. Its viewport is the client size of the control behind the window handle,
	/// or 640x480 when there is none. Window coordinates have Y growing downward; a depth is the
	/// window depth of the projection, 0 on the near and 1 on the far clipping plane (the planes
	/// enclose the camera's box, the scene and the custom-draw box).
	/// </summary>
	public class Gfx : IDisposable
	{
		readonly IntPtr hwnd;
		Camera camera;
		SColor background = new SColor(Color.Black);
		CustomDrawCallback draw;
		CustomDrawGetBoundingBoxCallback getBoundingBox;
		object userData;
		readonly List<ObjectContainer> containers = new List<ObjectContainer>();
		bool userLighting;
		bool hasCustomBox;
		SPoint3 customMin, customMax;

		Gfx(IntPtr hwnd, Camera camera)
		{
			this.hwnd = hwnd;
			this.camera = camera;
		}

		public static EResult Create(IntPtr hwnd, Camera camera, out Gfx gfx)
		{
			gfx = camera == null ? null : new Gfx(hwnd, camera);
			return camera == null ? EResult.InvalidArgument : EResult.Ok;
		}

		public void Dispose()
		{
			draw = null;
			getBoundingBox = null;
			containers.Clear();
		}

		public EResult SetAdvancedFeaturesSettings(bool phongShading, int depthPeeling, bool overSampling)
		{
			return depthPeeling < 0 ? EResult.InvalidArgument : EResult.Ok;
		}

		public EResult SetBackgroundColor(SColor color)
		{
			background = color;
			return EResult.Ok;
		}

		/// <param name="userData">handed to the bounding-box callback</param>
		public EResult SetCustomDrawCallback(CustomDrawCallback draw, CustomDrawGetBoundingBoxCallback getBoundingBox, object userData, object reserved)
		{
			this.draw = draw;
			this.getBoundingBox = getBoundingBox;
			this.userData = userData;
			return EResult.Ok;
		}

		public EResult ForwardMouseEvents(IntPtr window)
		{
			return EResult.Ok;
		}

		public EResult GetCamera(out Camera camera)
		{
			camera = this.camera;
			return EResult.Ok;
		}

		public EResult SetCamera(Camera camera)
		{
			if (camera == null)
			{
				return EResult.InvalidArgument;
			}
			this.camera = camera;
			return EResult.Ok;
		}

		public Camera XGetCamera()
		{
			return camera;
		}

		public EResult Convert2Dto3D(SPoint2 ptWin, double depth, out SPoint3 ptObj)
		{
			double[] model, proj;
			int[] vp = View(true, out model, out proj);
			double x, y, z;
			bool ok = glu.UnProject(ptWin.X, vp[3] - ptWin.Y, depth, model, proj, vp, out x, out y, out z);
			ptObj = new SPoint3(x, y, z);
			return ok ? EResult.Ok : EResult.Error;
		}

		public EResult Convert3Dto2D(SPoint3 ptObj, out SPoint2 ptWin, out double depth)
		{
			double[] model, proj;
			int[] vp = View(true, out model, out proj);
			double x, y;
			bool ok = glu.Project(ptObj.X, ptObj.Y, ptObj.Z, model, proj, vp, out x, out y, out depth);
			ptWin = new SPoint2(x, vp[3] - y);
			return ok ? EResult.Ok : EResult.Error;
		}

		/// <summary>Mouse position in the window's client coordinates.</summary>
		public EResult GetCursorPosition(out SPoint2 pt)
		{
			Point p = Cursor.Position;
			Control c = Control.FromHandle(hwnd);
			if (c != null)
			{
				p = c.PointToClient(p);
			}
			pt = new SPoint2(p.X, p.Y);
			return EResult.Ok;
		}

		public EResult ForceRedraw()
		{
			return Redraw();
		}

		/// <summary>
		/// Sets the gl state to this view, asks the bounding-box callback for its box (given the
		/// scene box, or an inverted box when the scene is empty), sets the gl state again with
		/// clipping planes around the result, calls the draw callback and paints the window.
		/// </summary>
		public EResult Redraw()
		{
			if (camera == null)
			{
				return EResult.Error;
			}
			double[] model, proj;
			if (getBoundingBox != null)
			{
				int[] vp0 = View(false, out model, out proj);
				gl.SetState(model, proj, vp0);
				SPoint3 min, max;
				if (!SceneBox(out min, out max))
				{
					min = new SPoint3(double.MaxValue, double.MaxValue, double.MaxValue);
					max = new SPoint3(double.MinValue, double.MinValue, double.MinValue);
				}
				getBoundingBox(userData, ref min, ref max);
				hasCustomBox = min.X <= max.X && min.Y <= max.Y && min.Z <= max.Z;
				customMin = min;
				customMax = max;
			}
			int[] vp = View(true, out model, out proj);
			gl.SetState(model, proj, vp);
			if (draw != null)
			{
				SCustomDrawResult result;
				draw(new SCustomDrawContext(), out result);
			}
			Control c = Control.FromHandle(hwnd);
			if (c != null && c.IsHandleCreated && c.Visible)
			{
				using (Graphics g = c.CreateGraphics())
				{
					g.Clear(background.SysColor);
				}
			}
			return EResult.Ok;
		}

		/// <summary>Writes a picture of the viewport's size in the background colour.</summary>
		public EResult SaveSnapshot(string fileName, EPictureFormat format)
		{
			int[] vp = Viewport();
			ImageFormat imageFormat = format == EPictureFormat.Png ? ImageFormat.Png : format == EPictureFormat.Jpeg ? ImageFormat.Jpeg : ImageFormat.Bmp;
			try
			{
				using (var bmp = new Bitmap(vp[2], vp[3]))
				{
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(background.SysColor);
					}
					bmp.Save(fileName, imageFormat);
				}
			}
			catch (Exception ex) when (ex is ExternalException || ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
			{
				return EResult.Error;
			}
			return EResult.Ok;
		}

		public EResult GetObjectContainer(uint id, out ObjectContainer container)
		{
			container = id < containers.Count ? containers[(int)id] : null;
			return container != null ? EResult.Ok : EResult.Error;
		}

		/// <summary>The ids count up from 0 in the order of adding.</summary>
		public EResult AddObjectContainer(ObjectContainer container, bool reserved, out uint id)
		{
			id = (uint)containers.Count;
			if (container == null)
			{
				return EResult.InvalidArgument;
			}
			containers.Add(container);
			return EResult.Ok;
		}

		public EResult GetOpenGLInformation(out string info)
		{
			info = "SimNC renderer stand-in: no OpenGL";
			return EResult.Ok;
		}

		public EResult GetUserLighting(out bool enabled)
		{
			enabled = userLighting;
			return EResult.Ok;
		}

		public EResult SetUserLighting(bool enabled)
		{
			userLighting = enabled;
			return EResult.Ok;
		}

		int[] Viewport()
		{
			Control c = Control.FromHandle(hwnd);
			if (c == null)
			{
				return new[] { 0, 0, 640, 480 };
			}
			return new[] { 0, 0, Math.Max(1, c.ClientSize.Width), Math.Max(1, c.ClientSize.Height) };
		}

		/// <summary>Union of the boxes of the visible render trees; false when there is none.</summary>
		bool SceneBox(out SPoint3 min, out SPoint3 max)
		{
			bool any = false;
			min = max = SPoint3.ORIGIN;
			foreach (ObjectContainer oc in containers)
			{
				foreach (RenderTree tree in oc.RenderTrees)
				{
					MachineNodeBase root;
					SPoint3 a, b;
					if (!oc.IsVisible(tree) || tree.GetRootNode(out root) != EResult.Ok || root.GetBoundingBox(out a, out b) != EResult.Ok)
					{
						continue;
					}
					any = Union(any, ref min, ref max, a, b);
				}
			}
			return any;
		}

		static bool Union(bool any, ref SPoint3 min, ref SPoint3 max, SPoint3 a, SPoint3 b)
		{
			min = any ? new SPoint3(Math.Min(min.X, a.X), Math.Min(min.Y, a.Y), Math.Min(min.Z, a.Z)) : a;
			max = any ? new SPoint3(Math.Max(max.X, b.X), Math.Max(max.Y, b.Y), Math.Max(max.Z, b.Z)) : b;
			return true;
		}

		/// <summary>Matrices and viewport of the current view; the clipping box takes the scene,
		/// the camera's box and, when asked, the last custom-draw box.</summary>
		int[] View(bool withCustomBox, out double[] model, out double[] proj)
		{
			int[] vp = Viewport();
			SPoint3 min, max, a, b;
			bool any = SceneBox(out min, out max);
			if (camera.GetBoundingBox(out a, out b))
			{
				any = Union(any, ref min, ref max, a, b);
			}
			if (withCustomBox && hasCustomBox)
			{
				any = Union(any, ref min, ref max, customMin, customMax);
			}
			camera.GetMatrices(vp[2], vp[3], any, min, max, out model, out proj);
			return vp;
		}
	}

	/// <summary>
	/// Camera: position, unit view direction and up vector, a rotation centre, and the view height
	/// (the height of the visible field at the focal length, or of the whole field when not in
	/// perspective). Starts at (0,0,100) looking along -Z with +Y up, view height, view distance
	/// and focal length 100. Shift and Translate move the rotation centre with the camera.
	/// </summary>
	public class Camera : IDisposable
	{
		SPoint3 position = new SPoint3(0, 0, 100);
		SVector3 direction = SVector3.Z_AXIS_NEG;
		SVector3 up = SVector3.Y_AXIS_POS;
		double lookAtDistance = 1;
		SPoint3 rotationCenter = SPoint3.ORIGIN;
		bool perspective;
		double viewHeight = 100;
		double viewDistance = 100;
		double focalLength = 100;
		bool hasBox;
		SPoint3 boxMin, boxMax;
		double aspect = 4.0 / 3.0;

		Camera(bool perspective)
		{
			this.perspective = perspective;
		}

		public static EResult Create(bool perspective, out Camera camera)
		{
			camera = new Camera(perspective);
			return EResult.Ok;
		}

		public void Dispose()
		{
		}

		public SPoint3 Position
		{
			get { return position; }
		}

		public SPoint3 XGetPosition()
		{
			return position;
		}

		public EResult GetPosition(out SPoint3 pos)
		{
			pos = position;
			return EResult.Ok;
		}

		public EResult SetPosition(SPoint3 pos)
		{
			position = pos;
			return EResult.Ok;
		}

		public EResult GetRotationCenter(out SPoint3 center)
		{
			center = rotationCenter;
			return EResult.Ok;
		}

		public EResult SetRotationCenter(SPoint3 center)
		{
			rotationCenter = center;
			return EResult.Ok;
		}

		public EResult GetLookAt(out SVector3 dir, out SVector3 upVector, out double distance)
		{
			dir = direction;
			upVector = up;
			distance = lookAtDistance;
			return EResult.Ok;
		}

		/// <summary>The direction is normalized and the up vector made perpendicular to it.</summary>
		public EResult SetLookAt(SVector3 dir, SVector3 upVector, double distance)
		{
			SVector3 d = dir.Normalized;
			SVector3 right = (d % upVector).Normalized;
			if (d.NormQ == 0 || right.NormQ == 0)
			{
				return EResult.InvalidArgument;
			}
			direction = d;
			up = (right % d).Normalized;
			lookAtDistance = distance;
			return EResult.Ok;
		}

		public EResult GetView(out bool isPerspective)
		{
			isPerspective = perspective;
			return EResult.Ok;
		}

		public EResult SetView(bool isPerspective)
		{
			perspective = isPerspective;
			return EResult.Ok;
		}

		public EResult GetViewHeight(out double height)
		{
			height = viewHeight;
			return EResult.Ok;
		}

		/// <summary>The distance chosen by the last AdjustViewDistanceToBox (100 before).</summary>
		public EResult GetViewDistance(out double distance)
		{
			distance = viewDistance;
			return EResult.Ok;
		}

		public EResult SetFocalLength(double length)
		{
			if (!(length > 0))
			{
				return EResult.InvalidArgument;
			}
			focalLength = length;
			return EResult.Ok;
		}

		/// <summary>A factor above 1 enlarges the picture: the view height is divided by it.</summary>
		public EResult Zoom(double factor)
		{
			if (!(factor > 0))
			{
				return EResult.InvalidArgument;
			}
			viewHeight /= factor;
			return EResult.Ok;
		}

		/// <summary>Turns position, view direction and up vector by deg degrees (right-handed)
		/// about the axis through the rotation centre.</summary>
		public EResult RotateAroundRotationCenter(SVector3 axis, double deg)
		{
			if (axis.NormQ == 0)
			{
				return EResult.InvalidArgument;
			}
			SVector3 v = new SVector3(rotationCenter, position);
			v.Rotate(axis, deg);
			position = rotationCenter + v;
			direction.Rotate(axis, deg);
			up.Rotate(axis, deg);
			return EResult.Ok;
		}

		/// <summary>
		/// Position and orientation as axis and angle (degrees, right-handed): turning X, Y and Z by
		/// it gives the camera's right, up and backward (-direction) vectors.
		/// </summary>
		public EResult Save(out SPoint3 pos, out SVector3 axis, out double angleDeg)
		{
			pos = position;
			SVector3 r = Right, u = up, b = -direction;
			// Rotation matrix with the columns r, u, b.
			double cos = Math.Max(-1, Math.Min(1, (r.X + u.Y + b.Z - 1) / 2));
			axis = new SVector3(u.Z - b.Y, b.X - r.Z, r.Y - u.X);
			angleDeg = Math.Acos(cos) * 180 / Math.PI;
			if (axis.Norm < 1e-9)
			{
				if (cos > 0)
				{
					axis = SVector3.Z_AXIS_POS;
					angleDeg = 0;
					return EResult.Ok;
				}
				// Half turn: the matrix is 2kk' - I, so its diagonal gives |k| and the rest the signs.
				double kx = Math.Sqrt(Math.Max(0, (r.X + 1) / 2));
				double ky = Math.Sqrt(Math.Max(0, (u.Y + 1) / 2));
				double kz = Math.Sqrt(Math.Max(0, (b.Z + 1) / 2));
				if (kx >= ky && kx >= kz)
				{
					axis = new SVector3(kx, (u.X + r.Y) / (4 * kx), (b.X + r.Z) / (4 * kx));
				}
				else if (ky >= kz)
				{
					axis = new SVector3((u.X + r.Y) / (4 * ky), ky, (b.Y + u.Z) / (4 * ky));
				}
				else
				{
					axis = new SVector3((b.X + r.Z) / (4 * kz), (b.Y + u.Z) / (4 * kz), kz);
				}
				angleDeg = 180;
			}
			axis = axis.Normalized;
			return EResult.Ok;
		}

		/// <summary>Moves camera and rotation centre by dx along the right and dy along the up vector.</summary>
		public EResult Shift(double dx, double dy)
		{
			return Translate(Right * dx + up * dy);
		}

		/// <summary>Moves camera and rotation centre.</summary>
		public EResult Translate(SVector3 v)
		{
			position = position + v;
			rotationCenter = rotationCenter + v;
			return EResult.Ok;
		}

		/// <summary>The box the clipping planes must enclose.</summary>
		public EResult SetBoundingBox(SPoint3 min, SPoint3 max)
		{
			boxMin = min;
			boxMax = max;
			hasBox = true;
			return EResult.Ok;
		}

		/// <summary>
		/// Keeps the direction and rotation centre: sets the view height so that the box's outline
		/// fits the window, and places the camera on the line through the box centre at a distance
		/// (three half diagonals, at least the view height) that becomes view distance and focal
		/// length.
		/// </summary>
		public EResult AdjustViewDistanceToBox(SPoint3 min, SPoint3 max)
		{
			SPoint3 center = (min + max) / 2;
			double radius = SPoint3.Distance(min, max) / 2;
			SVector3 right = Right;
			double w = 0, h = 0;
			foreach (SPoint3 p in Corners(min, max))
			{
				SVector3 v = new SVector3(center, p);
				w = Math.Max(w, 2 * Math.Abs(v * right));
				h = Math.Max(h, 2 * Math.Abs(v * up));
			}
			viewHeight = Math.Max(h, w / aspect);
			if (!(viewHeight > 1e-9))
			{
				viewHeight = 1;
			}
			viewDistance = focalLength = Math.Max(3 * radius, viewHeight);
			position = center - direction * viewDistance;
			return EResult.Ok;
		}

		SVector3 Right
		{
			get { return (direction % up).Normalized; }
		}

		internal bool GetBoundingBox(out SPoint3 min, out SPoint3 max)
		{
			min = boxMin;
			max = boxMax;
			return hasBox;
		}

		internal static IEnumerable<SPoint3> Corners(SPoint3 a, SPoint3 b)
		{
			for (int i = 0; i < 8; i++)
			{
				yield return new SPoint3((i & 1) == 0 ? a.X : b.X, (i & 2) == 0 ? a.Y : b.Y, (i & 4) == 0 ? a.Z : b.Z);
			}
		}

		/// <summary>
		/// Column-major gl matrices: a look-at model view and a perspective (field height
		/// viewHeight at focalLength) or orthographic (height viewHeight) projection whose near and
		/// far planes enclose the given box, or lie around the focal length without one.
		/// </summary>
		internal void GetMatrices(int width, int height, bool hasClipBox, SPoint3 min, SPoint3 max, out double[] model, out double[] proj)
		{
			aspect = (double)width / height;
			SVector3 r = Right, u = up, f = direction, eye = (SVector3)position;
			model = new double[] { r.X, u.X, -f.X, 0, r.Y, u.Y, -f.Y, 0, r.Z, u.Z, -f.Z, 0, -(r * eye), -(u * eye), f * eye, 1 };

			double near = perspective ? focalLength / 100 : -100 * focalLength;
			double far = 100 * focalLength;
			if (hasClipBox)
			{
				double zMin = double.MaxValue, zMax = double.MinValue;
				foreach (SPoint3 p in Corners(min, max))
				{
					double z = new SVector3(position, p) * f;
					zMin = Math.Min(zMin, z);
					zMax = Math.Max(zMax, z);
				}
				double margin = 0.01 * (zMax - zMin) + 1e-3 * Math.Max(1, Math.Abs(zMax));
				if (!perspective || zMax > 0)
				{
					far = zMax + margin;
					near = perspective ? Math.Max(zMin - margin, far * 1e-4) : zMin - margin;
				}
			}

			proj = new double[16];
			if (perspective)
			{
				double s = 2 * focalLength / viewHeight;
				proj[0] = s / aspect;
				proj[5] = s;
				proj[10] = (far + near) / (near - far);
				proj[11] = -1;
				proj[14] = 2 * far * near / (near - far);
			}
			else
			{
				proj[0] = 2 / (viewHeight * aspect);
				proj[5] = 2 / viewHeight;
				proj[10] = -2 / (far - near);
				proj[14] = -(far + near) / (far - near);
				proj[15] = 1;
			}
		}
	}
}
