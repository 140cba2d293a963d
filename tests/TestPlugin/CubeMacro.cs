using System;
using System.Collections.Generic;
using System.IO;
using gdml.Nodes.V01_00;
using gdml.Plugin;

namespace TestPlugin
{
	/// <summary>
	/// An abstract loader ahead of the others, which CollectMacros passes over.
	/// </summary>
	public abstract class LoaderBase : IPluginLoader
	{
		public abstract void CollectMacros(IList<string> searchPath, IDictionary<string, IMacro> knownMacros);
	}

	/// <summary>
	/// The loader CollectMacros uses: it is the first concrete loader type of this assembly.
	/// </summary>
	public class CubeMacroLoader : IPluginLoader
	{
		public void CollectMacros(IList<string> searchPath, IDictionary<string, IMacro> knownMacros)
		{
			var macro = new CubeMacro();
			knownMacros[macro.MacroName] = macro;
			searchPath.Add(Path.GetDirectoryName(typeof(CubeMacroLoader).Assembly.Location));
		}
	}

	/// <summary>
	/// A second loader in the same assembly, which CollectMacros must not use.
	/// </summary>
	public class UnusedLoader : IPluginLoader
	{
		public void CollectMacros(IList<string> searchPath, IDictionary<string, IMacro> knownMacros)
		{
			knownMacros["NotCollected"] = new CubeMacro();
		}
	}

	/// <summary>
	/// A cube of a given size and name.
	/// </summary>
	public class CubeMacro : IMacro
	{
		public string MacroName => "TestCube";

		public double MacroVersion => 1.25;

		public IList<IMacroParameter> Parameters { get; } = new List<IMacroParameter>
		{
			new Parameter("size", typeof(double), 10.0),
			new Parameter("label", typeof(string), "box"),
		};

		public Type NodeType => typeof(Cube);

		public gdml.Nodes.__Node Node
		{
			get
			{
				double size = (double)Parameters[0].Value;
				return new Cube { SizeX = size, SizeY = size, SizeZ = size, NodeName = (string)Parameters[1].Value };
			}
		}
	}

	public class Parameter : IMacroParameter
	{
		public Parameter(string identifier, Type type, object defaultValue)
		{
			Identifier = identifier;
			ParameterType = type;
			DefaultValue = defaultValue;
			Value = defaultValue;
		}

		public string Identifier { get; }

		public string Name => Identifier;

		public Type ParameterType { get; }

		public object DefaultValue { get; }

		public object Value { get; set; }
	}
}
