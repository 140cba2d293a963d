/*
 * A version 2.00 reference to a machine component that lives either in the same document tree or
 * in a separate GDML file. When converting from the older version, the old component path is
 * folded into a file path with an .xml extension, and the old component properties are hidden
 * behind getters that return null. Reload resolves the reference through FindMachineComponent,
 * which loads external files through a process-wide cache keyed by the lower-cased full path.
 * SaveReferencedFile writes the component back out and removes its cache entry, so the next lookup
 * reads the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    [GDMLAttributeOverride("referencedComponent", "", Use = Use.Prohibited)]
    public class ComponentReference : V01_00.ComponentReference, ICustomXMLWrite
    {
        public ComponentReference()
        { }

        public override object Clone() => base.Clone() as ComponentReference;

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);

            string compPath = base.ReferencedComponent;
            string filePath = ReferencedFile;
            // For example, file "parts" with component "spindle" becomes "parts" combined with
            // "spindle", plus ".xml". An empty component path clears the file instead.
            if (string.IsNullOrEmpty(compPath))
                ReferencedFile = null;
            else
                ReferencedFile = Path.ChangeExtension(Path.Combine(filePath, compPath), ".xml");
        }

        [Obsolete]
        public override string ReferencedComponent { get => null; set { } }

        [Obsolete]
        public override string CurrentComponent { get => null; internal set { } }

        internal override void Reload(string basePath, __Node owner)
        {
            if (machineComponent != null) machineComponent = null;
            // referenceError is set whenever no component was found, and in that case
            // machineComponent is left null.
            referenceError = !FindMachineComponent(basePath, CurrentFile, owner, out MachineComponent comp);
            machineComponent = comp;
        }

        #region static referenced gdml cache (MachineComponents must not have this reference change after loading)

        /// <summary>
        /// When a file is given, the missing-file check and the cached load both come before any
        /// search, and the search then runs over the loaded document instead of owner. When no file
        /// is given, the search runs over owner itself. The found node is cloned, so the caller
        /// never holds the cached instance. The method returns false for a missing file, a failed
        /// load or no MachineComponent.
        /// </summary>
        public static bool FindMachineComponent(string basePath, string file, __Node owner, out MachineComponent machineComponent)
        {
            machineComponent = null;
            if (!string.IsNullOrEmpty(file))
            {
                string fullPath = Path.GetFullPath(Path.Combine(basePath, file));
                if (!GdmlFile.Exists(fullPath)) return false;
                GdmlCacheEntryV2 gce = CachedGdmlFile(fullPath);
                if (string.IsNullOrEmpty(gce.error)) owner = gce.gdml; else return false;
            }
            Find<MachineComponent> find = new Find<MachineComponent>();
            if (find.Apply(owner, true)) machineComponent = find.FoundNode.Clone() as MachineComponent; else machineComponent = null;
            return machineComponent != null;
        }

        public struct GdmlCacheEntryV2
        {
            public DateTime lastModified;
            public GDML gdml;
            public string error;
        }

        private static Dictionary<string, GdmlCacheEntryV2> gdmlCache = new Dictionary<string, GdmlCacheEntryV2>();

        public static GdmlCacheEntryV2 CachedGdmlFile(string filename)
        {
            GdmlCacheEntryV2 gce;
            string key = filename.ToLowerInvariant();
            // Only successful loads are stored. A failed load returns an entry carrying the
            // exception message, and the file is tried again on the next call. A version newer
            // than V02_00 or a root that is not GDML counts as a failure.
            if (!gdmlCache.TryGetValue(key, out gce))
            {
                gce = default;
                try
                {
                    gce.gdml = GdmlFile.LoadFromFile(filename, out GdmlVersion ver) as GDML;
                    gce.lastModified = DateTime.UtcNow;
                    if (ver > GdmlVersion.V02_00) throw new ApplicationException();
                    if (gce.gdml == null) throw new ApplicationException();
                    gdmlCache[key] = gce;
                }
                catch (Exception e)
                {
                    gce.error = e.Message;
                    return gce;
                }
            }
            // The entry is a struct, so the caller gets its own copy of the fields, but the gdml
            // reference still points to the shared cached document.
            gce.error = null;
            return gce;
        }

        public void SaveReferencedFile(string baseDir)
        {
            GDML gdml = new GDML();
            Content cont = new Content();
            cont.KeyNode = MachineComponent.Clone() as KeyNode;
            gdml.Content = cont;
            string fileName = Path.Combine(baseDir, CurrentFile);
            GdmlFileInfo gfi = new GdmlFileInfo(fileName);
            GdmlFile.SaveToFile(gdml, gfi, null);
            // This key is built like the lookup key, from the full path.
            string key = Path.GetFullPath(fileName).ToLowerInvariant();
            gdmlCache.Remove(key);
        }

        #endregion

        public override void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            base.WriteNode(xmlWriter, gdmlSaver);
        }
    }
}
