using System.IO;
using System.Linq;
using System.Xml;
using gdml.IO;
using gdml.Nodes.V01_00;
using gdml.Plugin;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// The macros of the test plugin (tests/TestPlugin, copied beside this assembly) are
	/// collected, and a macro reference is written and read back with its parameters and macro.
	/// </summary>
	public class PluginTests
	{
		static IMacro CollectTestCube()
		{
			PluginManager.Instance.CollectMacros();
			Assert.True(PluginManager.Instance.KnownMacros.TryGetValue("TestCube", out IMacro macro));
			return macro;
		}

		static MacroReference ReadBack(string xml)
		{
			var document = new XmlDocument();
			document.LoadXml(xml);
			return (MacroReference)new GdmlLoader(GdmlVersion.V02_00).ReadNode(document.DocumentElement, null, typeof(MacroReference));
		}

		[Fact]
		public void MacroReferenceIsWrittenAndReadBackWithItsParametersAndMacro()
		{
			IMacro macro = CollectTestCube();
			// Only the first loader of the plugin runs, and it sees the shared search path.
			Assert.False(PluginManager.Instance.KnownMacros.ContainsKey("NotCollected"));
			Assert.Contains(Path.GetDirectoryName(typeof(PluginTests).Assembly.Location), PluginManager.Instance.SearchPath);

			var reference = new MacroReference(macro);
			reference.SetParameterValue(reference.MacroParameters[0], 25.0);
			reference.SetParameterValue(reference.MacroParameters[1], "table");
			Assert.Equal(25.0, ((Cube)reference.Result).SizeX);
			// A clone shares the plugin; its own value does not reach this reference's file.
			var clone = (MacroReference)reference.Clone();
			clone.SetParameterValue(clone.MacroParameters[0], 30.0);

			var text = new StringWriter();
			using (XmlWriter writer = XmlWriter.Create(text))
				new GdmlSaver(GdmlVersion.V02_00).WriteNode(reference, null, writer);
			// The plugin changes after writing; the reference read back carries the written values.
			macro.Parameters[0].Value = 1.0;
			MacroReference back = ReadBack(text.ToString());

			Assert.Same(macro, back.IMacro);
			Assert.Equal("TestCube", back.MacroName);
			Assert.Equal(1.25, back.MacroVersion);
			Assert.Equal(new object[] { 25.0, "table" }, back.MacroParameters.Select(p => p.Value));
			// The stored result comes back as written.
			var cube = (Cube)back.Result;
			Assert.Equal(25.0, cube.SizeZ);
			Assert.Equal("table", cube.NodeName);
			// A rebuilt result pushes the values read into the plugin.
			back.ResetResult();
			Assert.Equal(25.0, ((Cube)back.Result).SizeY);
			Assert.Equal(25.0, macro.Parameters[0].Value);
		}

		[Fact]
		public void ReadingFollowsTheKnownMacrosParameters()
		{
			CollectTestCube();
			MacroReference back = ReadBack("<MacroReference macroName='TestCube' macroVersion='1.00'>"
				+ "<MacroParameter parameterName='other' value='7'/><MacroParameter parameterName='label' value='jaw'/></MacroReference>");

			// In the plugin's order and count: a parameter missing from the file keeps its default.
			Assert.Equal(new[] { "size", "label" }, back.MacroParameters.Select(p => p.ParameterName));
			Assert.Equal(new object[] { 10.0, "jaw" }, back.MacroParameters.Select(p => p.Value));
			Assert.Equal(new[] { 0, 1 }, back.MacroParameters.Select(p => p.Index));
		}

		[Fact]
		public void AnUnknownMacroKeepsItsParametersAsText()
		{
			MacroReference back = ReadBack("<MacroReference macroName='NoSuchMacro' macroVersion='2.50'>"
				+ "<MacroParameter parameterName='size' value='7'/></MacroReference>");

			Assert.Null(back.IMacro);
			Assert.Null(back.Result);
			MacroParameter parameter = back.MacroParameters.Single();
			Assert.Equal("size", parameter.ParameterName);
			Assert.Equal("7", parameter.ValueString);
			Assert.Null(parameter.Value);
			Assert.Equal(-1, parameter.Index);
		}
	}
}
