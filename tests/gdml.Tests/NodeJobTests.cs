/*
 * Exercises the node tree on small XML snippets. Read parses an element with a version 2.0
 * GdmlLoader, Write serializes a node back with a GdmlSaver, and the tests compare the two forms
 * to check round trips and default handling. Other tests run the Find visitors over a tree,
 * convert version 1 nodes to version 2 with __Node.Convert, and apply a configuration that
 * resolves component references.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using BinarySpaces.SimNCApiBasics;
using gdml.IO;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using gdml.Visitors;
using Xunit;
using V02 = gdml.Nodes.V02_00;

namespace gdml.Tests
{
	/// <summary>
	/// Find, read, write, convert and apply a configuration, on the nodes below a
	/// document root.
	/// </summary>
	public class NodeJobTests
	{
		/// <summary>
		/// One definition holding an annotation and a linear axis X. X holds a rotation axis C,
		/// which holds a shape with a cube that sets only sizeX; the tests rely on the omitted
		/// attributes taking defaults.
		/// </summary>
		private const string Machine =
			"<MachineDefinition nodeName=\"Mill\">" +
			"<Annotation name=\"vendor\">ACME</Annotation>" +
			"<Machine><LinearAxis nodeName=\"X\" axisDirection=\"1 0 0\" axisValue=\"25.5\" positionType=\"SEQUENCE\">" +
			"<RotationAxis nodeName=\"C\"><Shape nodeName=\"Table\"><Solid><Cube sizeX=\"5\" /></Solid></Shape></RotationAxis>" +
			"</LinearAxis></Machine></MachineDefinition>";

		private static __Node Read(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			// The element is read with no parent and __Node as the expected type, so the concrete
			// result follows from the element, as the IsType checks show.
			return new GdmlLoader(GdmlVersion.V02_00).ReadNode(doc.DocumentElement, null, typeof(__Node));
		}

		/// <summary>Counts the calls of the geometry hook.</summary>
		private class GeometryHook : VisitorBase
		{
			public int Calls;
			/// <summary>
			/// Counts each call, so a test can check that visiting a face mesh reaches this hook
			/// exactly once.
			/// </summary>
			protected override void Visit_GeometryNodes(_GeometryNodes N) { Calls++; }
		}

		private static string Write(__Node node)
		{
			var text = new StringWriter();
			// Without the XML declaration the output is just the element, so text written from two
			// trees can be compared directly.
			using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
				new GdmlSaver(GdmlVersion.V02_00).WriteNode(node, null, writer);
			return text.ToString();
		}

		[Fact]
		public void ReadBuildsTheTreeAnElementDescribes()
		{
			var definition = Assert.IsType<V02.MachineDefinition>(Read(Machine));
			Assert.Equal("Mill", definition.NodeName);
			Assert.Equal("ACME", definition["vendor"]);

			var axis = Assert.IsType<LinearAxis>(definition.Machine.Child);
			Assert.Same(definition.Machine, axis.Parent);
			Assert.Equal(25.5, axis.AxisValue);
			Assert.Equal(new SVector3(1, 0, 0), axis.AxisDirection);
			Assert.Equal(AxisPositionType.SEQUENCE, axis.PositionType);
			// UseLimits and SizeY are absent from the XML, so true and 20 are the defaults the
			// loader fills in.
			Assert.True(axis.UseLimits);

			var rotation = Assert.IsType<V02.RotationAxis>(axis.Children.Single());
			var cube = Assert.IsType<Cube>(((Shape)rotation.Children.Single()).Solid.Geometry);
			Assert.Equal(5, cube.SizeX);
			Assert.Equal(20, cube.SizeY);

			var info = Assert.IsType<V02.DocumentInfo>(Read("<DocumentInfo><KeyNode>MachineDefinition</KeyNode><Title>Mill</Title></DocumentInfo>"));
			Assert.Equal("MachineDefinition", info.KeyNode);
			Assert.Equal("Mill", info.Title);
			var indices = Assert.IsType<VertexIndices>(Read("<VertexIndices>1 2\n3</VertexIndices>"));
			// Indices are split on any whitespace, the newline included, giving 1, 2, 3.
			Assert.Equal(new[] { 1, 2, 3 }, indices.Indices);
		}

		[Fact]
		public void WriteLeavesDefaultsOutAndIsReadBackEqual()
		{
			string written = Write(Read(Machine));
			// Attributes still at their defaults are omitted, and writing what was read gives the
			// same text again, so the form is stable after one round trip.
			Assert.DoesNotContain("sizeY", written);
			Assert.DoesNotContain("useLimits", written);
			Assert.Contains("axisValue=\"25.5\"", written);
			Assert.Equal(written, Write(Read(written)));

			// The axis writes the value it was read with, not the one it holds now.
			var axis = (LinearAxis)((V02.MachineDefinition)Read(Machine)).Machine.Child;
			axis.AxisValue = 40;
			Assert.Contains("axisValue=\"25.5\"", Write(axis));

			var info = new V02.DocumentInfo { KeyNode = "MachineDefinition", Created = new DateTime(2026, 12, 13, 10, 20, 30) };
			string infoText = Write(info);
			// Created is written as an ISO 8601 date-time and parses back to the same value.
			Assert.Contains("<Created>2026-12-13T10:20:30", infoText);
			Assert.Equal(info.Created, ((V02.DocumentInfo)Read(infoText)).Created);

			// A channel's children are read back; a part left out of a transformation counts as identity.
			var channel = new Channel();
			channel.Components.Add(new Component { ComponentName = "spindle", ChannelComponentName = "S1" });
			Assert.Equal("S1", ((Channel)Read(Write(channel))).Components.Single().ChannelComponentName);
			Assert.Contains("<Rotation", Write(new Transformation(new SVector3(0, 0, 1), 90) { Translation = null }));

			// Solids written by hand with no WriteDefault handler write nothing.
			using (XmlWriter writer = XmlWriter.Create(new StringWriter()))
			{
				// These two calls assert nothing; the test only requires that they complete
				// without throwing.
				new Solid { Geometry = new Cube() }.WriteNode(writer, new GdmlSaver(GdmlVersion.V02_00));
				new RenderSolid { Geometry = new Cube() }.WriteNode(writer, new GdmlSaver(GdmlVersion.V02_00));
			}

			// A material built with its defaults is default and writes none of them.
			Assert.True(new Material().IsDefault);
			Assert.DoesNotContain("emissive", Write(new Material()));
		}

		[Fact]
		public void FindSearchesTheWholeTreeByTypeOrPropertyValue()
		{
			__Node definition = Read(Machine);
			var axes = new Find<_Axis>();
			Assert.True(axes.Apply(definition, true));
			// Results follow tree order, the outer X before the nested C, and Apply returns true
			// once anything is found.
			Assert.Equal(new[] { "X", "C" }, axes.FoundNodes.Select(a => a.NodeName));
			var transformations = new Find<Transformation>();
			// The XML names no Transformation, yet two are found, one for each Shape.
			transformations.Apply(Read("<LinearAxis><Shape><Solid><Cylinder /></Solid></Shape><Shape><Solid><Cone /></Solid></Shape></LinearAxis>"), true);
			Assert.Equal(2, transformations.FoundNodes.Count());

			var byName = new Find<__Node>();
			// The lowercase "nodename" still matches the NodeName value "Table", giving the Shape.
			Assert.True(byName.Apply(definition, "nodename", "Table", false));
			Assert.IsType<Shape>(byName.FoundNode);
			Assert.False(byName.Apply(definition, "nodename", "Lathe", true));
			// A failed search leaves FoundNode null, even after an earlier hit with the same
			// finder.
			Assert.Null(byName.FoundNode);

			var editable = new FindByName();
			// Searching on alwaysEditable with the value true returns the linear axis but no cube.
			Assert.True(editable.Apply(definition, "alwaysEditable", true, true, true));
			Assert.Contains(editable.FoundNodes, n => n is LinearAxis);
			Assert.DoesNotContain(editable.FoundNodes, n => n is Cube);

			// Optional children of machine data, reference positions and kinematics settings too.
			var positions = new ReferencePositions();
			positions.KinematicsDefinition.Add(new KinematicsDefinition { AdditionalSettings = new AdditionalSettings { KinematicsEndReference = new V02.KinematicsEndReference() } });
			positions.CoordinateSystems.Add(new V02.ReferenceCoordinateSystem());
			var data = new CtrlMachineData { CoordinateSystems = new V02.CoordinateSystems(), ReferencePositions = positions };
			// The end reference sits three levels down, inside the additional settings of a
			// kinematics definition, and is still found.
			Assert.True(new Find<V02.KinematicsEndReference>().Apply(data, false));
			Assert.True(new Find<V02.ReferenceCoordinateSystem>().Apply(data, false));
			Assert.True(new Find<V02.CoordinateSystems>().Apply(data, false));

			// The positions of a reference coordinate system are its children.
			var system = new V02.ReferenceCoordinateSystem();
			system.ReferenceCoordinatePositions.Add(new V02.ReferenceCoordinatePosition());
			Assert.True(new Find<V02.ReferenceCoordinatePosition>().Apply(system, true));
			// The geometry hook runs once for a face mesh.
			var hook = new GeometryHook();
			new FaceMesh().Accept(hook);
			Assert.Equal(1, hook.Calls);
		}

		[Fact]
		public void ConvertTurnsAVersion1DefinitionIntoVersion2()
		{
			// Built in code from version 1 types, with the same name, annotation and axes as the
			// Machine XML.
			var v1 = new MachineDefinition { NodeName = "Mill" };
			v1.Add("vendor", "ACME");
			var axis = new LinearAxis { NodeName = "X", AxisDirection = new SVector3(1, 0, 0) };
			axis.Children.Add(new RotationAxis { NodeName = "C" });
			v1.Machine.Child = axis;

			var v2 = __Node.Convert<V02.MachineDefinition>(GdmlVersion.V02_00, v1);
			var rotation = Assert.IsType<V02.RotationAxis>(((LinearAxis)v2.Machine.Child).Children.Single());
			Assert.Equal(GdmlVersion.V02_00, rotation.GdmlVersion);
			// Convert builds new nodes instead of reusing the version 1 ones, and relinks each
			// child's Parent to its new container.
			Assert.NotSame(axis, v2.Machine.Child);
			Assert.Same(v2.Machine, ((__Node)v2.Machine.Child).Parent);
			// Both versions write identical text, so the conversion loses nothing that the writer
			// emits.
			Assert.Equal(Write(v1), Write(v2));
			Assert.Null(__Node.Convert<V02.MachineDefinition>(GdmlVersion.V02_00, new MachineDefinition()).Machine.Child);

			var channel = new Channel();
			channel.Components.Add(new Component { ComponentName = "spindle", ChannelComponentName = "S1" });
			Assert.Equal("S1", __Node.Convert<Channel>(GdmlVersion.V02_00, channel).Components.Single().ChannelComponentName);

			var data = new CtrlMachineData { CoordinateSystems = new V02.CoordinateSystems(), ReferencePositions = new ReferencePositions() };
			data.ReferencePositions.CoordinateSystems.Add(new V02.ReferenceCoordinateSystem());
			// Optional children such as CoordinateSystems and the systems in the reference
			// positions survive conversion, as do ClampDistance and the override property changes
			// below.
			var convertedData = __Node.Convert<CtrlMachineData>(GdmlVersion.V02_00, data);
			Assert.NotNull(convertedData.CoordinateSystems);
			Assert.Single(convertedData.ReferencePositions.CoordinateSystems);
			Assert.Equal(2.5, __Node.Convert<Fixture>(GdmlVersion.V02_00, new Fixture { ClampDistance = 2.5 }).ClampDistance);

			var info = new V02.MachineInfo { Overrides = new V02.Overrides() };
			info.Overrides.PropertyChanges.Add(new V02.BoolPropertyChange());
			Assert.Single(__Node.Convert<V02.MachineInfo>(GdmlVersion.V02_00, info).Overrides.PropertyChanges);
		}

		[Fact]
		public void ApplyConfigurationSendsReferencesBackToTheirOwnComponents()
		{
			var reference = new ComponentReference { Id = "spindle", ReferencedComponent = "compB" };
			var machine = new Machine { Child = reference };
			var owner = new MachineComponent { Id = "compB" };

			// The first call resolves the reference against the owner with id compB. It stores a
			// separate MachineComponent with that id, not the owner instance, and returns true.
			Assert.True(machine.ApplyConfiguration(Path.GetTempPath(), owner, null));
			Assert.Equal("compB", reference.CurrentComponent);
			Assert.Equal("compB", reference.MachineComponent.Id);
			Assert.NotSame(owner, reference.MachineComponent);
			// With nothing left to change, the second call returns false.
			Assert.False(machine.ApplyConfiguration(Path.GetTempPath(), owner, null));

			reference.ReferencedComponent = "compA";
			Assert.True(machine.ApplyConfiguration(Path.GetTempPath(), owner, null));
			// The owner's id is compB, not compA, so the reference is flagged as an error and
			// loses its MachineComponent, and the call again reports a change.
			Assert.True(reference.ReferenceError);
			Assert.Null(reference.MachineComponent);

			// A configuration names its placeholder through the hidden messages.
			Assert.ThrowsAny<Exception>(() => new Configuration());
		}
	}
}
