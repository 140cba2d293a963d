using System;
using System.Windows.Forms;
using System.Xml;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCMachineApi;
using gdml.Gfx;
using gdml.IO;
using gdml.Nodes;
using gdml.Visitors;

namespace gdml.Example
{
	/// <summary>
	/// Reads a GDML document's key node (converting a version 1.0 one to 2.0), prints its tree,
	/// writes it back, then shows how loading the whole document ends. With --show it opens a
	/// window (see Show).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : "example/machine.gdml";

			if (!GdmlFile.Exists(path))
			{
				Console.Error.WriteLine("Not found: " + path);
				return 1;
			}
			XmlDocument doc = GdmlFile.GetXmlDocument(path, out XmlNamespaceManager nsmgr, out GdmlVersion version);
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
			if (Array.IndexOf(args, "--show") >= 0)
				Show(keyNode, Array.IndexOf(args, "--close") >= 0);
			return 0;
		}

		/// <summary>
		/// A window with the 3-D view over a small render tree of stand-in nodes (a linear axis
		/// carrying a box) and a PropertyGrid on the key node; with close it shuts after 2 s.
		/// </summary>
		private static void Show(__Node keyNode, bool close)
		{
			var root = new MachineNodeParentBase();
			var x = new MachineNodeLinearAxis(new SVector3(1, 0, 0), 0, 100);
			root.Add(x);
			x.Add(new MachineNodeShapeBase(new SPoint3(0, 0, 0), new SPoint3(10, 10, 10)));
			var panel = new GdmlPanel { Dock = DockStyle.Fill };
			var grid = new PropertyGrid { Dock = DockStyle.Right, Width = 300, SelectedObject = keyNode };
			var form = new Form { Text = "gdml example", Width = 800, Height = 500 };
			form.Controls.Add(panel);
			form.Controls.Add(grid);
			// The panel takes a render tree only once its handle, and so its renderer, exists.
			form.Shown += (s, e) =>
			{
				panel.RenderTree = new RenderTree(root);
				Console.WriteLine();
				Console.WriteLine("Window: 3-D view of the box " + panel.BoundingBox.PtMin + " .. " + panel.BoundingBox.PtMax + ", PropertyGrid on " + grid.SelectedObject.GetType().Name + " \"" + keyNode.NodeName + "\"");
			};
			if (close)
				new Timer { Interval = 2000, Enabled = true }.Tick += (s, e) => form.Close();
			Application.Run(form);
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
