using System;
using System.Xml;
using gdml.IO;
using gdml.Nodes;
using gdml.Visitors;

namespace gdml.Example
{
	/// <summary>
	/// Reads a GDML document's key node (converting a version 1.0 one to 2.0), prints its tree,
	/// writes it back, then shows how loading the whole document ends.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : "example/machine.gdml";

			XmlDocument doc = GdmlFile.GetXmlDocument(path, out XmlNamespaceManager nsmgr, out GdmlVersion version);
			if (doc == null)
			{
				Console.Error.WriteLine("Not found: " + path);
				return 1;
			}
			Console.WriteLine("Document version: " + version);

			var keyElement = (XmlElement)doc.SelectSingleNode("/gdml/Content/*[not(self::GdmlInfo)] | /gdml/MachineDefinition");
			__Node keyNode = new GdmlLoader(version).ReadNode(keyElement, null, typeof(__Node));
			if (version == GdmlVersion.V01_00)
			{
				keyNode = __Node.Convert<__Node>(GdmlVersion.V02_00, keyNode);
				version = GdmlVersion.V02_00;
				Console.WriteLine("Converted to " + version + ": " + keyNode.GetType().FullName);
			}

			Console.WriteLine();
			Console.WriteLine("Node tree:");
			var find = new Find<__Node>();
			find.Apply(keyNode, true);
			foreach (__Node node in find.FoundNodes)
			{
				int depth = 0;
				for (__Node p = node.Parent; p != null; p = p.Parent)
					depth++;
				Console.WriteLine(new string(' ', 2 * depth) + node.GetType().Name + (node.NodeName != null ? " \"" + node.NodeName + "\"" : ""));
			}

			Console.WriteLine();
			Console.WriteLine("Written back:");
			using (XmlWriter writer = XmlWriter.Create(Console.Out, GdmlSaver.Settings))
				new GdmlSaver(version).WriteNode(keyNode, null, writer);
			Console.WriteLine();

			Console.WriteLine();
			Console.WriteLine("Whole document:");
			Try("GdmlFile.LoadFromFile", () => GdmlFile.LoadFromFile(path, out GdmlVersion v));
			Try("new GDML()", () => new gdml.Nodes.V02_00.GDML());
			return 0;
		}

		private static void Try(string what, Func<object> action)
		{
			try
			{
				Console.WriteLine(what + ": " + (action() == null ? "null" : "loaded"));
			}
			catch (Exception e)
			{
				Console.WriteLine(what + ": " + e.GetType().Name + " (" + e.Message + ")");
			}
		}
	}
}
