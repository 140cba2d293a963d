/*
 * Plugin contracts. IMacro exposes a name, a version number, a parameter list, a node type and a
 * node. IMacroParameter pairs an identifier and a name with a type, a default and a settable
 * value. IPluginLoader fills a string-keyed macro dictionary from a list of search paths.
 */
using System;
using System.Collections.Generic;

namespace gdml.Plugin
{
	public interface IMacro
	{
		string MacroName { get; }

		double MacroVersion { get; }

		IList<IMacroParameter> Parameters { get; }

		Type NodeType { get; }

		Nodes.__Node Node { get; }

	}

	public interface IMacroParameter
	{
		string Identifier { get; }

		string Name { get; }

		Type ParameterType { get; }

		object DefaultValue { get; }

		object Value { get; set; }
	}


	public interface IPluginLoader
	{
		void CollectMacros(IList<String> searchPath, IDictionary<string, gdml.Plugin.IMacro> knownMacros);
	}
}
