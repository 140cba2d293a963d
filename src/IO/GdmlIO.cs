/*
 * Holds the GDML version and root node type shared by readers and writers, and splits a version 1
 * document into separate version 2 documents. A derived class either names a GdmlVersion, and the
 * root type is looked up by name, or passes a root node, and the version comes from that node's
 * Version property or an explicit number. Both constructors throw a GdmlException for a version
 * they cannot resolve, so Version and RootType are set whenever construction succeeds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using gdml.Nodes.V02_00;

namespace gdml.IO
{
    /// <summary>
    /// Pairs a write hook handler with caller data kept alongside it.
    /// </summary>
    public class GDMLWriteHook
    {
        public GDMLWriteHookHandler handler;
        public object userData;
    }

    /// <summary>
    /// Common attributes and methods for GDML input and output.
    /// </summary>
    public abstract class GdmlIO
    {
        /// <summary>
        /// The loader compares a file's first text line with this marker to decide whether the rest
        /// is bzip2 data.
        /// </summary>
        internal static readonly string headerPackedLine = "* Packed Gdml";
        /// <summary>
        /// The marker plus the platform newline, as UTF-8 bytes; its length is the byte offset the
        /// loader seeks past before decompressing.
        /// </summary>
        internal static readonly byte[] headerPackedData = Encoding.UTF8.GetBytes(headerPackedLine + Environment.NewLine);

        private GdmlVersion version;
        private Type rootType;

        protected GdmlIO(GdmlVersion version)
        {
            this.version = version;
            // A namespace-qualified name such as gdml.Nodes.V02_00.GDML is searched only in the
            // calling assembly and the core library, so a version with no such class ends in the
            // exception below.
            rootType = Type.GetType(string.Format("gdml.Nodes.{0}.GDML", version.ToString()));
            if (rootType == null)
                throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion, version));
        }

        protected GdmlIO(gdml.Nodes.__Node rootNode, double? versionDouble = null)
        {
            rootType = rootNode.GetType();
            // This is a hack:  The GDML class has property Version with converters for us to use
            if (versionDouble == null)
            {
                var versionProperty = rootType.GetProperty("Version");
                if (versionProperty == null)
                    throw new GdmlException(Properties.Resources.EX_InvalidRootNode);
                // The cast unboxes the value, so the root type's Version property must return a
                // double.
                versionDouble = (double)versionProperty.GetValue(rootNode, null);
            }

            // Versions map to whole hundredths: 2.0 gives floor(200.5) = 200, and a slightly low
            // 1.9999 gives floor(200.49) = 200 as well.
            var versionBin = (uint)Math.Floor((double)versionDouble * 100.0 + 0.5); // multiply by 100 and round to nearest integer
            version = (GdmlVersion)Enum.ToObject(typeof(GdmlVersion), versionBin);
            // Enum.ToObject accepts any number, so this check is what rejects a value with no
            // named member.
            if (!Enum.IsDefined(typeof(GdmlVersion), version))
                throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion, version));
        }
        #region Properties
        public GdmlVersion Version
        {
            get { return version; }
        }

        public Type RootType
        {
            get { return rootType; }
        }

        #endregion

        #region Common Methods

        /// <summary>
        /// Each result entry is keyed by file name and wraps one converted node as its
        /// Content.KeyNode: machineDefinition.gdml, then controllerDefinitions.&lt;Id&gt;.gdml,
        /// machineComponents.&lt;Id&gt;.gdml and machineSetups.&lt;Name&gt;.gdml.
        /// </summary>
        public static Dictionary<string, GDML> Convert(gdml.Nodes.V01_00.GDML oldGdml)
        {
            Dictionary<string, GDML> ret = new Dictionary<string, GDML>();
            Dictionary<string, string> ids = new Dictionary<string, string>();

            foreach (var controllerDefinition in oldGdml.ControllerDefinitions)
            {
                string id = controllerDefinition.Id;
                ids[id] = Uri.EscapeDataString(String.Format("controllerDefinitions.{0}.gdml",id));
            }
            foreach (var machineComponent in oldGdml.MachineComponents)
            {
                string id = machineComponent.Id;
                ids[id] = Uri.EscapeDataString(String.Format("machineComponents.{0}.gdml", id));
            }
            foreach (var machineSetup in oldGdml.MachineSetups)
            {
                string name = machineSetup.Name;
                ids[name] = Uri.EscapeDataString(String.Format("machineSetups.{0}.gdml", name));
            }
            if (oldGdml.MachineDefinition != null)
            {
                var v2GdmlMd = new GDML();
                v2GdmlMd.Content = new Content();
                v2GdmlMd.Content.KeyNode = gdml.Nodes.__Node.Convert<MachineDefinition>(GdmlVersion.V02_00, oldGdml.MachineDefinition);
                ret.Add("machineDefinition.gdml", v2GdmlMd);
            }
            foreach (var controllerDefinition in oldGdml.ControllerDefinitions)
            {
                var v2Gdml = new GDML();
                v2Gdml.Content = new Content();
                v2Gdml.Content.KeyNode = gdml.Nodes.__Node.Convert<ControllerDefinition>(GdmlVersion.V02_00, controllerDefinition);
                // The indexer overwrites, so two entries sharing an Id leave only the later one.
                ret[String.Format("controllerDefinitions.{0}.gdml", controllerDefinition.Id)] = v2Gdml;
            }
            foreach (var machineComponent in oldGdml.MachineComponents)
            {
                var v2Gdml = new GDML();
                v2Gdml.Content = new Content();
                v2Gdml.Content.KeyNode = gdml.Nodes.__Node.Convert<MachineComponent>(GdmlVersion.V02_00, machineComponent);
                ret[String.Format("machineComponents.{0}.gdml", machineComponent.Id)] = v2Gdml;
            }
            foreach (var machineSetup in oldGdml.MachineSetups)
            {
                var v2Gdml = new GDML();
                v2Gdml.Content = new Content();
                v2Gdml.Content.KeyNode = gdml.Nodes.__Node.Convert<MachineSetup>(GdmlVersion.V02_00, machineSetup);
                ret[String.Format("machineSetups.{0}.gdml", machineSetup.Name)] = v2Gdml;
            }

            return ret;
        }
        #endregion
    }
}
