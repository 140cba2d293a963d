/*
 * Tests of the gdml node classes from both schema namespaces. They cover setters that refuse bad
 * values and keep the old one, deep cloning that gives new node IDs and points children at the
 * clone, and the building of the application node and both document roots. Each fact builds its
 * own nodes, so the facts share no state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using Xunit;
using V02 = gdml.Nodes.V02_00;

namespace gdml.Tests
{
	/// <summary>
	/// Nodes built and edited through their constructors and setters, and the document roots.
	/// </summary>
	public class NodeTests
	{
		[Fact]
		public void SettersKeepTheirRules()
		{
			var cube = new Cube();
			cube.SizeX = 5;
			// The refused assignment throws, and the earlier 5 is still read back afterwards.
			Assert.Throws<ArgumentOutOfRangeException>(() => cube.SizeX = 0);
			Assert.Equal(5, cube.SizeX);

			// A false flag leaves the bound out, a true one takes it in; listed values also pass.
			var adapter = new GenericAdapter();
			// Here 0 is accepted for FirstIndex while Increment refuses 0.
			adapter.FirstIndex = 0;
			Assert.Throws<ArgumentOutOfRangeException>(() => adapter.Increment = 0);
			var cone = new Cone();
			cone.TopRadius = 0.0;
			// Exactly 0.0 is accepted, yet a tiny positive radius is refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => cone.TopRadius = 0.000001);

			var node = new Shape();
			// 255, the top of the byte range, is accepted and read back unchanged.
			node.DetailLevel = 255;
			Assert.Equal((byte)255, node.DetailLevel);

			var component = new MachineComponent();
			component.Id = "spindle_1";
			// An Id that starts with a digit and holds a space is refused, and the earlier Id
			// stays.
			Assert.Throws<ArgumentException>(() => component.Id = "1 spindle");
			Assert.Equal("spindle_1", component.Id);

			// The rejection of '<' in names says why through the hidden messages.
			Assert.ThrowsAny<Exception>(() => node.NodeName = "a<b");
			// The refused name leaves the node's name unset.
			Assert.Null(node.NodeName);

			// A transformation without a rotation takes it as identity.
			var transformation = new Transformation { Rotation = null };
			// The call returns false for the offset (1,0,0) and true for (0,0,0), with the null
			// rotation in place.
			Assert.False(transformation.SetTranslation(1, 0, 0));
			Assert.True(transformation.SetTranslation(0, 0, 0));
			// With a null rotation the node can still be hashed and found again in a set.
			Assert.Contains(transformation, new HashSet<Transformation> { transformation });

			// A pattern name finds only components of the type asked for.
			var map = new ComponentMap();
			map.Components.Add(new Spindle { NodeName = "Main\\Spindle" });
			var axes = new List<CtrlAxis>();
			// Asked for CtrlAxis components, the lookup returns false and adds nothing, though the
			// map holds a spindle under a similar name.
			Assert.False(map.TryGetComponentByNodeNameSuffix("Main_Spindle", axes));
			Assert.Empty(axes);
		}

		[Fact]
		public void ClonesAreDeepAndChildrenKnowTheirParent()
		{
			// Setting Machine.Child and adding to Children both set Parent, and FullNodeName joins
			// the names with '/'.
			var definition = new MachineDefinition();
			var axis = new LinearAxis { NodeName = "X" };
			definition.Machine.Child = axis;
			definition.Add("vendor", "ACME");
			axis.Children.Add(new Shape { NodeName = "Table" });

			Assert.Same(definition, definition.Machine.Parent);
			Assert.Same(axis, ((__Node)axis.Children[0]).Parent);
			Assert.Equal("X/Table", ((__Node)axis.Children[0]).FullNodeName);

			// The clone copies the whole tree: new objects, a new NodeID, parents pointing into
			// the clone and its own name-text table.
			var clone = (MachineDefinition)definition.Clone();
			var clonedAxis = (LinearAxis)clone.Machine.Child;
			Assert.NotSame(axis, clonedAxis);
			Assert.NotEqual(axis.NodeID, clonedAxis.NodeID);
			Assert.Same(clone.Machine, clonedAxis.Parent);
			Assert.NotSame(axis.Children[0], clonedAxis.Children[0]);
			Assert.Equal("ACME", clone["vendor"]);

			// Changing the clone's text and axis name leaves the original untouched.
			clone["vendor"] = "other";
			clonedAxis.NodeName = "Y";
			Assert.Equal("ACME", definition["vendor"]);
			Assert.Equal("X", axis.NodeName);
			// A name-text pair is removed only when the text matches too.
			Assert.False(definition.Remove(new KeyValuePair<string, string>("vendor", "other")));
			Assert.Equal("ACME", definition["vendor"]);

			// ReferencePositions clones its three lists separately and points each copied item at
			// the clone.
			var positions = new ReferencePositions();
			positions.CoordinateSystems.Add(new V02.ReferenceCoordinateSystem());
			positions.AxisPositions.Add(new V02.ReferenceAxisPosition());
			positions.KinematicsDefinition.Add(new KinematicsDefinition());
			var positionsClone = (ReferencePositions)positions.Clone();
			positionsClone.CoordinateSystems.Clear();
			Assert.Single(positions.CoordinateSystems);
			Assert.Same(positionsClone, positionsClone.AxisPositions[0].Parent);
			Assert.Same(positionsClone, positionsClone.KinematicsDefinition[0].Parent);

			// Single child nodes such as EncryptedBy and Overrides are copied and pointed at their
			// new parent too.
			var info = new V02.DocumentInfo { EncryptedBy = new V02.EncryptedBy() };
			var infoClone = (V02.DocumentInfo)info.Clone();
			Assert.NotSame(info.EncryptedBy, infoClone.EncryptedBy);
			Assert.Same(infoClone, infoClone.EncryptedBy.Parent);
			var machineInfo = (V02.MachineInfo)new V02.MachineInfo { Overrides = new V02.Overrides() }.Clone();
			Assert.Same(machineInfo, machineInfo.Overrides.Parent);
		}

		[Fact]
		public void AnApplicationNodeIsBuiltInAHostWithoutAnEntryAssembly()
		{
			// A new application domain runs no program of its own.
			AppDomain host = AppDomain.CreateDomain("host", null, AppDomain.CurrentDomain.SetupInformation);
			// The constructor runs inside the new domain, and the test passes if it does not
			// throw; the finally block unloads the domain even when it does.
			try { host.DoCallBack(() => new V02.Application()); }
			finally { AppDomain.Unload(host); }
		}

		[Fact]
		public void BothDocumentRootsAreRefusedALicence()
		{
			// Building either document root in the test process throws LicenseException.
			Assert.Throws<LicenseException>(() => new gdml.Nodes.V01_00.GDML());
			Assert.Throws<LicenseException>(() => new V02.GDML());
		}
	}
}
