/*
 * Builds small STL inputs in a per-test temporary folder and loads them into FaceMesh nodes. It
 * then inspects each node's PackedData bytes by reading counts and a vertex at fixed offsets. It
 * also covers the failure paths, where a bad file leaves PackedData untouched, and SetFaceMesh,
 * which packs an existing mesh directly.
 */
using System;
using System.IO;
using BinarySpaces;
using BinarySpaces.SimNCApiBasics;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// STL and face-mesh files, and meshes, go into a FaceMesh node's packed data through the
	/// SimNCCoreApi stand-in.
	/// </summary>
	public class FaceMeshTests : IDisposable
	{
		// Two triangles of a 0.25 m square.
		const string AsciiStl = "solid square\n"
			+ "facet normal 0 0 1\n outer loop\n  vertex 0 0 0\n  vertex 0.25 0 0\n  vertex 0.25 0.25 0\n endloop\nendfacet\n"
			+ "facet normal 0 0 1\n outer loop\n  vertex 0 0 0\n  vertex 0.25 0.25 0\n  vertex 0 0.25 0\n endloop\nendfacet\n"
			+ "endsolid square\n";

		readonly string dir = Path.Combine(Path.GetTempPath(), "gdml-facemesh-" + Guid.NewGuid().ToString("N"));

		public FaceMeshTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		string Write(string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Writes the binary STL layout: an 80-byte header and a uint triangle count, then for each
		/// triangle a normal of three floats, its three corners and a two-byte attribute count. Six
		/// corners give a count of 2.
		/// </summary>
		static string BinaryStl(string path, float[][] corners)
		{
			using (var w = new BinaryWriter(File.Create(path)))
			{
				w.Write(new byte[80]);
				w.Write((uint)(corners.Length / 3));
				for (int i = 0; i < corners.Length; i++)
				{
					if (i % 3 == 0) { w.Write(0f); w.Write(0f); w.Write(1f); }
					foreach (float c in corners[i]) w.Write(c);
					if (i % 3 == 2) w.Write((ushort)0);
				}
			}
			return path;
		}

		// Vertex count, face count and the second vertex, as the packed format lays them out.
		static (int vertices, int faces, double x, double y) Packed(byte[] data)
		{
			using (var r = new BinaryReader(new MemoryStream(data)))
			{
				// Skips 8 bytes, reads the vertex count at offset 8, skips the int at 12 and reads
				// the face count at 16. Vertices then start at 20 as three doubles each, so the x
				// and y of the second vertex sit at 44 and 52.
				r.BaseStream.Position = 8;
				int vertices = r.ReadInt32();
				r.ReadInt32();
				int faces = r.ReadInt32();
				r.BaseStream.Position = 20 + 24;
				return (vertices, faces, r.ReadDouble(), r.ReadDouble());
			}
		}

		[Fact]
		public void TwoTriangleStlIsImportedScaledAndItsMeshFileLoadsAgain()
		{
			var node = new FaceMesh { EdgeAngle = 30 };
			// The scale of 1000 turns the corner (0.25, 0) into (250, 0). The six vertices show
			// that each triangle keeps its own three.
			Assert.True(node.LoadSTL(Write("square.stl", AsciiStl), 1000.0, out BSInfo info));
			Assert.True(info.Succeeded);
			// Loading an STL clears an EdgeAngle set beforehand.
			Assert.Null(node.EdgeAngle);
			Assert.Equal((6, 2, 250.0, 0.0), Packed(node.PackedData));

			// A binary STL of the same triangles, unscaled.
			var binary = new FaceMesh();
			string binaryFile = BinaryStl(Path.Combine(dir, "square-binary.stl"), new[] {
				new[] { 0f, 0f, 0f }, new[] { 0.25f, 0f, 0f }, new[] { 0.25f, 0.25f, 0f },
				new[] { 0f, 0f, 0f }, new[] { 0.25f, 0.25f, 0f }, new[] { 0f, 0.25f, 0f } });
			Assert.True(binary.LoadSTL(binaryFile, out info));
			Assert.Equal((6, 2, 0.25, 0.0), Packed(binary.PackedData));

			// The packed data is a face-mesh file that LoadFM reads into another node.
			string meshFile = Path.Combine(dir, "square.fmf");
			File.WriteAllBytes(meshFile, node.PackedData);
			var loaded = new FaceMesh();
			Assert.True(loaded.LoadFM(meshFile, out info));
			Assert.Equal(node.PackedData, loaded.PackedData);
		}

		[Fact]
		public void AMissingOrMalformedFileFailsAndKeepsThePackedData()
		{
			var node = new FaceMesh();
			Assert.True(node.LoadSTL(Write("square.stl", AsciiStl), out BSInfo info));
			byte[] before = node.PackedData;
			// NormalList is set here so the next assertions can show that the failed load still
			// resets it.
			node.NormalList = new NormalList();

			Assert.False(node.LoadSTL(Path.Combine(dir, "missing.stl"), out info));
			Assert.True(info.Failed);
			Assert.Equal(EResult.FileNotFound, info.Result);
			// Same rather than Equal: the failed load leaves the very same array instance in
			// place.
			Assert.Same(before, node.PackedData);
			// The lists are reset before loading, whatever the outcome.
			Assert.Null(node.NormalList);
			Assert.Empty(node.VertexList.Vertices);

			// A facet with a single vertex in its loop.
			string openFacet = Write("open.stl", "solid open\nfacet normal 0 0 1\n outer loop\n  vertex 0 0 0\n endloop\nendfacet\n");
			Assert.False(node.LoadSTL(openFacet, out info));
			Assert.Equal(EResult.InvalidFormat, info.Result);

			Assert.False(node.LoadFM(Write("text.fmf", "not a face mesh"), out info));
			Assert.Equal(EResult.InvalidFormat, info.Result);
			Assert.Same(before, node.PackedData);
		}

		[Fact]
		public void SetFaceMeshPacksTheMeshAndKeepsTheEdgeAngleOnlyWhenAsked()
		{
			var mesh = BinarySpaces.SimNCCoreApi.FaceMesh.XCreate();
			mesh.XAddVertices(new[] { new SPoint3(0, 0, 0), new SPoint3(1, 0, 0), new SPoint3(0, 1, 0) });
			Assert.Equal(EResult.Ok, mesh.AddFace(new uint[] { 0, 1, 2 }, null, SMaterial.NOT_SET, 0, out uint face));

			var node = new FaceMesh { EdgeAngle = 30, SolidType = SolidType.VALID, NormalList = new NormalList() };
			// Passing true keeps the edge angle. SolidType and NormalList are reset, and
			// PackedData equals the mesh's own serialized bytes.
			Assert.True(node.SetFaceMesh(mesh, true));
			Assert.Equal(30, node.EdgeAngle);
			Assert.Equal(SolidType.UNDEFINED, node.SolidType);
			Assert.Null(node.NormalList);
			Assert.Equal(mesh.WriteToMemory(), node.PackedData);

			Assert.True(node.SetFaceMesh(mesh));
			Assert.Null(node.EdgeAngle);
		}
	}
}
