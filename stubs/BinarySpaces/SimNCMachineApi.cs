// Plain stand-in for the outside SimNC renderer API's machine scene graph
// (BinarySpaces.SimNCMachineApi), written for gdml from its callers; this is not the vendor's
// code. A tree of parents, axes and box shapes keeps plain state; boxes, transformations and
// ray hits are computed from it.
using System;
using System.Collections.Generic;
using System.Linq;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCCoreApi;

namespace BinarySpaces.SimNCMachineApi
{
	/// <summary>A GDML document as the renderer holds it; gdml keeps only a field of this type.</summary>
	public class Gdml
	{
	}

	public class BaseClass
	{
		/// <summary>Set by Global.DestroyRecursive.</summary>
		public bool IsDestroyed { get; internal set; }
	}

	/// <summary>
	/// Node of the scene graph. Its transformation maps its children's coordinates into its
	/// parent's; it is the identity except for axes.
	/// </summary>
	public class MachineNodeBase : BaseClass
	{
		internal MachineNodeParentBase parent;

		internal virtual IEnumerable<MachineNodeBase> Children
		{
			get { return Enumerable.Empty<MachineNodeBase>(); }
		}

		internal virtual STransformation3 LocalTransformation(double axisValue)
		{
			return new STransformation3(SVector3.ZERO);
		}

		internal virtual double CurrentAxisValue
		{
			get { return 0; }
		}

		public EResult GetParent(out MachineNodeParentBase parentNode)
		{
			parentNode = parent;
			return EResult.Ok;
		}

		public EResult GetAnyParent(out BaseClass parentNode)
		{
			parentNode = parent;
			return EResult.Ok;
		}

		/// <summary>
		/// World-space axis-aligned box around the shapes of this subtree (their corners moved by
		/// the axes above them). An empty subtree gives the origin twice and Error.
		/// </summary>
		public EResult GetBoundingBox(out SPoint3 min, out SPoint3 max)
		{
			bool any = false;
			min = max = SPoint3.ORIGIN;
			foreach (MachineNodeShapeBase shape in Global.Shapes(this))
			{
				SPoint3 a, b;
				shape.GetWorldBox(out a, out b);
				min = any ? new SPoint3(Math.Min(min.X, a.X), Math.Min(min.Y, a.Y), Math.Min(min.Z, a.Z)) : a;
				max = any ? new SPoint3(Math.Max(max.X, b.X), Math.Max(max.Y, b.Y), Math.Max(max.Z, b.Z)) : b;
				any = true;
			}
			return any ? EResult.Ok : EResult.Error;
		}

		/// <summary>
		/// Product of the node transformations on the path from <paramref name="from"/> (null: the
		/// root) down to <paramref name="to"/>, the outermost first; the end nodes' own
		/// transformations count only when their flag is set. <paramref name="axes"/> and
		/// <paramref name="axisValues"/> (may be null) replace the values of the listed axes.
		/// Error when <paramref name="from"/> is not above <paramref name="to"/>.
		/// </summary>
		public static EResult GetAccumulatedTransformation(MachineNodeBase from, bool includeFrom, MachineNodeBase to, bool includeTo, MachineNodeAxisBase[] axes, double[] axisValues, out STransformation3 transformation)
		{
			transformation = new STransformation3(SVector3.ZERO);
			if (to == null)
			{
				return EResult.InvalidArgument;
			}
			var path = new List<MachineNodeBase>();
			for (MachineNodeBase n = to; n != null; n = n.parent)
			{
				path.Add(n);
				if (n == from)
				{
					break;
				}
			}
			if (from != null && path[path.Count - 1] != from)
			{
				return EResult.Error;
			}
			for (int i = path.Count - 1; i >= 0; i--)
			{
				MachineNodeBase n = path[i];
				if ((n == from && !includeFrom) || (n == to && !includeTo))
				{
					continue;
				}
				int k = axes == null ? -1 : Array.IndexOf(axes, n as MachineNodeAxisBase);
				double value = k >= 0 && axisValues != null && k < axisValues.Length ? axisValues[k] : n.CurrentAxisValue;
				transformation = transformation.Mult(n.LocalTransformation(value));
			}
			return EResult.Ok;
		}
	}

	/// <summary>Node with children; also usable as a plain group.</summary>
	public class MachineNodeParentBase : MachineNodeBase
	{
		readonly List<MachineNodeBase> children = new List<MachineNodeBase>();

		internal override IEnumerable<MachineNodeBase> Children
		{
			get { return children; }
		}

		/// <summary>Appends the child, taking it from its former parent.</summary>
		public EResult Add(MachineNodeBase child)
		{
			if (child == null || child == this)
			{
				return EResult.InvalidArgument;
			}
			child.parent?.children.Remove(child);
			child.parent = this;
			children.Add(child);
			return EResult.Ok;
		}

		internal void Remove(MachineNodeBase child)
		{
			children.Remove(child);
		}
	}

	/// <summary>Axis with a value and optional limits; UseAxis starts true, limits unused.</summary>
	public abstract class MachineNodeAxisBase : MachineNodeParentBase
	{
		bool useLimits;
		double lower, upper;

		public bool UseAxis { get; set; } = true;

		public double AxisValue { get; set; }

		internal override double CurrentAxisValue
		{
			get { return AxisValue; }
		}

		public EResult GetLimits(out bool use, out double lowerLimit, out double upperLimit)
		{
			use = useLimits;
			lowerLimit = lower;
			upperLimit = upper;
			return EResult.Ok;
		}

		public EResult SetLimits(bool use, double lowerLimit, double upperLimit)
		{
			if (use && lowerLimit > upperLimit)
			{
				return EResult.InvalidArgument;
			}
			useLimits = use;
			lower = lowerLimit;
			upper = upperLimit;
			return EResult.Ok;
		}
	}

	/// <summary>Moves its children by AxisValue along the unit AxisDirection.</summary>
	public class MachineNodeLinearAxis : MachineNodeAxisBase
	{
		public MachineNodeLinearAxis(SVector3 axisDirection)
		{
			AxisDirection = axisDirection;
		}

		/// <summary>Axis with limits in use.</summary>
		public MachineNodeLinearAxis(SVector3 axisDirection, double lowerLimit, double upperLimit)
		: this(axisDirection)
		{
			SetLimits(true, lowerLimit, upperLimit);
		}

		public SVector3 AxisDirection { get; set; }

		/// <summary>The direction in world coordinates (turned by the axes above).</summary>
		public SVector3 XGetAxisDirectionAbsolute()
		{
			STransformation3 t;
			SPoint3 p;
			SVector3 n, tangent;
			GetAccumulatedTransformation(null, true, this, true, null, null, out t);
			SimNCApiBasics.Global.ApplyTransformation(t, SPoint3.ORIGIN, AxisDirection, SVector3.ZERO, out p, out n, out tangent);
			return n;
		}

		internal override STransformation3 LocalTransformation(double axisValue)
		{
			return new STransformation3(AxisDirection.Normalized * axisValue);
		}
	}

	/// <summary>
	/// Applies Transformation, then turns its children by AxisValue degrees about AxisDirection
	/// through RotationCenter (both given in the frame after Transformation).
	/// </summary>
	public class MachineNodeRotationAxis : MachineNodeAxisBase
	{
		public MachineNodeRotationAxis(SVector3 axisDirection, SPoint3 rotationCenter)
		{
			AxisDirection = axisDirection;
			RotationCenter = rotationCenter;
			Transformation = new STransformation3(SVector3.ZERO);
		}

		/// <summary>Axis with limits (degrees) in use.</summary>
		public MachineNodeRotationAxis(SVector3 axisDirection, SPoint3 rotationCenter, double lowerLimit, double upperLimit)
		: this(axisDirection, rotationCenter)
		{
			SetLimits(true, lowerLimit, upperLimit);
		}

		public SVector3 AxisDirection { get; set; }

		public SPoint3 RotationCenter { get; set; }

		public STransformation3 Transformation { get; set; }

		internal override STransformation3 LocalTransformation(double axisValue)
		{
			return Transformation.Mult(new STransformation3(SVector3.ZERO, RotationCenter, AxisDirection, axisValue));
		}
	}

	/// <summary>Shape whose geometry is the box between two corners (in its own coordinates).</summary>
	public class MachineNodeShapeBase : MachineNodeBase
	{
		readonly SPoint3 min, max;

		public MachineNodeShapeBase(SPoint3 corner1, SPoint3 corner2)
		{
			min = new SPoint3(Math.Min(corner1.X, corner2.X), Math.Min(corner1.Y, corner2.Y), Math.Min(corner1.Z, corner2.Z));
			max = new SPoint3(Math.Max(corner1.X, corner2.X), Math.Max(corner1.Y, corner2.Y), Math.Max(corner1.Z, corner2.Z));
		}

		/// <summary>Axis-aligned world box around the transformed corners.</summary>
		internal void GetWorldBox(out SPoint3 worldMin, out SPoint3 worldMax)
		{
			STransformation3 t;
			GetAccumulatedTransformation(null, true, this, true, null, null, out t);
			worldMin = new SPoint3(double.MaxValue, double.MaxValue, double.MaxValue);
			worldMax = new SPoint3(double.MinValue, double.MinValue, double.MinValue);
			for (int i = 0; i < 8; i++)
			{
				SPoint3 p;
				SVector3 n, tangent;
				var corner = new SPoint3((i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z);
				SimNCApiBasics.Global.ApplyTransformation(t, corner, SVector3.ZERO, SVector3.ZERO, out p, out n, out tangent);
				worldMin = new SPoint3(Math.Min(worldMin.X, p.X), Math.Min(worldMin.Y, p.Y), Math.Min(worldMin.Z, p.Z));
				worldMax = new SPoint3(Math.Max(worldMax.X, p.X), Math.Max(worldMax.Y, p.Y), Math.Max(worldMax.Z, p.Z));
			}
		}
	}

	/// <summary>Renderable view of a node tree.</summary>
	public class RenderTree : IDisposable
	{
		MachineNodeBase root;

		public RenderTree(MachineNodeBase rootNode)
		{
			root = rootNode;
		}

		/// <summary>After Dispose the root is null and the result Error.</summary>
		public EResult GetRootNode(out MachineNodeBase rootNode)
		{
			rootNode = root;
			return root != null ? EResult.Ok : EResult.Error;
		}

		public void Dispose()
		{
			root = null;
		}
	}

	/// <summary>Holds the render trees a Gfx shows.</summary>
	public class ObjectContainer : IDisposable
	{
		readonly List<RenderTree> trees = new List<RenderTree>();
		readonly List<bool> visible = new List<bool>();

		public static EResult Create(out ObjectContainer container)
		{
			container = new ObjectContainer();
			return EResult.Ok;
		}

		public IReadOnlyList<RenderTree> RenderTrees
		{
			get { return trees; }
		}

		/// <summary>The ids count up from 0 until Clear.</summary>
		public EResult Add(RenderTree tree, object userData, bool isVisible, out uint id)
		{
			id = (uint)trees.Count;
			if (tree == null)
			{
				return EResult.InvalidArgument;
			}
			trees.Add(tree);
			visible.Add(isVisible);
			return EResult.Ok;
		}

		internal bool IsVisible(RenderTree tree)
		{
			int i = trees.IndexOf(tree);
			return i >= 0 && visible[i];
		}

		public EResult Clear()
		{
			trees.Clear();
			visible.Clear();
			return EResult.Ok;
		}

		public void Dispose()
		{
			Clear();
		}
	}

	/// <summary>Ray from Point along Direction; CalcAll asks for every hit instead of the nearest.</summary>
	public class RayIntersectionDescription : IDisposable
	{
		RayIntersectionDescription()
		{
		}

		public static RayIntersectionDescription XCreate()
		{
			return new RayIntersectionDescription();
		}

		public bool CalcAll { get; set; }

		public bool FrontFacesOnly { get; set; }

		public SVector3 Direction { get; set; }

		public SPoint3 Point { get; set; }

		public void Dispose()
		{
		}
	}

	/// <summary>Hits of Global.RayIntersection, nearest first.</summary>
	public class RayIntersectionResult : IDisposable
	{
		internal readonly List<Hit> hits = new List<Hit>();

		internal struct Hit
		{
			public MachineNodeShapeBase Node;
			public double RayLength;
			public SPoint3[] Face;
			public SVector3 Normal;
		}

		RayIntersectionResult()
		{
		}

		public static RayIntersectionResult XCreate()
		{
			return new RayIntersectionResult();
		}

		public uint XGetNumberOfRayIntersections()
		{
			return (uint)hits.Count;
		}

		/// <summary>
		/// Node and ray parameter of hit i (Point + Direction * rayLength is the hit point); when
		/// <paramref name="faceMesh"/> is given, the hit box face is added to it as one quad.
		/// </summary>
		public void XGetIntersection(uint i, FaceMesh faceMesh, out MachineNodeBase node, out double rayLength)
		{
			Hit hit = hits[(int)i];
			node = hit.Node;
			rayLength = hit.RayLength;
			if (faceMesh != null)
			{
				uint face, v = (uint)faceMesh.vertices.Count, n = (uint)faceMesh.normals.Count;
				faceMesh.XAddVertices(hit.Face);
				faceMesh.XAddNormals(new[] { hit.Normal });
				faceMesh.AddFace(new[] { v, v + 1, v + 2, v + 3 }, new[] { n, n, n, n }, SMaterial.NOT_SET, 0, out face);
			}
		}

		public void Dispose()
		{
			hits.Clear();
		}
	}

	public static class Global
	{
		/// <summary>
		/// Intersects the ray with the world box of every shape below <paramref name="root"/> (slab
		/// test). Entering a box is a front-face hit, leaving it a back-face hit; only hits at
		/// rayLength >= 0 count. The result holds them sorted by distance, or only the nearest
		/// unless CalcAll is set.
		/// </summary>
		public static EResult RayIntersection(MachineNodeBase root, RayIntersectionDescription description, RayIntersectionResult result)
		{
			if (root == null || description == null || result == null || description.Direction.NormQ == 0)
			{
				return EResult.InvalidArgument;
			}
			result.hits.Clear();
			SPoint3 o = description.Point;
			SVector3 d = description.Direction;
			double[] origin = { o.X, o.Y, o.Z };
			double[] dir = { d.X, d.Y, d.Z };
			foreach (MachineNodeShapeBase shape in Shapes(root))
			{
				SPoint3 a, b;
				shape.GetWorldBox(out a, out b);
				double[] min = { a.X, a.Y, a.Z };
				double[] max = { b.X, b.Y, b.Z };
				double tIn = double.NegativeInfinity, tOut = double.PositiveInfinity;
				int axisIn = 0, axisOut = 0;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++)
				{
					if (dir[k] == 0)
					{
						miss = origin[k] < min[k] || origin[k] > max[k];
						continue;
					}
					double t1 = (min[k] - origin[k]) / dir[k];
					double t2 = (max[k] - origin[k]) / dir[k];
					if (Math.Min(t1, t2) > tIn)
					{
						tIn = Math.Min(t1, t2);
						axisIn = k;
					}
					if (Math.Max(t1, t2) < tOut)
					{
						tOut = Math.Max(t1, t2);
						axisOut = k;
					}
					miss = tIn > tOut;
				}
				if (miss)
				{
					continue;
				}
				if (tIn >= 0)
				{
					result.hits.Add(MakeHit(shape, tIn, axisIn, dir[axisIn] > 0 ? -1 : 1, min, max));
				}
				if (tOut >= 0 && !description.FrontFacesOnly)
				{
					result.hits.Add(MakeHit(shape, tOut, axisOut, dir[axisOut] > 0 ? 1 : -1, min, max));
				}
			}
			result.hits.Sort((x, y) => x.RayLength.CompareTo(y.RayLength));
			if (!description.CalcAll && result.hits.Count > 1)
			{
				result.hits.RemoveRange(1, result.hits.Count - 1);
			}
			return EResult.Ok;
		}

		/// <summary>The box face on axis k at the side given by sign (outward normal).</summary>
		static RayIntersectionResult.Hit MakeHit(MachineNodeShapeBase shape, double t, int k, int sign, double[] min, double[] max)
		{
			var face = new SPoint3[4];
			int u = (k + 1) % 3, v = (k + 2) % 3;
			for (int i = 0; i < 4; i++)
			{
				var p = new double[3];
				p[k] = sign > 0 ? max[k] : min[k];
				// corners in order (u,v): min-min, max-min, max-max, min-max
				p[u] = i == 1 || i == 2 ? max[u] : min[u];
				p[v] = i >= 2 ? max[v] : min[v];
				face[i] = new SPoint3(p[0], p[1], p[2]);
			}
			var n = new double[3];
			n[k] = sign;
			return new RayIntersectionResult.Hit { Node = shape, RayLength = t, Face = face, Normal = new SVector3(n[0], n[1], n[2]) };
		}

		/// <summary>Marks the node and everything below it destroyed and takes the subtree apart.</summary>
		public static EResult DestroyRecursive(BaseClass node)
		{
			if (node == null)
			{
				return EResult.InvalidArgument;
			}
			node.IsDestroyed = true;
			var machineNode = node as MachineNodeBase;
			if (machineNode != null)
			{
				foreach (MachineNodeBase child in machineNode.Children.ToList())
				{
					DestroyRecursive(child);
				}
				machineNode.parent?.Remove(machineNode);
				machineNode.parent = null;
			}
			return EResult.Ok;
		}

		internal static IEnumerable<MachineNodeShapeBase> Shapes(MachineNodeBase node)
		{
			var shape = node as MachineNodeShapeBase;
			if (shape != null)
			{
				yield return shape;
			}
			foreach (MachineNodeBase child in node.Children)
			{
				foreach (MachineNodeShapeBase s in Shapes(child))
				{
					yield return s;
				}
			}
		}
	}
}
