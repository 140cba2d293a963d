// Stand-in for the outside SimNC API (namespace BinarySpaces.SimNCCoreApi), written for gdml from
// its call sites. This is not the vendor's code; only the members gdml uses are provided. The
// packed (*.fmf) format below is this stand-in's own, not the vendor's.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using BinarySpaces.SimNCApiBasics;

namespace BinarySpaces.SimNCCoreApi
{
	/// <summary>
	/// Polygon mesh: shared lists of vertices and normals, and faces that index into them. Each
	/// face has its vertex indices, optional normal indices (one per vertex), a material and a
	/// flags value passed through unchanged.
	/// </summary>
	public class FaceMesh : IDisposable
	{
		internal sealed class Face
		{
			public uint[] Vertices;
			public uint[] Normals;
			public SMaterial Material;
			public uint Flags;
		}

		// Packed format, little endian via BinaryWriter: "GFMF", int32 version, int32 counts of
		// vertices, normals and faces, then 3 doubles per vertex and per normal, then per face:
		// int32 n, n uint32 vertex indices, int32 m (0 = no normals, else m == n), m uint32 normal
		// indices, the material (bool set, 4 colours as bool set + int32 ARGB, shininess,
		// transparency) and uint32 flags.
		private static readonly byte[] Magic = Encoding.ASCII.GetBytes("GFMF");
		private const int Version = 1;

		internal readonly List<SPoint3> vertices = new List<SPoint3>();
		internal readonly List<SVector3> normals = new List<SVector3>();
		internal readonly List<Face> faces = new List<Face>();
		private bool disposed;

		private FaceMesh()
		{
		}

		/// <summary>
		/// Creates an empty mesh.
		/// </summary>
		public static FaceMesh XCreate()
		{
			return new FaceMesh();
		}

		public void XAddNormals(SVector3[] newNormals)
		{
			CheckAlive();
			if (newNormals == null) throw new ArgumentNullException(nameof(newNormals));
			normals.AddRange(newNormals);
		}

		public void XAddVertices(SPoint3[] newVertices)
		{
			CheckAlive();
			if (newVertices == null) throw new ArgumentNullException(nameof(newVertices));
			vertices.AddRange(newVertices);
		}

		/// <summary>
		/// Adds a face of at least three vertices. <paramref name="faceNormals"/> may be null;
		/// otherwise it needs one index per vertex. All indices must refer to vertices or normals
		/// added before. <paramref name="flags"/> is stored unchanged.
		/// </summary>
		public EResult AddFace(uint[] faceVertices, uint[] faceNormals, SMaterial material, uint flags, out uint faceIndex)
		{
			CheckAlive();
			faceIndex = uint.MaxValue;
			if (faceVertices == null || faceVertices.Length < 3) return EResult.InvalidArgument;
			if (faceNormals != null && faceNormals.Length != faceVertices.Length) return EResult.InvalidArgument;
			foreach (uint i in faceVertices)
			{
				if (i >= vertices.Count) return EResult.InvalidArgument;
			}
			if (faceNormals != null)
			{
				foreach (uint i in faceNormals)
				{
					if (i >= normals.Count) return EResult.InvalidArgument;
				}
			}
			faces.Add(new Face
			{
				Vertices = (uint[])faceVertices.Clone(),
				Normals = faceNormals == null ? null : (uint[])faceNormals.Clone(),
				Material = material,
				Flags = flags,
			});
			faceIndex = (uint)(faces.Count - 1);
			return EResult.Ok;
		}

		/// <summary>
		/// Packs the mesh into the format read by <see cref="CreateFromFile"/>.
		/// </summary>
		public byte[] WriteToMemory()
		{
			CheckAlive();
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter w = new BinaryWriter(stream))
				{
					w.Write(Magic);
					w.Write(Version);
					w.Write(vertices.Count);
					w.Write(normals.Count);
					w.Write(faces.Count);
					foreach (SPoint3 p in vertices)
					{
						w.Write(p.X);
						w.Write(p.Y);
						w.Write(p.Z);
					}
					foreach (SVector3 n in normals)
					{
						w.Write(n.X);
						w.Write(n.Y);
						w.Write(n.Z);
					}
					foreach (Face f in faces)
					{
						w.Write(f.Vertices.Length);
						foreach (uint i in f.Vertices) w.Write(i);
						w.Write(f.Normals == null ? 0 : f.Normals.Length);
						if (f.Normals != null)
						{
							foreach (uint i in f.Normals) w.Write(i);
						}
						w.Write(f.Material.IsSet);
						WriteColor(w, f.Material.Color);
						WriteColor(w, f.Material.Ambient);
						WriteColor(w, f.Material.Emission);
						WriteColor(w, f.Material.SpecularIntensity);
						w.Write(f.Material.Shininess);
						w.Write(f.Material.Transparency);
						w.Write(f.Flags);
					}
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Reads a file written from <see cref="WriteToMemory"/>. On failure the mesh is empty,
		/// never null, so the caller can always dispose it.
		/// </summary>
		public static EResult CreateFromFile(string path, out FaceMesh mesh)
		{
			mesh = new FaceMesh();
			if (string.IsNullOrEmpty(path)) return EResult.InvalidArgument;
			if (!File.Exists(path)) return EResult.FileNotFound;
			try
			{
				using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
				{
					byte[] magic = r.ReadBytes(Magic.Length);
					if (Encoding.ASCII.GetString(magic) != "GFMF" || r.ReadInt32() != Version) return EResult.InvalidFormat;
					int vertexCount = ReadCount(r, 24);
					int normalCount = ReadCount(r, 24);
					int faceCount = ReadCount(r, 12);
					FaceMesh read = new FaceMesh();
					for (int i = 0; i < vertexCount; i++)
					{
						read.vertices.Add(new SPoint3(r.ReadDouble(), r.ReadDouble(), r.ReadDouble()));
					}
					for (int i = 0; i < normalCount; i++)
					{
						read.normals.Add(new SVector3(r.ReadDouble(), r.ReadDouble(), r.ReadDouble()));
					}
					for (int i = 0; i < faceCount; i++)
					{
						uint[] faceVertices = ReadIndices(r, ReadCount(r, 4));
						int n = ReadCount(r, 4);
						uint[] faceNormals = n == 0 ? null : ReadIndices(r, n);
						bool isSet = r.ReadBoolean();
						SMaterial material = SMaterial.NOT_SET;
						SColor color = ReadColor(r), ambient = ReadColor(r), emission = ReadColor(r), specular = ReadColor(r);
						double shininess = r.ReadDouble(), transparency = r.ReadDouble();
						if (isSet)
						{
							material.Color = color;
							material.Ambient = ambient;
							material.Emission = emission;
							material.SpecularIntensity = specular;
							material.Shininess = shininess;
							material.Transparency = transparency;
						}
						uint unused;
						if (read.AddFace(faceVertices, faceNormals, material, r.ReadUInt32(), out unused) != EResult.Ok) return EResult.InvalidFormat;
					}
					if (r.BaseStream.Position != r.BaseStream.Length) return EResult.InvalidFormat;
					mesh = read;
					return EResult.Ok;
				}
			}
			catch (EndOfStreamException)
			{
				return EResult.InvalidFormat;
			}
			catch (InvalidDataException)
			{
				return EResult.InvalidFormat;
			}
			catch (IOException)
			{
				return EResult.Error;
			}
			catch (UnauthorizedAccessException)
			{
				return EResult.Error;
			}
		}

		/// <summary>
		/// Reads an ASCII or binary STL file. Every triangle becomes a face with its own three
		/// vertices (multiplied by <paramref name="scale"/>) and one normal; a zero normal in the
		/// file is replaced by the normal computed from the triangle. Faces get no material.
		/// On failure the mesh is empty, never null.
		/// </summary>
		public static EResult CreateFromStlFile(string path, double scale, out FaceMesh mesh)
		{
			mesh = new FaceMesh();
			if (string.IsNullOrEmpty(path) || !(scale > 0.0) || double.IsInfinity(scale)) return EResult.InvalidArgument;
			if (!File.Exists(path)) return EResult.FileNotFound;
			byte[] data;
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return EResult.Error;
			}
			FaceMesh read = new FaceMesh();
			// A binary file is recognised by its exact size, because its 80 byte header may start
			// with "solid" like an ASCII file.
			bool binary = data.Length >= 84 && 84L + 50L * BitConverter.ToUInt32(data, 80) == data.Length;
			EResult result;
			if (binary) result = read.ReadBinaryStl(data, scale);
			else if (Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 512)).TrimStart().StartsWith("solid", StringComparison.OrdinalIgnoreCase)) result = read.ReadAsciiStl(Encoding.ASCII.GetString(data), scale);
			else result = EResult.InvalidFormat;
			if (result == EResult.Ok) mesh = read;
			return result;
		}

		public void Dispose()
		{
			vertices.Clear();
			normals.Clear();
			faces.Clear();
			disposed = true;
		}

		private EResult ReadBinaryStl(byte[] data, double scale)
		{
			using (BinaryReader r = new BinaryReader(new MemoryStream(data)))
			{
				r.BaseStream.Position = 80;
				uint count = r.ReadUInt32();
				for (uint i = 0; i < count; i++)
				{
					SVector3 n = new SVector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					SPoint3[] p = new SPoint3[3];
					for (int k = 0; k < 3; k++)
					{
						p[k] = new SPoint3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					}
					r.ReadUInt16(); // attribute byte count, not used
					AddTriangle(n, p, scale);
				}
			}
			return EResult.Ok;
		}

		private EResult ReadAsciiStl(string text, double scale)
		{
			string[] tokens = text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			SVector3 normal = SVector3.ZERO;
			List<SPoint3> corners = null;
			int t = 1; // tokens[0] is "solid"; the name after it is skipped below
			while (t < tokens.Length)
			{
				string token = tokens[t++].ToLowerInvariant();
				if (token == "facet")
				{
					if (corners != null || t + 3 >= tokens.Length || tokens[t].ToLowerInvariant() != "normal") return EResult.InvalidFormat;
					double[] v;
					if (!ReadNumbers(tokens, t + 1, out v)) return EResult.InvalidFormat;
					normal = new SVector3(v[0], v[1], v[2]);
					corners = new List<SPoint3>();
					t += 4;
				}
				else if (token == "vertex")
				{
					double[] v;
					if (corners == null || !ReadNumbers(tokens, t, out v)) return EResult.InvalidFormat;
					corners.Add(new SPoint3(v[0], v[1], v[2]));
					t += 3;
				}
				else if (token == "endfacet")
				{
					if (corners == null || corners.Count != 3) return EResult.InvalidFormat;
					AddTriangle(normal, corners.ToArray(), scale);
					corners = null;
				}
				else if (token == "endsolid")
				{
					return corners == null ? EResult.Ok : EResult.InvalidFormat;
				}
				else if (token != "outer" && token != "loop" && token != "endloop" && (corners != null || faces.Count > 0))
				{
					// Unknown words are allowed only as the solid's name before the first facet.
					return EResult.InvalidFormat;
				}
			}
			// A missing "endsolid" is tolerated if no facet is left open.
			return corners == null ? EResult.Ok : EResult.InvalidFormat;
		}

		private static bool ReadNumbers(string[] tokens, int start, out double[] values)
		{
			values = new double[3];
			if (start + 3 > tokens.Length) return false;
			for (int i = 0; i < 3; i++)
			{
				if (!double.TryParse(tokens[start + i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return false;
			}
			return true;
		}

		private void AddTriangle(SVector3 normal, SPoint3[] corners, double scale)
		{
			uint first = (uint)vertices.Count;
			foreach (SPoint3 p in corners)
			{
				vertices.Add(p * scale);
			}
			if (normal.NormQ == 0.0)
			{
				normal = new SVector3(corners[0], corners[1]) % new SVector3(corners[0], corners[2]);
			}
			normal.Normalize();
			uint n = (uint)normals.Count;
			normals.Add(normal);
			faces.Add(new Face
			{
				Vertices = new uint[] { first, first + 1, first + 2 },
				Normals = new uint[] { n, n, n },
				Material = SMaterial.NOT_SET,
				Flags = 0,
			});
		}

		private void CheckAlive()
		{
			if (disposed) throw new ObjectDisposedException(nameof(FaceMesh));
		}

		/// <summary>
		/// Reads a count and checks it against the bytes left, with <paramref name="minBytes"/>
		/// bytes needed per item at least.
		/// </summary>
		private static int ReadCount(BinaryReader r, int minBytes)
		{
			int count = r.ReadInt32();
			if (count < 0 || (long)count * minBytes > r.BaseStream.Length - r.BaseStream.Position) throw new InvalidDataException();
			return count;
		}

		private static uint[] ReadIndices(BinaryReader r, int count)
		{
			uint[] indices = new uint[count];
			for (int i = 0; i < count; i++)
			{
				indices[i] = r.ReadUInt32();
			}
			return indices;
		}

		private static void WriteColor(BinaryWriter w, SColor color)
		{
			w.Write(color.IsSet);
			w.Write(color.SysColor.ToArgb());
		}

		private static SColor ReadColor(BinaryReader r)
		{
			bool isSet = r.ReadBoolean();
			int argb = r.ReadInt32();
			return isSet ? new SColor(Color.FromArgb(argb)) : new SColor();
		}
	}
}
