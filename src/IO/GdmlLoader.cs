/*
 * Loads a GDML file, plain or bzip2-packed, into an XmlDocument validated against embedded
 * schemas, then builds a tree of __Node objects from it by reflection. The constructor fixes an
 * ordered list of C# namespaces that turns element names into classes. ReadNode creates each node
 * and either lets a node implementing ICustomXMLRead read itself or fills its fields from
 * attributes, child elements and inner text in ReadNodeInternal, recursing for child nodes. GDML
 * and FileName stay null until LoadFromFile has run.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Reflection;
using gdml.Nodes;
using ICSharpCode.SharpZipLib.BZip2;
using gdml.Attributes;

namespace gdml.IO
{
    public class GdmlLoader : GdmlIO
    {
        #region Private Members
        private XmlDocument document;
        private __Node gdmlNode;
        private string fileName;
        private bool isPacked;
        private List<string> namespaceStack = new List<string>();
        private XmlNamespaceManager nsmgr;
        #endregion

        #region Constructor
        public GdmlLoader(GdmlVersion version)
            : base(version)
        {
            // This builds the namespace stack based on the version of the GDML being loaded in,
            // newest version first, down to the requested version.
            var vers = new List<GdmlVersion>((GdmlVersion[])Enum.GetValues(typeof(GdmlVersion)));
            // Versions are searched newest first, only those at or below the requested one, and
            // gdml.Nodes.S always last. For a V02_00 loader the list starts with
            // gdml.Nodes.V02_00, has lower versions such as V01_00 next and ends with
            // gdml.Nodes.S, so a class in a newer namespace shadows one of the same name further
            // down.
            vers.Sort(); vers.Reverse();
            foreach (var v in vers) if (v <= version) namespaceStack.Add("gdml.Nodes." + v.ToString());
            namespaceStack.Add("gdml.Nodes.S");
            
            // The document and the namespace manager share one name table.
            var nameTable = new NameTable();
            document = new XmlDocument(nameTable);
            nsmgr = new XmlNamespaceManager(nameTable);
            // These are the W3C XML Encryption and XML Signature namespaces, the same two whose
            // schemas Settings adds.
            nsmgr.AddNamespace("xenc", @"http://www.w3.org/2001/04/xmlenc#");
            nsmgr.AddNamespace("ds", @"http://www.w3.org/2000/09/xmldsig#");
        }
        #endregion

        #region Properties
        public __Node GDML
        {
            get { return gdmlNode; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public bool IsPacked
        {
            get { return isPacked; }
        }

        public XmlNamespaceManager Nsmgr
        {
            get { return nsmgr; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// New settings are built on every access, re-reading the embedded schemas: V01_00 uses its
        /// own schema and every other version the V02_00 one.
        /// </summary>
        private XmlReaderSettings Settings
        {
            get
            {
                var schemaReaderSettings = new XmlReaderSettings();
                // DTD parsing applies only to reading the schemas themselves, so a schema carrying
                // a DOCTYPE can be read.
                schemaReaderSettings.DtdProcessing = DtdProcessing.Parse;
                System.IO.Stream schemaStream;
                // The schemas are loaded from embedded resources.
                if (Version == GdmlVersion.V01_00)
                    schemaStream = new System.IO.MemoryStream(gdml.Properties.Resources.GeometryData_V01_00); 
                else
                    schemaStream = new System.IO.MemoryStream(gdml.Properties.Resources.GeometryData_V02_00); 


                var schema = XmlReader.Create(schemaStream, schemaReaderSettings);
                var encryptionSchema = XmlReader.Create(new System.IO.MemoryStream(gdml.Properties.Resources.xenc_schema), schemaReaderSettings);
                var signatureSchema = XmlReader.Create(new System.IO.MemoryStream(gdml.Properties.Resources.xmldsig_core_schema), schemaReaderSettings);
                // CloseInput makes closing the document reader also close its stream.
                var readerSettings = new XmlReaderSettings()
                {
                    CheckCharacters = true,
                    CloseInput = true,
                    ConformanceLevel = ConformanceLevel.Document,
                    IgnoreComments = true,
                    IgnoreProcessingInstructions = true,
                    IgnoreWhitespace = true
                };
                // A null target namespace takes the one declared inside the schema.
                readerSettings.Schemas.Add(null, schema);

                readerSettings.Schemas.Add(@"http://www.w3.org/2001/04/xmlenc#", encryptionSchema);
                readerSettings.Schemas.Add(@"http://www.w3.org/2000/09/xmldsig#", signatureSchema);
               // With a handler attached, validation problems go to OnValidationEvent instead of
               // being thrown, so loading carries on past invalid content.
               readerSettings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(OnValidationEvent);
                // ProcessIdentityConstraints enforces key, keyref and unique rules;
                // AllowXmlAttributes lets xml: attributes through undeclared.
                readerSettings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings | XmlSchemaValidationFlags.ProcessIdentityConstraints | XmlSchemaValidationFlags.AllowXmlAttributes;
                readerSettings.ValidationType = ValidationType.Schema;
                return readerSettings;
            }
        }
        public void LoadFromFile(string path)
        {
            using (var sReader = new StreamReader(path, Encoding.UTF8))
            {
                // Only the first line is read, to test for the packed marker; the file is opened
                // again below for the real load.
                var firstLine = sReader.ReadLine();
                sReader.Close();
                isPacked = firstLine == headerPackedLine;

                XmlReader reader = null;
                MemoryStream ms = null;
                FileStream fs = null;
                try
                {
                    if (isPacked)
                    {
                        fs = File.Open(path, FileMode.Open, FileAccess.Read);
                        // Skipping exactly the marker and newline bytes puts the stream at the
                        // start of the bzip2 data.
                        fs.Seek(GdmlIO.headerPackedData.Length, SeekOrigin.Begin);
                        ms = new MemoryStream();
                        // The whole decompressed XML is copied into memory in 40 KB chunks and
                        // rewound before parsing.
                        using (var bz2 = new BZip2InputStream(fs))
                        {
                            byte[] ba = new byte[1024 * 40]; //40k
                            int nRead;
                            while ((nRead = bz2.Read(ba, 0, ba.Length)) != 0)
                            {
                                ms.Write(ba, 0, nRead);
                            }
                        }
                        fs.Close();
                        ms.Seek(0, SeekOrigin.Begin);
                        reader = XmlReader.Create(ms, Settings);
                    }
                    else
                    {
                        reader = XmlReader.Create(path, Settings);
                    }
                    // Loading through the validating reader attaches schema information to
                    // elements, which GetCSName relies on.
                    document.Load(reader);
                }
                finally
                {
                    // Runs whether or not Load threw; ms may already be closed through CloseInput,
                    // and closing it again does nothing.
                    if (reader != null)
                    {
                        reader.Close();
                        reader = null;
                    }
                    if (ms != null)
                    {
                        ms.Close();
                        ms = null;
                    }
                    if (fs != null)
                    {
                        fs.Close();
                        fs = null;
                    }
                }
                // fileName is assigned inside the argument, and the root is read within a PushDir
                // scope for the file's directory; a null type name lets the element choose its
                // class.
                using (PushDir dir = new PushDir(Path.GetDirectoryName(fileName = path)))
                {
                    gdmlNode = ReadNode(document.DocumentElement, null, RootType);
                }
            }
        }
        #endregion
        /// <summary>
        /// Only errors are shown, as a message box with the message, line and position, captioned
        /// with the exception type; warnings are dropped.
        /// </summary>
        private void OnValidationEvent(Object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Error)
            {
                System.Windows.Forms.MessageBox.Show(
                    e.Exception.Message + "\r\n(line:"+e.Exception.LineNumber+", pos:"+e.Exception.LinePosition+")",
                    e.Exception.GetType().Name
                    );
            }
        }
        #region Private Helpers 

        public __Node ReadNode(XmlElement xmlElement, string nodeTypeName, System.Type returnType)
        {
            return ReadNode(xmlElement, nodeTypeName, returnType, false);
        }
        /// <summary>
        /// A TypeLoadException is thrown when no namespace holds the type; ex is set, and the
        /// result is null, only when the type is not a __Node.
        /// </summary>
        private __Node ActivateNode(XmlElement xmlElement, string nodeTypeName, out Exception ex)
        {
            ex = null;
            // An explicit type name wins over the element's own class name.
            string typeName = nodeTypeName ?? GetCSName(xmlElement);
            Type type = null;
            foreach (string namespaceName in namespaceStack)
            {
                // The first namespace in list order that defines the name wins, looked up in the
                // assembly that called this method.
                type = System.Reflection.Assembly.GetCallingAssembly().GetType(namespaceName + "." + typeName, false);
                if (type != null) break;
            }

            // A class that is not a __Node is still instantiated, but the as-cast yields null and
            // ReadNode throws ex.
            if (type != null && !typeof(__Node).IsAssignableFrom(type)) ex = new InvalidCastException(typeName);
            if (type == null) throw new TypeLoadException(typeName);
            else return System.Activator.CreateInstance(type) as __Node;
        }
        /// <summary>
        /// An appinfo annotation with source CSName on the element's schema declaration supplies
        /// the class name from its first markup node; otherwise the element name is used as is.
        /// </summary>
        private string GetCSName(XmlElement xmlElement)
        {
            // This is so customized classes will be instansiated here:)
            XmlSchemaAnnotation annotation = xmlElement.SchemaInfo.SchemaElement?.Annotation;
            if (annotation != null)
            {
                foreach (var item in annotation.Items)
                    if (item is XmlSchemaAppInfo appInfo)
                        if (appInfo.Source == "CSName")
                            return appInfo.Markup[0].InnerText;
            }
            return xmlElement.Name;
        }

        private __Node ReadNode(XmlElement xmlElement, string nodeTypeName, System.Type returnType, bool internalOnly)
        {

            Exception ex;
            __Node node = ActivateNode(xmlElement, nodeTypeName, out ex);
            if (node == null)
                throw ex;
            // A custom reader handles its own element; if it raises ReadDefault while running,
            // ReadNodeInternal fills the node the default way. The handler is removed once the
            // custom read returns.
            if (!internalOnly && node is ICustomXMLRead custom)
            {
				custom.ReadDefault += new EventHandler<ReadDefaultEventArgs>(custom_ReadDefault);
                custom.ReadNode(xmlElement, this);
                custom.ReadDefault -= custom_ReadDefault;
                return node;
            }
            return ReadNodeInternal(xmlElement, node);
        }

        private void custom_ReadDefault(object sender, ReadDefaultEventArgs e)
        {
            // The sender is the node to fill; ReadNodeInternal runs on it directly, so the custom
            // reader is not entered again.
            ReadNodeInternal(e.XmlElement, sender as __Node);

        }
        /// <summary>
        /// Three passes fill the fields, attributes, then child elements, then inner text; each
        /// pass removes the fields it handles, and fields without any GDML attribute stay
        /// unchanged.
        /// </summary>
        private __Node ReadNodeInternal(XmlElement xmlElement, __Node node)
        {
            Type ntype = node.GetType();
            List<FieldInfo> fields = new List<FieldInfo>();
            List<string> prohibited = new List<string>();
            List<XmlElement> childElements = new List<XmlElement>();
            // Walks from the node's class up to object; a Use.Prohibited override on a class drops
            // fields of that name from it and all its base classes, since the prohibited list only
            // grows.
            for (Type type = ntype; type != typeof(object); type = type.BaseType)
            {
                object[] overrides = type.GetCustomAttributes(typeof(GDMLAttributeOverrideAttribute), false);
                foreach (GDMLAttributeOverrideAttribute attributeOverride in overrides)
                {
                    if (attributeOverride.Use == Use.Prohibited)
                    {
                        prohibited.Add(attributeOverride.FieldName);
                    }
                }
                FieldInfo[] fi = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (FieldInfo f in fi)
                {
                    if (!prohibited.Contains(f.Name))
                    {
                        fields.Add(f);
                    }
                }
            }

            foreach (FieldInfo f in fields.ToArray())
            {
                object[] attributes = f.GetCustomAttributes(typeof(GDMLAttributeAttribute), true);
                if (attributes.Length > 0)
                {
                    fields.Remove(f);
                    GDMLAttributeAttribute attribute = (GDMLAttributeAttribute)attributes[0];
                    // The attribute is found by the exact field name; an absent one, or one only
                    // supplied as a schema default, takes the field's DefaultValue.
                    XmlAttribute xmlAttribute = xmlElement.GetAttributeNode(f.Name);
                    if (xmlAttribute == null || !xmlAttribute.Specified)
                        f.SetValue(node, attribute.DefaultValue);
                    else
                    {
                        f.SetValue(node, xmlAttribute.Value.FromXml(f.FieldType));
                    }
                }
            }
            // OfType keeps element children only, dropping text and other nodes.
            childElements.AddRange(xmlElement.SelectNodes("child::node()").OfType<XmlElement>());

            // Fields claim matching children in collection order, derived class first, and each
            // claimed element leaves childElements so no later field sees it.
            foreach (FieldInfo f in fields.ToArray())
            {
                object[] attributes = f.GetCustomAttributes(typeof(GDMLElementAttribute), true);
                if (attributes.Length > 0)
                {
                    fields.Remove(f);
                    GDMLElementAttribute attribute = (GDMLElementAttribute)attributes[0];
                    Type returnType;
                    Type t = f.FieldType;
                    if (typeof(IList).IsAssignableFrom(t))
                    {
                        // The list is filled in place, so the node must already hold one; its
                        // generic argument is the type children must match.
                        IList list = f.GetValue(node) as IList;
                        returnType = f.FieldType.GetGenericArguments()[0];
                        foreach (XmlElement elem in childElements.ToArray())
                        {
                            Type findType = null;
                            foreach (string namespaceName in namespaceStack)
                            {
                                // An unknown name makes Type.GetType return null and
                                // IsAssignableFrom(null) false, so that namespace is skipped.
                                findType = Type.GetType(namespaceName + "." + (attribute.TypeName ?? GetCSName(elem)));
                                if (returnType.IsAssignableFrom(findType))
                                    break;
                                else
                                    findType = null;
                            }
                            if (findType != null)
                            {
                                childElements.Remove(elem);
                                // Passing the field's TypeName makes ActivateNode create that
                                // class rather than the one the element names.
                                __Node child = ReadNode(elem, attribute.TypeName, findType);
                                list.Add(child);
                                child.Parent = node;
                            }
                        }
                    }
                    else
                    {
                        returnType = t;
                        foreach (XmlElement elem in childElements.ToArray())
                        {
                            Type findType = null;
                            foreach (string namespaceName in namespaceStack)
                            {
                                findType = Type.GetType(namespaceName + "." + (attribute.TypeName ?? GetCSName(elem)));
                                if (returnType.IsAssignableFrom(findType))
                                    break;
                                else
                                    findType = null;
                            }
                            if (findType != null)
                            {
                                childElements.Remove(elem);

                                __Node child = ReadNode(elem, attribute.TypeName, findType);
                                f.SetValue(node, child);
                                child.Parent = node;
                                // A single-valued field takes only the first matching child.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    attributes = f.GetCustomAttributes(typeof(GDMLTextElementAttribute), true);
                    if (attributes.Length > 0)
                    {
                        fields.Remove(f);
                        GDMLTextElementAttribute attribute = (GDMLTextElementAttribute)attributes[0];
                        Type returnType;
                        // Field notes, for example, matches child elements named Notes.
                        string fieldName = FirstLetterUpper(f.Name);
                        Type t = f.FieldType;
                        if (typeof(IList).IsAssignableFrom(t))
                        {
                            IList list = f.GetValue(node) as IList;
                            returnType = f.FieldType.GetGenericArguments()[0];
                            foreach (XmlElement elem in childElements.ToArray())
                            {
                                if (elem.Name == fieldName)
                                {
                                    childElements.Remove(elem);
                                    object parsed = elem.InnerText.FromXml(returnType);
                                    list.Add(parsed);
                                }
                            }
                        }
                        else
                        {
                            returnType = t;
                            foreach (XmlElement elem in childElements.ToArray())
                            {
                                if (elem.Name == fieldName)
                                {
                                    childElements.Remove(elem);
                                    object parsed = elem.InnerText.FromXml(returnType);
                                    // No break here, so with several matches the last one's text
                                    // is kept.
                                    f.SetValue(node, parsed);
                                }
                            }
                        }
                    }
                }

            }
            foreach (FieldInfo f in fields.ToArray())
            {
                object[] attributes = f.GetCustomAttributes(typeof(GDMLInnerTextAttribute), true);
                if (attributes.Length > 0)
                {
                    fields.Remove(f);
                    Type type = f.FieldType;
                    // A generic list gets a new list of the element's whitespace-separated tokens,
                    // each converted to the item type: "1 2\n3" gives three items. Other fields
                    // get the whole inner text, descendants included, converted to their type.
                    if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
                    {
                        Type[] t = type.GetGenericArguments();
                        IList l = System.Activator.CreateInstance(type) as IList;
                        foreach (string s in xmlElement.InnerText.Split(new char[] { ' ', '\t', '\r', '\n', '\f' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            l.Add(s.FromXml(t[0]));
                        }
                        f.SetValue(node, l);
                    }
                    else f.SetValue(node, xmlElement.InnerText.FromXml(type));
                }
            }

            return node;
        }
        private string FirstLetterUpper(string s)
        {
            return s.Substring(0, 1).ToUpperInvariant() + s.Substring(1);
        }

        /// <summary>
        /// Returns, read-only, every other type in the assembly defining type that is assignable to
        /// it, leaving type itself out.
        /// </summary>
        public static IList<Type> GetTypes(Type type)
        {
            var l = new List<Type>();
            foreach (Type t in Assembly.GetAssembly(type).GetTypes())
            {
                if (t != type)
                {
                    if (type.IsAssignableFrom(t))
                        l.Add(t);
                }
            }
            return l.AsReadOnly();
        }
        #endregion
    }
}
