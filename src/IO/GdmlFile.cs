using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using BinarySpaces.SimNCApiBasics;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;
using gdml.Nodes;
using gdml.Nodes.V02_00;
using gdml.Visitors;

namespace gdml.IO
{
	public class GdmlFile
	{
		/// <summary>
		///   Constructor for GdmlFile
		/// </summary>
		private GdmlFile(GdmlVersion version)
		{
			Version = version;
		}

		private static readonly List<ValidationEventArgs> s_errorList = new List<ValidationEventArgs>();

		/// <summary>
		///   GDML version of the loaded file. <seealso cref="GdmlVersion" />
		/// </summary>
		public GdmlVersion Version
		{
			get;
		}

		#region INotifyCollectionChanged implementation

		private void collectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
		}

		#endregion

		/// <summary>
		///   Gets the list of error which occurred during parsing the GDML document.
		/// </summary>
		/// <value>The list of errors.</value>
		public static List<ValidationEventArgs> ErrorList => s_errorList;

		private static string MakeErrorList(List<ValidationEventArgs> errorList)
		{
			var sb = new StringBuilder();
			foreach (ValidationEventArgs e in errorList)
				sb.Append(e.Severity + ": ")
					.AppendLine(e.Message);
			return sb.ToString();
		}

		/// <summary>
		///   Event signals a failed validation of a GDML document.
		/// </summary>
		public static event EventHandler<ValidationFailedEventArgs> ValidationFailed;

		/// <summary>
		///   Called when [validation failed].
		/// </summary>
		/// <param name="errorList">The error list.</param>
		/// <returns></returns>
		private static ValidationFailedResult OnValidationFailed(List<ValidationEventArgs> errorList)
		{
			EventHandler<ValidationFailedEventArgs> handler = ValidationFailed;
			if (handler != null) {
				var ea = new ValidationFailedEventArgs(errorList);
				handler(null, ea);
				// A subscriber accepts the errors by leaving Cancel false. With no subscriber the
				// caller treats validation errors as fatal.
				return (!ea.Cancel) ? ValidationFailedResult.Ignored : ValidationFailedResult.Canceled;
			}
			return ValidationFailedResult.Unhandled;
		}

		private enum ValidationFailedResult
		{
			Canceled,
			Ignored,
			Unhandled
		}

		public class ValidationFailedEventArgs : CancelEventArgs
		{
			public ValidationFailedEventArgs(List<ValidationEventArgs> errorList)
			{
				ErrorList = errorList;
				Errors = GdmlFile.MakeErrorList(errorList);
			}

			/// <summary>
			///   Gets the list of validation errors.
			/// </summary>
			/// <value>The error list.</value>
			public List<ValidationEventArgs> ErrorList
			{
				get;
			}

			/// <summary>
			///   Gets the validation errors as formatted string.
			/// </summary>
			/// <value>The list of validation errors.</value>
			public string Errors
			{
				get;
			}
		}

		#region XMLSchema Resolver

		private class GdmlResolver : XmlResolver
		{
			public GdmlResolver()
			{
			}

			public override System.Net.ICredentials Credentials
			{
				set { }
			}

			/// <summary>
			/// Schema imports are resolved from embedded resources only, never from the network.
			/// The resource name is the file name without its extension, with "xenc-schema"
			/// removed. A name with no matching resource gives a null buffer, and the MemoryStream
			/// constructor throws.
			/// </summary>
			public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
			{
				string schemaName = Path.GetFileNameWithoutExtension(absoluteUri.AbsolutePath)
					.Replace(@"xenc-schema", "");
				return new MemoryStream(Properties.Resources.ResourceManager.GetObject(schemaName) as byte[]);
			}
		}

		#endregion

		/// <summary>
		///   Load a GDML structure from a stream. The return value is a raw GDML-structure.
		/// </summary>
		/// <param name="stream">The stream containing the GDML data.</param>
		/// <returns>The raw parsed GDML data.</returns>
		public static __Node LoadFromStream(Stream stream, out GdmlVersion version)
		{
			var doc = new XmlDocument();

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("gdml", GdmlLibrary.NS_0200);
			nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");

			try
			{
				ReadXmlFromStream(stream, doc);
			}
			catch(Exception exc)
			{
				throw new GdmlException(Properties.Resources.EX_XMLLoadFailed, exc);
			}

			return InternalLoad(ref doc, null, nsmgr, out version);
		}

		public static XmlDocument GetXmlDocument(string path, out XmlNamespaceManager nsmgr, out GdmlVersion version) {
			return GetXmlDocument(new GdmlFileInfo(path), out nsmgr, out version);
		}

		public static XmlDocument GetXmlDocument(GdmlFileInfo gfi, out XmlNamespaceManager nsmgr, out GdmlVersion version)
		{
			var doc = new XmlDocument { PreserveWhitespace = false };

			nsmgr = new XmlNamespaceManager(doc.NameTable);
			nsmgr.AddNamespace("gdml", GdmlLibrary.NS_0200);
			nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
			
			try
			{
				if(gfi.IsFile){
					ReadXmlFromFile(gfi.OriginalPath, doc);
				}
				else if(gfi.IsInArchive) {
					using(ZipFile zf = new ZipFile(gfi.ArchivePath)) {
						int tgtEntryIdx = zf.FindEntry(gfi.PathInArchive, true);
						if(tgtEntryIdx == -1) throw new FileNotFoundException("File not found in the archive", gfi.PathInArchive);
						ReadXmlFromStream(zf.GetInputStream(tgtEntryIdx), doc);
					}
				}
				else {
					// A path that is neither a file nor an archive entry returns null with Unknown
					// version instead of throwing.
					version = GdmlVersion.Unknown;
					return null;
				}
			}
			catch(Exception exc)
			{
				throw new GdmlException(Properties.Resources.EX_XMLLoadFailed + Environment.NewLine + exc.Message, exc);
			}

			// extract GDML version attribute required by GdmlResolver
			XmlNode versionAttr = doc.SelectSingleNode("/gdml/@version");
			// A missing or non-numeric version attribute means the document is not a supported
			// GDML file.
			if(versionAttr == null || !double.TryParse(versionAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
			{
				// no gdml version attribute means unsupported/invalid/no gdml file
				throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion,
					versionAttr == null ? "(null)" : versionAttr.Value));
			}

			// Round half up after scaling by 100 so binary floating-point noise cannot lose a
			// unit, e.g. "2.0" gives 200 and "1.1" gives 110 even if 1.1*100 comes out as
			// 110.00000000000001 or 109.99999999999999.
			uint codedVersion = (uint)Math.Floor(v*100 + .5);

			version = (GdmlVersion) Enum.ToObject(typeof(GdmlVersion), codedVersion);
			return doc;
		}

		public static XmlDocument LoadXmlFromFile(string path, out GdmlVersion version) {
			XmlDocument ret = GetXmlDocument(new GdmlFileInfo(path), out XmlNamespaceManager nsmgr, out version);
			if (ret == null) return null;

			using(MemoryStream mem = new MemoryStream(Properties.Resources.GeometryData_V02_00)) {
				// Schema read errors are ignored here, and Validate below also discards every
				// message, so this method never reports invalid content.
				ret.Schemas.Add(XmlSchema.Read(mem, (s, e) => { }));
			}

			// normal schema
			using(MemoryStream str = new MemoryStream(Properties.Resources.xenc_schema)) {
				ret.Schemas.Add(XmlSchema.Read(str, (s, e) => { }));
			}

			using(MemoryStream str = new MemoryStream(Properties.Resources.xmldsig_core_schema)) {
				ret.Schemas.Add(XmlSchema.Read(str, (s, e) => { }));
			}

			// validate gdml
			ret.Validate((s, e) => { });
			return ret;
		}

		/// <summary>
		///   Load a GDML structure from a file. The return value is a raw GDML-structure.
		/// </summary>
		public static __Node LoadFromFile(string path, out GdmlVersion version) {
			return LoadFromFile(new GdmlFileInfo(path), out version);
		}
					
		/// <summary>
		///   Load a GDML structure from a file. The return value is a raw GDML-structure.
		/// </summary>
		public static __Node LoadFromFile(GdmlFileInfo gfi, out GdmlVersion version)
		{
			XmlNamespaceManager nsmgr;
			XmlDocument doc = GetXmlDocument(gfi, out nsmgr, out version);

			if (doc == null) return null;

			try
			{
				return InternalLoad(ref doc, gfi.OriginalPath, nsmgr, out version);
			}
			catch (GdmlException gx)
			{
				if(!string.IsNullOrEmpty(gx.Message))
					MessageBox.Show(null, gx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
		}

		/// <summary>
		///   Event signals for decryption of gdml of version 1.1 or higher
		/// </summary>
		public static event EventHandler<GDMLCryptEventArgs> DecryptGDML;

		private static __Node InternalLoad(ref XmlDocument gdmlDocument, string fileName, XmlNamespaceManager nsmgr, out GdmlVersion version)
		{
			var versionNode = gdmlDocument.SelectSingleNode("/gdml/@version");
			if(versionNode == null || !double.TryParse(versionNode.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
			{
				// no gdml version attribute means unsupported/invalid/no gdml file
				throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion,
					versionNode == null ? "(null)" : versionNode.Value));
			}

			// Same coding as GetXmlDocument: the version text times 100, rounded half up, e.g.
			// "2.00" gives 200. A value outside the enum gives an undefined member here, which the
			// IsDefined check below rejects.
			uint codedVersion = (uint) Math.Floor(v * 100 + .5);

			version = (GdmlVersion) Enum.ToObject(typeof(GdmlVersion), codedVersion);
			if (!Enum.IsDefined(typeof(GdmlVersion), version))
			{
				// invalid / undefined / unsupported GDML version
				throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion, versionNode.Value));
			}

			gdmlDocument.XmlResolver = new GdmlResolver();
			gdmlDocument.Schemas.XmlResolver = new GdmlResolver();

			// we now have a valid gdml version understood by this application and load the correct schema.
			string schemaName = $"GeometryData_{version}";

			AddSchema(gdmlDocument, null, schemaName);

			// s_errorList is static and shared by every load, so it must be cleared before each
			// Validate. Loads running on several threads at once would mix their errors.
			s_errorList.Clear();
			gdmlDocument.Validate(GdmlValidationEventHandler);

			if(s_errorList.Count > 0)
			{
				var checkErrors = OnValidationFailed(s_errorList);

				switch (checkErrors)
				{
					case ValidationFailedResult.Unhandled:
						throw new GdmlException("Validation failed!" + Environment.NewLine + MakeErrorList(s_errorList));
					case ValidationFailedResult.Canceled:
						// An empty message marks a cancel by the handler. LoadFromFile shows a
						// message box only when the message is not empty, so a cancel fails
						// silently.
						throw new GdmlException("");
				}
			}

			GdmlLoader ldr;
			GDML root;

			// check if encryption is used
			bool isEncrypted = false;
			string fileInfo = null;
			nsmgr.AddNamespace("x", "http://www.w3.org/2001/04/xmlenc#");
			var encryptdata = gdmlDocument.SelectSingleNode("/gdml/x:EncryptedData", nsmgr) as XmlElement;
			if (encryptdata != null)
			{
				// Capture the markup before the decrypt handler rewrites the document in place.
				// This text is what gets stored on the key node as GdmlFileInfo.
				fileInfo = gdmlDocument.OuterXml;

				// Without any subscriber the encrypted content cannot be read, so loading stops
				// here instead of validating ciphertext.
				if (DecryptGDML == null) throw new GdmlException(
					Properties.Resources.ERROR_NoDecrypt);    // no encryption event subscribers registered to decrypt the file

				// NOTE: decrytion done here... GDML file loaded into memory, but is indeed encrypted...
				DecryptGDML(null, new GDMLCryptEventArgs(gdmlDocument, fileName));

				// we need to validate the file again after decryption
				s_errorList.Clear();
				// The decrypted elements were not seen by the first validation, so they are
				// checked again under the same rules.
				gdmlDocument.Validate(GdmlValidationEventHandler);

				if (s_errorList.Count > 0)
				{
					var checkErrors = OnValidationFailed(s_errorList);

					switch (checkErrors)
					{
						case ValidationFailedResult.Unhandled:
							throw new GdmlException("Validation failed!" + Environment.NewLine + MakeErrorList(s_errorList));
						case ValidationFailedResult.Canceled:
							throw new GdmlException("");
					}
				}

				isEncrypted = true;
			}

			// depending on the used GDML version, use the corresponding loader
			ldr = new GdmlLoader(version);
			root = ldr.ReadNode(gdmlDocument.DocumentElement, null, ldr.RootType) as GDML;

			if(root == null) {
				throw new GdmlException(string.Format(Properties.Resources.EX_InvalidVersion, versionNode.Value));
			}

			var find = new Find<KeyNode>();
			if(!find.Apply(root, true))
				return root;
			var keyNode = find.FoundNode;

			(keyNode.GetType().GetProperty("GdmlFileEncrypted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new InvalidCastException()).SetValue(keyNode, isEncrypted, null);
			(keyNode.GetType().GetProperty("IsGDMLReadFromFile", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new InvalidCastException()).SetValue(keyNode, fileName != null, null);

			if(!isEncrypted)
			{
				return root;
			}

			// if we got here then it means that our root node was already recreated by defaults from the file, but content is not satisfying...: Keep that in mind!
			ApplyOverrides(root);

			(keyNode.GetType().GetProperty("GdmlFileInfo", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new InvalidCastException()).SetValue(keyNode, Encoding.UTF8.GetBytes(fileInfo), null);

			return root;
		}

		private static void SetValue(__Node node, string propertyName, object value) {
			Type type = node.GetType();
			Dictionary<string, PropertyInfo> pis;
			// Lookups are cached per node type and property name in the shared piMap. A property
			// that does not exist is cached as null, and setting it is then skipped.
			if(!GdmlLibrary.piMap.TryGetValue(type, out pis))
				GdmlLibrary.piMap[type] = pis = new Dictionary<string, PropertyInfo>();
			PropertyInfo pi;
			if(!pis.TryGetValue(propertyName, out pi))
				pis[propertyName] = pi = type.GetProperty(propertyName);

			pi?.SetValue(node, value);
		}

		private static void ApplyOverrides(GDML rootNode) {
			MachineDefinition machine = rootNode.Content.KeyNode as MachineDefinition;
			if(machine == null) return;

			Overrides overrides = rootNode.Content.GdmlInfo.MachineInfo.Overrides;
			if(overrides == null) rootNode.Content.GdmlInfo.MachineInfo.Overrides = overrides = new Overrides();

			// Copy the existing changes before clearing, because the list is rebuilt below and the
			// saved values are reapplied from this copy.
			var originalPropertyChanges = overrides.PropertyChanges.ToArray();
			overrides.PropertyChanges.Clear();

			FindByName findEditable = new FindByName();
			if(findEditable.Apply(machine, "alwaysEditable", true, true, true)) {		// returns alwaysEditable properties on nodes
				foreach(__Node n in findEditable.FoundNodes) {
					string fullNodeName = n.FullNodeName;
					Type type = n.GetType();

					foreach(string propertyName in n.AlwaysEditable) {
						Dictionary<string, PropertyInfo> pis;
						if (!GdmlLibrary.piMap.TryGetValue(type, out pis))
							GdmlLibrary.piMap[type] = pis = new Dictionary<string, PropertyInfo>();
						PropertyInfo pi;
						if (!pis.TryGetValue(propertyName, out pi))
							pis[propertyName] = pi = type.GetProperty(propertyName);
						
						if(pi == null) continue;
						// Each alwaysEditable property gets an entry whose Value and OriginalValue
						// both start at its current value. Properties of other types are skipped,
						// except a Transformation property holding null.
						switch(pi.GetValue(n)) {
							case double dblVal:
								overrides.PropertyChanges.Add(new DoublePropertyChange {
									NodeName = fullNodeName,
									PropertyName = propertyName,
									Value = dblVal, OriginalValue = dblVal
								});
								break;
							case int intVal:
								overrides.PropertyChanges.Add(new IntPropertyChange {
									NodeName = fullNodeName,
									PropertyName = propertyName,
									Value = intVal, OriginalValue = intVal
								});
								break;
							case SVector3 vecVal:
								overrides.PropertyChanges.Add(new VectorPropertyChange {
									NodeName = fullNodeName,
									PropertyName = propertyName,
									Value = vecVal, OriginalValue = vecVal
								});
								break;
							case bool boolVal:
								overrides.PropertyChanges.Add(new BoolPropertyChange {
									NodeName = fullNodeName,
									PropertyName = propertyName,
									Value = boolVal, OriginalValue = boolVal
								});
								break;
							case gdml.Nodes.V01_00.Transformation transfVal:
								overrides.PropertyChanges.Add(new TransformationPropertyChange {
									NodeName = fullNodeName,
									PropertyName = propertyName,
									Transformation = transfVal, OriginalTransformation = transfVal
								});
								break;
							default:
								if(pi.PropertyType == typeof(gdml.Nodes.V01_00.Transformation)) {
									overrides.PropertyChanges.Add(new TransformationPropertyChange {NodeName = fullNodeName, PropertyName = propertyName, Transformation = null});
								}
								break;
						}
					}
				}
			}

			var findNode = new Find<__Node>();
			// reassign override values (it may NOT auto-assign right after loading from GDML file but before ApplyOverrides gets called)
			foreach(_PropertyChange savedChange in originalPropertyChanges) {
				if(findNode.Apply(machine, "name", savedChange.NodeName, false)) {
					// If the rebuilt list holds a change for the same node and property, that
					// value replaces the one from the file. The node is then set and flagged with
					// EncryptionOverride.
					var rebuiltChange = overrides.PropertyChanges.FirstOrDefault(pc => pc.NodeName == savedChange.FullNodeName && pc.PropertyName == savedChange.PropertyName);
					// property change that actually was overriden
					if(rebuiltChange != null)
						savedChange.ValueAsObject = rebuiltChange.ValueAsObject;

					string name = savedChange.PropertyName;

					SetValue(findNode.FoundNode, name, savedChange.ValueAsObject);
					// A change to Technology is mirrored onto settingtype with the same value.
					if(name == "Technology") SetValue(findNode.FoundNode, "settingtype", savedChange.ValueAsObject);
					findNode.FoundNode.EncryptionOverride = true;
				}
			}
		}

		private static void AddSchema(XmlDocument gdmlDocument, string targetNamespace, string xsdName)
		{
			using(var schemaStream = new MemoryStream(Properties.Resources.ResourceManager.GetObject(xsdName) as byte[])) {
				using(var schemaReader = XmlReader.Create(schemaStream, GdmlReaderSettings))
					gdmlDocument.Schemas.Add(targetNamespace, schemaReader);
			}
		}

		private static void GdmlValidationEventHandler(object sender, ValidationEventArgs e)
		{
			s_errorList.Add(e);
		}

		private static void ReadXmlFromFile(string path, XmlDocument doc)
		{
			// A packed file starts with a known header line. Its compressed body begins right
			// after headerPackedData, so it is read through BZip2.
			var hasHeader = false;
			using(TextReader tr = new StreamReader(path, Encoding.UTF8)) {
				string line = tr.ReadLine();
				hasHeader = (line == GdmlIO.headerPackedLine);
			}

			Stream gmlStream = File.OpenRead(path);
			try {
				if(hasHeader) {
					gmlStream.Seek(GdmlIO.headerPackedData.Length, SeekOrigin.Begin);
					gmlStream = new BZip2InputStream(gmlStream){ IsStreamOwner = true };
				}
				doc.Load(XmlReader.Create(gmlStream, GdmlReaderSettings));
			}
			finally {
				gmlStream.Close();
			}
		}

		private static void ReadXmlFromStream(Stream stream, XmlDocument doc)
		{
			// Peeking at the header needs a seekable stream to rewind. A non-seekable stream is
			// always parsed as plain XML, so packed data in it cannot be read.
			if(stream.CanSeek) {
				// Disposing this reader also disposes the stream, so the document must be loaded
				// inside the using block.
				using(TextReader tr = new StreamReader(stream, Encoding.UTF8)) {
					string header = tr.ReadLine();
					if(header == GdmlIO.headerPackedLine) {
						stream.Seek(GdmlIO.headerPackedData.Length, SeekOrigin.Begin);
						stream = new BZip2InputStream(stream) { IsStreamOwner = true };
					} else
						stream.Seek(0, SeekOrigin.Begin);	// if no gdml-packer header present, set stream cursor to beginning of the stream
					doc.Load(XmlReader.Create(stream, GdmlReaderSettings));
				}
			} else {
				doc.Load(XmlReader.Create(stream, GdmlReaderSettings));
			}
		}

		/// <summary>
		/// A new settings object on each call. CloseInput makes every reader close the stream it
		/// was given.
		/// </summary>
		private static XmlReaderSettings GdmlReaderSettings => new XmlReaderSettings {
			CloseInput = true, IgnoreComments = true, IgnoreProcessingInstructions = true, IgnoreWhitespace = true,
			ValidationFlags = XmlSchemaValidationFlags.None | XmlSchemaValidationFlags.ReportValidationWarnings
		};

		private class MemoryDataSource : IStaticDataSource, IDisposable
		{
			private readonly MemoryStream mem;

			public MemoryDataSource(byte[] buffer, int size)
			{
				mem = new MemoryStream(buffer, 0, size);
			}

			~MemoryDataSource()
			{
				Dispose(false);
			}

			public Stream GetSource()
			{
				return mem;
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			private void Dispose(bool disposing)
			{
				if (disposing)
				{
					mem?.Dispose();
				}
			}

		}

		#region SaveToStream
		public static void SaveToStream(gdml.Nodes.V01_00.GDML gdml, Stream output)
		{
			var saver = new GdmlSaver(gdml);
			saver.SaveToStream(output);
		}

		public static void SaveToStream(gdml.Nodes.V02_00.GDML gdml, Stream output)
		{
			var saver = new GdmlSaver(gdml);
			saver.SaveToStream(output);
		}

		public static void SaveToStream(Dictionary<string, gdml.Nodes.V02_00.GDML> dict, Stream output) {
			// A single document is written as plain XML. Two or more, or none, are written as a
			// zip with one entry per dictionary key.
			if(dict.Count == 1) {
				var en = dict.Values.GetEnumerator();
				en.MoveNext();
				var saver = new GdmlSaver(en.Current);
				saver.SaveToStream(output);
			}
			else {
				var zipStream = new ZipOutputStream(output);
				
				// add each content file representing machine or module
				foreach(string fn in dict.Keys) {
					var saver = new GdmlSaver(dict[fn]);
					ZipEntry entry = new ZipEntry(fn);
					zipStream.PutNextEntry(entry);
					saver.SaveToStream(zipStream);
				}

				if(dict.Count > 0) zipStream.CloseEntry();
				zipStream.Close();
			}
		}

		#endregion

		#region SaveToFile

		public static void SaveToFile(gdml.Nodes.V02_00.GDML gdml, GdmlFileInfo gfi, IDictionary<Type, GDMLWriteHook> hooks = null)
		{
			var saver = new GdmlSaver(gdml, hooks);

			if(gfi.IsFile) {
				using(FileStream fs = File.Open(gfi.OriginalPath, FileMode.Create, FileAccess.Write))
					saver.SaveToStream(fs);
			}
			else if(gfi.IsInArchive) {
				ZipFile gdmlArchive;
				if(File.Exists(gfi.ArchivePath))
					gdmlArchive = new ZipFile(gfi.ArchivePath);
				else {
					gdmlArchive = ZipFile.Create(gfi.ArchivePath);
				}

				using(gdmlArchive) {
					gdmlArchive.BeginUpdate();

					var ze = gdmlArchive.GetEntry(gfi.PathInArchive);
					// Any existing entry at the same path is removed first, so the archive holds a
					// single copy after the commit.
					if(ze != null) gdmlArchive.Delete(ze);
					
					var ms = new MemoryStream();

					saver.SaveToStream(ms);

					// Position is taken as the length written before the stream is closed.
					// GetBuffer still works after Close, and only the first size bytes are valid.
					var size = (int)ms.Position;

					ms.Close();

					var ds = new MemoryDataSource(ms.GetBuffer(), size);
					gdmlArchive.Add(ds, gfi.PathInArchive);
					gdmlArchive.CommitUpdate();
				}

			}
		}

		private static XmlWriterSettings GdmlWriterSettings => new XmlWriterSettings {
			CloseOutput = true, Encoding = Encoding.UTF8, Indent = true, NamespaceHandling = NamespaceHandling.OmitDuplicates
		};
		#endregion

		/// <summary>
		///   Checks wether a certain path relative to a gdml-path exists. If it is a container (e.g. gzipped gdml file) internal structure is checked as well.
		/// </summary>
		/// <param name="path">Path to resouce. Build relative and working with mixed path separators.</param>
		/// <returns>True if resource exists, else False.</returns>
		public static bool Exists(string path)
		{
			// Walk the path one component at a time. The first component that is not a directory
			// must be an existing zip file, and the rest of the path is looked up inside it using
			// '/' separators.
			string[] components = path.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			// An absolute path keeps its leading separator, or it would be tested as relative.
			if(components.Length > 0 && path.StartsWith(Path.DirectorySeparatorChar.ToString()))
				components[0] = Path.DirectorySeparatorChar + components[0];

			for(int n = 0; n < components.Length; n++) {
				string dir = string.Join(Path.DirectorySeparatorChar.ToString(), components.Take(n + 1));

				// directory does not exist, but might be an archive - for the moment we just ignore checking 
				// the archive, because a file inside the archive must not have a subdirectory structure
				if(!Directory.Exists(dir)) {
					if(File.Exists(dir)) {
						using(FileStream fs = File.OpenRead(dir)) {
							using(BinaryReader br = new BinaryReader(fs)) {
								uint magic = br.ReadUInt32();

								// not a PK zip archive: it exists when it is the resource itself
								if(magic != ZipConstants.LocalHeaderSignature) {
									return n == components.Length - 1;
								}

								// a PK archive
								string rem = string.Join(Path.DirectorySeparatorChar.ToString(), components.Where((s, i) => i > n));
								fs.Seek(0, SeekOrigin.Begin);
								using(ZipFile zArchive = new ZipFile(fs)) {
									return zArchive.FindEntry(rem.Replace('\\', '/'), true) != -1;
								}
							}
						}
					}
					// not an existing directory, not an existing file - who needs this?
					return false;
				}
			}
			// Reached when every component is a directory, so a plain directory path counts as not
			// existing.
			return false;
		}
	}
}
