using System;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;
using gdml.Attributes;
using gdml.IO;
using NET=System.Diagnostics;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// A reference to a machine component that is either part of the root or '*.gdml' file.
	/// </summary>
	/// <remarks>
	/// This section describes the GDML object <see cref="gdml.ComponentReference">ComponentReference</see>.
	/// </remarks>
	[Serializable]
	public class ComponentReference : _Node, _ChildNode, gdml.IO.ICustomXMLWrite, IUniqueId
	{

		/// <summary>
		/// ID of this module.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="id" use="required"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute(Use = Use.Required)]
		private string id = "";

		/// <summary>
		/// Referenced GDML file.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="referencedFile" default=""&gt;</b><br />
		/// </remarks>
		[GDMLAttribute("", Use = Use.Optional)]
		private string referencedFile = null;

		/// <summary>
		/// Referenced Machine component.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="referencedComponent" use="required"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute("", Use = Use.Optional)]
		private string referencedComponent = null;
                
		/// <summary>
		/// referenced engine file.
		/// </summary>
		private string currentFile = null;
                
		/// <summary>
		/// referenced machine interface component within current file.
		/// </summary>
		private string currentComponent = null;

		/// <summary>
		/// Here the link is made from a target Machine description to a MachineComponent that may or may not be in another file.
		/// The auto generated contents of a searched for MachineComponent are copied here, so this chunk of data is not marked as [Serializable]
		/// as it is not assigned in the GDML Object tree prior to gdml-writing.
		/// </summary>
		protected MachineComponent machineComponent = null;


		/// <summary>
		/// default constructor
		/// </summary>
		public ComponentReference()
		{
                        // Every new reference gets an id from its NodeID, formatted as 32 hex
                        // digits without dashes.
                        this.MakeIDUnique();
                        referencedFile = null;
                        referencedComponent = null;
		        currentFile = null;
		        currentComponent = null;
		        machineComponent = null;
		}

		/// <summary>
		/// One loaded external file; error is set when loading failed.
		/// </summary>
		public struct GdmlCacheEntryV1
		{
			public DateTime lastModified;
			public GDML gdml;
			public string error;
		}
				
		/// <summary>
		/// Shared by all instances and keyed by full path; entries are never removed or checked
		/// against lastModified.
		/// </summary>
		private static Dictionary<string, GdmlCacheEntryV1> gdmlCache = new Dictionary<string, GdmlCacheEntryV1>();


		/// <summary>
		/// copy constructor
		/// </summary>
		public override object Clone()
		{
			ComponentReference copy = base.Clone() as ComponentReference;
			copy.id = id;
			copy.referencedFile = referencedFile;
			copy.referencedComponent = referencedComponent;
			copy.currentFile = currentFile;
			copy.currentComponent = currentComponent;
			// The found component is cloned too, so copies do not share it.
			copy.machineComponent = SafeClone(machineComponent);
			return copy;
		}

		/// <summary>
		/// Get the GDML version this class refers to.
		/// </summary>
		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		/// <summary>
		/// assignment operator.
		/// </summary>
		/// <param name="node">node</param>
		/// <param name="useVersion">gdml version</param>
		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			ComponentReference source = node as ComponentReference;
			id = source.id;
			referencedFile = source.referencedFile;
			referencedComponent = source.referencedComponent;
			currentFile = source.currentFile;
			currentComponent = source.currentComponent;
			// Uses the property so the converted component replaces the current one.
			MachineComponent = Convert(useVersion, source.MachineComponent);
			base.FillMembersFrom(node, useVersion);
		}

		/// <summary>
		/// accept operation.
		/// </summary>
		/// <param name="v">Visitor that knows how to interact with this node</param>
		public override void Accept(Visitors.VisitorBase v)
		{
			v.VisitComponentReference(this);
		}

		/// <summary>
		/// child operation.
		/// </summary>
		/// <param name="v">Our child's Visitor that knows how to interact with our child node</param>
		public override void VisitChildren(Visitors.VisitorBase v)
		{
			// Only the child of the resolved component is visited, not the component itself.
			if (MachineComponent != null)
			{
				if (MachineComponent.Child != null) MachineComponent.Child.Accept(v);
			}
		}

		/// <summary>
		/// ID of this module.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="id" use="required"&gt;</b><br />
		/// </remarks>
		public string Id
		{
			get { return id; }
			set
			{
                                // The id must be an NCName; the false argument is passed for the
                                // id and true for referencedComponent.
                                if (!MatchNCName(value, false))
                                {
                                    throw new ArgumentException();
                                }
				id = value;
			}
		}

		/// <summary>
		/// Referenced GDML file with "referencedComponent"
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="referencedFile" default=""&gt;</b><br />
		/// </remarks>
		public string ReferencedFile
		{
			get { return referencedFile; }
			set
			{
				referencedFile = value;
			}
		}        

		/// <summary>
		/// Referenced Machine component in "referencedFile".
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="referencedComponent" use="required"&gt;</b><br />
		/// </remarks>
		public virtual string ReferencedComponent
		{
			get { return referencedComponent; }
			set
			{
                                if (!MatchNCName(value, true))
                                {
                                    throw new ArgumentException();
                                }
				if (value != referencedComponent)
				{
					referencedComponent = value;
				}
			}
		}
                
		/// <summary>
		/// last file type reference (don't write!)
		/// </summary>
		public virtual string CurrentFile
		{
			get { return currentFile; }
			internal set { currentFile = value;	 }
		}

		/// <summary>
		/// last MachineComponent reference (don't write!)
		/// </summary>
		public virtual string CurrentComponent
		{
			get { return currentComponent; }
			internal set { currentComponent = value; }
		}

		/// <summary>
		/// Make ID unique for potential ID-Module changes.
		/// </summary>
		public void MakeIDUnique()
		{
                        // Ids made here depend only on NodeID, so they differ wherever NodeID
                        // does.
                        id = string.Format("{0:N}", NodeID);
		}

		/// <summary>
		/// Referenced Machine component.
		/// </summary>
		public MachineComponent MachineComponent
		{
			get { return machineComponent; }
			internal set { machineComponent = value; }
		}


		/// <summary>
		/// write operation for gdml data
		/// </summary>
		public virtual void WriteNode(System.Xml.XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			EventHandler<WriteDefaultEventArgs> writeDefaults = WriteDefault;
			WriteDefaultEventArgs args = new WriteDefaultEventArgs(xmlWriter, gdmlSaver);

			// When exporting, the referenced component's child is written in place of the link;
			// otherwise the link itself is written.
			if (gdmlSaver.IsExporting)
			{
				if (machineComponent != null)
				{
					if (machineComponent.Child != null)
					{
						if (writeDefaults != null) writeDefaults(machineComponent.Child, args);
					}
				}
			}
			else
			{
				if (writeDefaults != null) writeDefaults(this, args);
			}
		}

		/// <summary>
		/// Internal call back to decompose a ComponentReference that holds (machine) component information from foreign files.
		/// </summary>
		/// <remarks>
		///  supplied by GDML when opening the file
		/// </remarks>
		public event EventHandler<WriteDefaultEventArgs> WriteDefault;

		/// <summary>
		/// what used to be OnWriteDefault
		/// </summary>
		protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			EventHandler<WriteDefaultEventArgs> writeDefaults = WriteDefault;
			if (writeDefaults != null) writeDefaults(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
		}

		/// <summary>
		/// Did our reference to the file exist and did it contain an accurate reference to it's contained component name or not.
		/// </summary>
		public bool ReferenceError
		{
			/// <returns>true: we had a fatal problem with loading the file.</returns>
			get { return referenceError; }
		}
		protected bool referenceError = false;

		/// <summary>
		/// called to ensure all references are set correctly.
		/// </summary>
		/// <param name="owner">Our host for searching for our file reference.</param>
		/// <param name="basePath">basepath to combine with document's relative reference.</param>
                internal virtual void Reload(string basePath, __Node owner)
                {
		        // The old component is dropped first, so a failed lookup leaves it null.
		        if (machineComponent != null)
		        {
		            machineComponent = null;
		        }
		        // The lookup uses currentFile and currentComponent, not the written referenced
		        // values.
		        referenceError = !FindMachineComponent(basePath, currentFile, currentComponent, owner, out machineComponent);
		}


		/// <summary>
		/// Look up referenced GDML file, details see ComponentReference::FindMachineComponent.
		/// </summary>
		/// <returns>true on success, else false</returns>
		public static bool FindMachineComponent(
			string basePath,				// search basePath
			string file,                    // current ComponentReference file
			string component,				// current ComponentReference component
			__Node owner,					// document to search in for file
			out MachineComponent machineComponent	// holds component referenced after success
		)
		{
			machineComponent = null;
			// With no file the search stays in the given owner; with a file the owner is swapped
			// for the loaded external document.
			if (!string.IsNullOrEmpty(file))
			{
			    // Relative paths are resolved against basePath and normalised, so the same file
			    // always hits the same cache key.
			    string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, file));
			    if (!GdmlFile.Exists(fullPath)) return false;
			    var cachedFile = CachedGdmlFile(fullPath);
			    if (string.IsNullOrEmpty(cachedFile.error))
			    {
			        owner = cachedFile.gdml;
			    }
			    else return false;
			}
			//now owner refers to that external file if external
			var find = new Visitors.Find<MachineComponent>();
			// Matches a MachineComponent whose Id equals the component name.
			if (!find.Apply(owner, "Id", component, false)) return false;
			// A clone is returned so changes never reach the cached document.
			machineComponent = find.FoundNode.Clone() as MachineComponent;
			return true;
		}

		/// <summary>
		/// Used by FindMachineComponent to return external files.
		/// </summary>
		public static GdmlCacheEntryV1 CachedGdmlFile(string filename)
		{
			GdmlCacheEntryV1 result;
			// Only successful loads are stored, so a failed file is tried again on each call.
			if (!gdmlCache.TryGetValue(filename, out result))
			{
				result = new GdmlCacheEntryV1();
				// not found in cache: load the file
				try
				{
					GdmlVersion gdmlVersion;
					result.gdml = GdmlFile.LoadFromFile(filename, out gdmlVersion) as GDML;
                                        result.lastModified = DateTime.UtcNow;
					// Anything other than a V01_00 GDML document is treated as an error.
					if (gdmlVersion != GdmlVersion.V01_00 || result.gdml == null)
						throw new ApplicationException();
					gdmlCache[filename] = result;
				}
				catch (Exception ex)
				{
					result.error = ex.Message;
					return result;
				}
			}
			// A cached entry is a struct copy, so clearing error here does not change the cache.
			result.error = null;
			return result;
		}

	}



}
