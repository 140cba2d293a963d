/*
 * Serializes an in-memory GDML node graph to XML by reflection, either to a file (optionally
 * BZip2-packed) or to a stream. WriteNode is the core of it. For each node it first lets a
 * registered write hook, or the node's own ICustomXMLWrite implementation, write the node, and
 * those custom writers can call back through custom_WriteDefault to get the reflective default
 * with hooks bypassed. The default path writes attribute-marked fields as XML attributes, then
 * element-marked fields as child elements through WriteSubElement, which recurses into WriteNode,
 * and then inner text. When saving to a stream and the key node is protected, its stored original
 * XML is written instead, with its Overrides section rebuilt from edited properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

using BinarySpaces.SimNCApiBasics;

using gdml.Attributes;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using gdml.Nodes.V02_00;
using gdml.Properties;
using gdml.Visitors;

using ICSharpCode.SharpZipLib.BZip2;

using V01_00 = gdml.Nodes.V01_00;
using V02_00 = gdml.Nodes.V02_00;

namespace gdml.IO
{
	public class GdmlSaver : GdmlIO
	{
		/// <summary>
		/// Keyed by a node's exact runtime type, because WriteNode looks it up with GetType(); a
		/// hook registered for a base type does not catch derived types. It is null when the public
		/// constructors are used, which skips the hook check entirely.
		/// </summary>
		private readonly IDictionary<Type, GDMLWriteHook> hooks;

		/// <summary>
		/// The chained constructor stores the node first, so a hooked saver otherwise behaves like
		/// one built from the node alone.
		/// </summary>
		internal GdmlSaver(__Node gdmlNode, IDictionary<Type, GDMLWriteHook> hooks) : this(gdmlNode)
		{
			this.hooks = hooks;
		}

		public GdmlSaver(__Node gdmlNode) : base(gdmlNode)
		{
			IsPacked = false;
			GDML = gdmlNode;
		}

		/// <summary>
		/// GDML is left null here, and WriteNode returns at once on a null node, so saves through
		/// this instance write no element.
		/// </summary>
		public GdmlSaver(GdmlVersion gdmlVersion) : base(gdmlVersion)
		{
			IsPacked = false;
			GDML = null;
		}

		#region Properties
		private __Node GDML { get; set; }

		public bool IsPacked { get; set; }

		/// <summary>
		///     Gets or sets the path configuration file that is used to export the portion of the
		///     GDML graph relevant to the exportation.
		/// </summary>
		public string ExportConfiguration { get; set; }

		/// <summary>
		///     Gets a value that indicates that an export is currently in progress.
		/// </summary>
		public bool IsExporting => !String.IsNullOrEmpty(ExportConfiguration);

		/// <summary>
		/// A new settings object is built on each access, so a caller can change the returned
		/// object without affecting other writers. Output is indented UTF-8 without a byte order
		/// mark.
		/// </summary>
		public static XmlWriterSettings Settings => new XmlWriterSettings
		{
			Indent = true,
			Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false),
			NamespaceHandling = NamespaceHandling.OmitDuplicates
		};
		#endregion

		#region Public Interface
		/// <summary>
		/// path is passed by ref because its extension is replaced with the packed or plain GDML
		/// extension, and the caller gets the real file name back. The whole document is serialized
		/// into memory before File.Open runs, so an exception while writing nodes leaves any
		/// existing file untouched.
		/// </summary>
		public void SaveToFile(ref String path)
		{
			XmlWriter xw;
			MemoryStream xms;
			if (IsPacked)
			{
				path = Path.ChangeExtension(path, Resources.PackedGdmlExtension);
				xms = new MemoryStream();
				xw = XmlWriter.Create(xms, Settings);
			}
			else
			{
				path = Path.ChangeExtension(path, Resources.BasicGdmlExtension);
				xms = new MemoryStream();
				xw = XmlWriter.Create(xms, Settings);
			}
			WriteNode(GDML, null, xw);
			xw.Close();

			// Rewinds the memory buffer so the copy loop below starts at the first byte written.
			xms.Seek(0, SeekOrigin.Begin);
			FileStream gdmlStream = File.Open(path, FileMode.Create, FileAccess.Write);
			Stream outStream;
			if (IsPacked)
			{
				// In packed mode the header bytes go to the file uncompressed, ahead of the BZip2
				// stream that wraps the same file stream.
				gdmlStream.Write(headerPackedData, 0, headerPackedData.Length);
				outStream = new BZip2OutputStream(gdmlStream);
			}
			else
				outStream = gdmlStream;
			// use 40KB buffer
			Byte[] buffer = new Byte[40 * 1024];
			int bytesRead;
			while ((bytesRead = xms.Read(buffer, 0, buffer.Length)) != 0)
			{
				outStream.Write(buffer, 0, bytesRead);
			}
			// Closing the outer stream first lets the BZip2 stream flush its final compressed
			// block before the file is closed.
			outStream.Close();
			gdmlStream.Close();
			xms.Close();
		}
		#endregion

		#region Private/Internal
		/// <summary>
		/// Hooks and ICustomXMLWrite are always honoured on this path. A non-null fieldName
		/// replaces the type-derived element name.
		/// </summary>
		public void WriteNode(Object node, String fieldName, XmlWriter xmlWriter)
		{
			WriteNode(node, fieldName, xmlWriter, internalOnly: false);
		}

		/// <summary>
		///     Serializes the node down to XML.
		/// </summary>
		/// <param name="node">The object instance to serialize to XML.</param>
		/// <param name="fieldName">
		///     If not null, the name to use to serialize as an XML element, if different from the
		///     class name.
		/// </param>
		/// <param name="xmlWriter">The XmlWriter instance.</param>
		/// <param name="internalOnly">
		///     If True, bypasses checking hooks and the ICustomXMLWrite interface. This is so that built-in nodes
		///     can still use the normal code for serialization inside of their custom overrides.
		/// </param>
		private void WriteNode(Object node, String fieldName, XmlWriter xmlWriter, Boolean internalOnly)
		{
			// A null node writes nothing, which is how null fields and null list items are
			// skipped.
			if (node == null) {
				return;
			}
			// A node flagged IsIgnoreable is dropped together with its whole subtree.
			if (node is IIgnoreable) {
				if (((IIgnoreable)node).IsIgnoreable) {
					return;
				}
			}
			// This is skipped when called back from custom_WriteDefault. Otherwise a hook or
			// custom writer asking for default output would be invoked again and recurse without
			// end.
			if (!internalOnly)
			{
				if (hooks != null)
				{
					// A matching hook replaces all default output. It receives custom_WriteDefault
					// so it can still request the reflective serialization of the node.
					if (hooks.TryGetValue(node.GetType(), out GDMLWriteHook hook))
					{
						hook.handler(node as __Node, xmlWriter, this, new EventHandler<WriteDefaultEventArgs>(custom_WriteDefault), hook.userData);
						return;
					}
				}
				// The WriteDefault handler is attached only for the duration of the node's own
				// WriteNode call. Removing it with a new delegate instance works because delegates
				// for the same method and target compare equal.
				if (node is ICustomXMLWrite)
				{
					((ICustomXMLWrite)node).WriteDefault += new EventHandler<WriteDefaultEventArgs>(custom_WriteDefault);
					((ICustomXMLWrite)node).WriteNode(xmlWriter, this);
					((ICustomXMLWrite)node).WriteDefault -= new EventHandler<WriteDefaultEventArgs>(custom_WriteDefault);
					return;
				}
			}
			Type t = node.GetType();
			// Class-level attribute overrides, inherited ones included, are keyed by field name.
			// ToDictionary throws if two overrides name the same field.
			Dictionary<String, GDMLAttributeOverrideAttribute> attributeOverrideMap = t.GetCustomAttributes(typeof(GDMLAttributeOverrideAttribute), true).Cast<GDMLAttributeOverrideAttribute>().ToDictionary(attr => attr.FieldName);
			Dictionary<String, FieldInfo> fieldsProcessed = new Dictionary<String, FieldInfo>();
			// Fields named here are held back and written after all other child elements.
			Dictionary<String, GDMLElementOverrideAttribute> elementOverrideMap = t.GetCustomAttributes(typeof(GDMLElementOverrideAttribute), true).Cast<GDMLElementOverrideAttribute>().ToDictionary(attr => attr.FieldName);
			String nodeTypeName = __Node.GetXmlElementName(t);
			xmlWriter.WriteStartElement(fieldName ?? nodeTypeName);

			// Builds the hierarchy base-first: for C : B : A the list is [A, B, C], so base-class
			// attributes and elements come before those of derived classes.
			List<Type> classInheritance = new List<Type>();
			for (Type nodeType = t; nodeType != null && nodeType != typeof(Object); nodeType = nodeType.BaseType)
			{
				classInheritance.Insert(0, nodeType);
			}

			foreach (Type type in classInheritance)
			{
				// DeclaredOnly with NonPublic returns only the non-public instance fields each
				// level declares itself, so public fields are never serialized.
				List<FieldInfo> fieldInfos = new List<FieldInfo>(type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic));
				foreach (FieldInfo fieldInfo in fieldInfos.ToArray())
				{
					if (fieldInfo.GetCustomAttributes(typeof(GDMLAttributeAttribute), false).Length == 0)
						fieldInfos.Remove(fieldInfo);
				}

				foreach (FieldInfo fieldInfo in fieldInfos.ToArray())
				{
					if (fieldInfo.GetCustomAttributes(typeof(GDMLAttributeAttribute), true).OfType<GDMLAttributeAttribute>().FirstOrDefault() is GDMLAttributeAttribute attributeAttribute)
					{
						// The class-level override is applied before Use, DefaultValue and Format
						// are read below.
						if (attributeOverrideMap.TryGetValue(fieldInfo.Name, out GDMLAttributeOverrideAttribute attributeOverride))
							attributeAttribute.Override(attributeOverride);
						
						object valueObj = fieldInfo.GetValue(node);

						// Prohibited writes nothing and Required is always written. Every other
						// use writes the value only when it differs from the declared default.
						switch (attributeAttribute.Use)
						{
							case Use.Prohibited:
								break;
							case Use.Required:
								xmlWriter.WriteAttributeString(fieldInfo.Name, valueObj.ToXml(attributeAttribute.Format));
								break;
							default:
								// Equals compares arrays by reference, so an array matching the
								// default element by element is turned to null here and then
								// omitted.
								if (valueObj is Array && attributeAttribute.DefaultValue is Array)
								{
									if (ArraysEqual((Array)valueObj, (Array)attributeAttribute.DefaultValue))
										valueObj = null;
								}
								// Null values are never written on this path. For example, with a
								// default of 0.0 a value of 0.0 is omitted and 1.5 is written.
								if (valueObj != null && !valueObj.Equals(attributeAttribute.DefaultValue))
									xmlWriter.WriteAttributeString(fieldInfo.Name, valueObj.ToXml(attributeAttribute.Format));
								break;
						}

					}
				}
			}

			// The second pass writes child elements only after every attribute of the element is
			// out, since XmlWriter accepts attributes only before any child content.
			foreach (Type type in classInheritance)
			{
				List<FieldInfo> fieldInfos = new List<FieldInfo>(type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic));
				foreach (FieldInfo fieldInfo in fieldInfos.ToArray())
				{
					// Keeps fields that carry either an element marker or a text-element marker.
					if (fieldInfo.GetCustomAttributes(typeof(GDMLElementAttribute), false).Length == 0)
					{
						if (fieldInfo.GetCustomAttributes(typeof(GDMLTextElementAttribute), false).Length == 0)
							fieldInfos.Remove(fieldInfo);
					}
				}

				foreach (FieldInfo fieldInfo in fieldInfos.ToArray())
				{
					if (!elementOverrideMap.ContainsKey(fieldInfo.Name))
					{
						WriteSubElement(node, xmlWriter, fieldInfo);
					}
					else
					{
						// Element is overridden, so do nothing here, but remember this processed field
						// so we can write it later after iterating on the override map below
						fieldsProcessed[fieldInfo.Name] = fieldInfo;
					}
				}
			}

			// Iterate though element overrides making sure all get processed
			foreach (string propertyName in elementOverrideMap.Keys)
			{
				FieldInfo fieldInfo;
				// Only overridden names that matched a field in the hierarchy are written, in the
				// enumeration order of the override map rather than in field declaration order.
				if (fieldsProcessed.TryGetValue(propertyName, out fieldInfo))
				{
					WriteSubElement(node, xmlWriter, fieldInfo);
				}
			}

			// Just iterate the innerText field, and accept only the target
			List<FieldInfo> allFields = new List<FieldInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic));
			// Without DeclaredOnly, GetFields still omits private fields declared in base classes,
			// so inner text comes from t's own fields or from non-private inherited ones.
			foreach (FieldInfo fieldInfo in allFields.ToArray())
			{
				if (fieldInfo.GetCustomAttributes(typeof(GDMLInnerTextAttribute), false).Length == 0)
					allFields.Remove(fieldInfo);
			}
			foreach (FieldInfo fieldInfo in allFields.ToArray())
			{
				GDMLInnerTextAttribute gdmlInnerTextAttribute = fieldInfo.GetCustomAttributes(typeof(GDMLInnerTextAttribute)).OfType<GDMLInnerTextAttribute>().FirstOrDefault();
				if (gdmlInnerTextAttribute != null)
				{
					Object attributeValue = fieldInfo.GetValue(node);
					// A collection becomes one text node, with each item formatted by ToXml and
					// joined by single spaces. A string is kept as one value even though it is
					// IEnumerable.
					if (attributeValue is IEnumerable && !(attributeValue is String))
					{
						xmlWriter.WriteString(String.Join(" ", ((IEnumerable)attributeValue).Cast<Object>().Select(obj => obj.ToXml(gdmlInnerTextAttribute.Format)).ToArray()));
					}
					else
					{
						xmlWriter.WriteString(attributeValue.ToXml(gdmlInnerTextAttribute.Format));
					}
				}
			}
			xmlWriter.WriteEndElement();
			// Flushing after each element pushes the output through to the underlying stream as
			// the tree is written.
			xmlWriter.Flush();
		}

		/// <summary>
		/// A field may carry both markers, and each one present produces its own output.
		/// </summary>
		private void WriteSubElement(Object node, XmlWriter xmlWriter, FieldInfo fieldInfo)
		{
			Attribute[] attributes = fieldInfo.GetCustomAttributes().ToArray();

			GDMLElementAttribute gdmlElementAttribute = attributes.OfType<GDMLElementAttribute>().FirstOrDefault();
			if (gdmlElementAttribute != null)
			{
				Object fieldValue = fieldInfo.GetValue(node);
				if (fieldValue == null)
					return;

				// When the element attribute has a TypeName, the field name with its first letter
				// upper-cased becomes the element name, so a field axis gives an Axis element.
				// Otherwise each value is named from its own type.
				String fieldName = gdmlElementAttribute.TypeName != null ? fieldInfo.Name : null;
				if(fieldName != null) fieldName = char.ToUpperInvariant(fieldName[0]) + fieldName.Substring(1);

				// Lists write one element per item, each through the hook-aware WriteNode, so null
				// items are skipped.
				IList fieldList = fieldValue as IList;
				if (fieldList != null)
				{
					foreach (Object obj in fieldList)
					{
						WriteNode(obj, fieldName, xmlWriter);
					}
				}
				else
				{
					WriteNode(fieldValue, fieldName, xmlWriter);
				}
			}

			GDMLTextElementAttribute gdmlTextElementAttribute = attributes.OfType<GDMLTextElementAttribute>().FirstOrDefault();
			if (gdmlTextElementAttribute != null)
			{
				Object fieldValue = fieldInfo.GetValue(node);
				// Lists give repeated elements with the same name, each holding one formatted
				// value.
				String elementName = fieldInfo.Name.Substring(0, 1).ToUpper() + fieldInfo.Name.Substring(1);
				if(fieldValue != null)
				{
					IList fieldList = fieldValue as IList;

					if (fieldList != null)
					{
						foreach (Object value in fieldList)
						{
							xmlWriter.WriteStartElement(elementName);
							xmlWriter.WriteString(value.ToXml(gdmlTextElementAttribute.Format));
							xmlWriter.WriteEndElement();
						}
					}
					else
					{
						xmlWriter.WriteStartElement(elementName);
						xmlWriter.WriteString(fieldValue.ToXml(gdmlTextElementAttribute.Format));
						xmlWriter.WriteEndElement();
					}
				}
			}

		}

		/// <summary>
		/// Passes internalOnly as true so the sender's own hook or override is not re-entered. The
		/// element name comes from the sender's type.
		/// </summary>
		private void custom_WriteDefault(object sender, WriteDefaultEventArgs e)
		{
			WriteNode(sender, null, e.XmlWriter, true);
		}

		/// <summary>
		/// Lists of different lengths are unequal. An item passes if CompareTo returns 0; otherwise
		/// the boxed items are compared by reference, so a non-comparable item passes only when
		/// both arrays hold the same object.
		/// </summary>
		private bool ArraysEqual(Array array1, Array array2)
		{
			ArrayList arrayList1 = new ArrayList(array1);
			ArrayList arrayList2 = new ArrayList(array2);

			if (arrayList1.Count != arrayList2.Count)
				return false;

			for (int i = 0; i < arrayList1.Count; i++)
			{
				if (arrayList1[i] is IComparable)
				{
					if (((IComparable)arrayList1[i]).CompareTo(arrayList2[i])== 0)
						continue;
				}
				if (arrayList1[i] != arrayList2[i])
					return false;
			}
			return true;
		}
		#endregion

		#region Export GDML
		/// <summary>
		/// V02_00 documents get their metadata refreshed first. A protected key node is not
		/// re-serialized from the graph: its stored original bytes are written, and a GdmlException
		/// is thrown if none were stored.
		/// </summary>
		internal void SaveToStream(Stream output)
		{
			if (GDML is V02_00.GDML)
			{
				UpdateGdmlInfo();
			}
			Find<KeyNode> findKeyNode = new Find<KeyNode>();
			if (findKeyNode.Apply(GDML, true) && findKeyNode.FoundNode.IsProtected)
			{
				if (findKeyNode.FoundNode.OriginalXml == null)
				{
					throw new GdmlException();
				}
				else
				{
					byte[] originalXml = findKeyNode.FoundNode.OriginalXml;
					// Only machine definitions get overrides merged in; other protected key nodes
					// are copied byte for byte.
					if (findKeyNode.FoundNode is V01_00.MachineDefinition)
					{
						UpdateOverridesAndSaveToStream(originalXml, GDML as V02_00.GDML, (V01_00.MachineDefinition)findKeyNode.FoundNode, output);
					}
					else
					{
						output.Write(originalXml, 0, originalXml.Length);
					}
				}
			}
			else
			{
				// Unlike SaveToFile, this writes straight to the caller's stream.
				XmlWriter xmlWriter = XmlWriter.Create(output, Settings);
				WriteNode(GDML, null, xmlWriter);
				xmlWriter.Close();
			}
		}

		/// <summary>
		/// Existing entries are loaded into mergeMap under keys of the form
		/// kind#nodeName#propertyName. Entries for edited properties are then replaced or removed
		/// by comparing current values with recorded originals, and the map is written back sorted
		/// by key.
		/// </summary>
		private void UpdateOverridesAndSaveToStream(byte[] originalXml, V02_00.GDML GDML, V01_00.MachineDefinition machineDefinition, Stream output)
		{
			Dictionary<String, String> mergeMap = new Dictionary<String, String>();
			XDocument xmlDocument = XDocument.Parse(UTF8Encoding.UTF8.GetString(originalXml));

			var overridesElement = xmlDocument.Descendants("Overrides").FirstOrDefault();
			// When the document has no Overrides element, a new one is placed under the first
			// GdmlInfo element, if there is one.
			if(overridesElement == null)
			{
				var gdmlInfoElement = xmlDocument.Descendants("GdmlInfo").FirstOrDefault();
				overridesElement = new XElement("Overrides");
				if(gdmlInfoElement != null)
				{
					gdmlInfoElement.Add(overridesElement);
				}
			}
			foreach (var element in overridesElement.Elements())
			{
				// An element dv with nodeName X and propertyName Y gives the key dv#X#Y. A missing
				// attribute gives an empty part, because null concatenates as an empty string.
				var name = element.Name.LocalName + "#" + element.Attribute("nodeName")?.Value + "#" + element.Attribute("propertyName")?.Value;
				// A transformation's new value is a child element, so its entry is kept as the
				// whole element, as the rebuilt entries below are.
				mergeMap[name] = element.Name.LocalName == "tv" ? element.ToString() : element.Attribute("newValue")?.Value;
			}
			// RemoveAll clears every child and attribute, so the entries are rebuilt from mergeMap
			// alone.
			overridesElement.RemoveAll();

			// Recorded original values come from here. An empty Overrides is created and attached
			// when absent, so the lookups below find no changes.
			Overrides gdmlInfoOverrides = GDML.Content.GdmlInfo.MachineInfo.Overrides;
			if (gdmlInfoOverrides == null)
			{
				GDML.Content.GdmlInfo.MachineInfo.Overrides = gdmlInfoOverrides = new Overrides();
			}
			
			FindByName findNodesByName = new FindByName();			
			if (findNodesByName.Apply(machineDefinition, "OperationDefinitionSet", true, true, true))
			{
				// Iterate through nodes
				foreach (var node in findNodesByName.FoundNodes)
				{
					String nodeName = node.FullNodeName;
					Type type = node.GetType();
					// Only AlwaysEditable properties with a recorded PropertyChange are examined.
					// Every other entry keeps whatever value the stored XML had.
					foreach (String propertyName in node.AlwaysEditable)
					{
						var propertyChange = gdmlInfoOverrides.PropertyChanges.FirstOrDefault(pc => pc.NodeName == nodeName && pc.PropertyName == propertyName);
						if (propertyChange != null)
						{
							Dictionary<String, PropertyInfo> piDict;
							// Property lookups are cached in the shared GdmlLibrary.piMap per type
							// and name. A missing property is cached as null and then skipped.
							if (!GdmlLibrary.piMap.TryGetValue(type, out piDict))
							{
								GdmlLibrary.piMap[type] = piDict = new Dictionary<String, PropertyInfo>();
							}
							PropertyInfo pi;
							if (!piDict.TryGetValue(propertyName, out pi))
							{
								piDict[propertyName] = pi = type.GetProperty(propertyName);
							}
							if (pi != null)
							{
								// The kind prefix follows the value's runtime type, and the
								// recorded change must have the matching type. A double with a
								// DoublePropertyChange becomes dv; a mismatch leaves any existing
								// entry untouched.
								object value = pi.GetValue(node);
								String mapKey;
								if (value is Double)
								{
									Double newValue = (Double)value;
									if (propertyChange is DoublePropertyChange)
									{
										mapKey = "dv#" + nodeName + "#" + propertyName;
										// Doubles count as changed only beyond 1e-8. With original
										// 2.0, a current value of 2.000000005 removes the entry
										// and 2.1 writes it.
										if ((Math.Abs(((DoublePropertyChange)propertyChange).OriginalValue - newValue) > 0.00000001))
											mergeMap[mapKey] = newValue.ToXml();
										else
											mergeMap.Remove(mapKey);
									}
								}
								else if (value is Int32)
								{
									Int32 newValue = (Int32)value;
									if (propertyChange is IntPropertyChange)
									{
										mapKey = "ov#" + nodeName + "#" + propertyName;
										if (((IntPropertyChange)propertyChange).OriginalValue != newValue)
											mergeMap[mapKey] = newValue.ToXml();
										else
											mergeMap.Remove(mapKey);
									}
								}
								else if (value is SVector3)
								{
									SVector3 newValue = (SVector3)value;
									if (propertyChange is VectorPropertyChange)
									{
										mapKey = "vv#" + nodeName + "#" + propertyName;
										if (((VectorPropertyChange)propertyChange).OriginalValue != newValue)
											mergeMap[mapKey] = newValue.ToXml();
										else
											mergeMap.Remove(mapKey);
									}
								}
								else if (value is Boolean)
								{
									Boolean newValue = (Boolean)value;
									if (propertyChange is BoolPropertyChange)
									{
										mapKey = "bv#" + nodeName + "#" + propertyName;
										if (((BoolPropertyChange)propertyChange).OriginalValue != newValue)
											mergeMap[mapKey] = newValue.ToXml();
										else
											mergeMap.Remove(mapKey);
									}
								}
								else if (value is Transformation)
								{
									Transformation newValue = (Transformation)value;

									if (propertyChange is TransformationPropertyChange)
									{
										mapKey = "tv#" + nodeName + "#" + propertyName;
										// A changed transformation is stored as a whole tv element
										// whose newValue child holds the translation and rotation.
										if (((TransformationPropertyChange)propertyChange).OriginalTransformation != newValue)
										{
											XElement nodeValue = new XElement("tv"
												, new XAttribute("nodeName", nodeName)
												, new XAttribute("propertyName", propertyName));

											XElement newValueElement;
											nodeValue.Add(newValueElement = new XElement("newValue"));
											if (newValue != null)
											{
												FillElement(newValueElement, newValue);
											}
											mergeMap[mapKey] = nodeValue.ToString();
										}
										else
											mergeMap.Remove(mapKey);
									}
								}
								else if (value == null && pi.PropertyType == typeof(Transformation))
								{
									if (propertyChange is TransformationPropertyChange)
									{
										mapKey = "tv#" + nodeName + "#" + propertyName;
										if (((TransformationPropertyChange)propertyChange).OriginalTransformation != null)
										{
											XElement nodeValue = new XElement("tv"
											   , new XAttribute("nodeName", nodeName)
											   , new XAttribute("propertyName", propertyName)
											   , new XElement("newValue"));

											mergeMap[mapKey] = nodeValue.ToString();
										}
										else
											mergeMap.Remove(mapKey);
									}
								}
							}
						}
					}
				}
			}			

			// Sorting by key groups the entries by kind, then by node, then by property.
			foreach(String key in mergeMap.Keys.OrderBy(s => s))
			{
				String mapValue = mergeMap[key];
				String[] keyParts = key.Split('#');
				var changeType = keyParts[0];
				var objName = keyParts[1];
				var property = keyParts[2];
				if(changeType == "tv")
				{
					// A tv value already holds the full element, so it is parsed back and added as
					// is.
					XElement valueElement = XElement.Parse(mapValue);					
					overridesElement.Add(valueElement);
				}
				else
				{
					overridesElement.Add(new XElement(changeType
						, new XAttribute("nodeName", objName)								   
						, new XAttribute("propertyName", property)
						, new XAttribute("newValue", mapValue)));
				}
			}

			// Disposing the writer flushes into output; with default settings the output stream
			// itself stays open.
			using (XmlWriter xmlWriter = XmlWriter.Create(output, Settings))
			{
				xmlDocument.WriteTo(xmlWriter);
			}
		}

		/// <summary>
		/// Translation and rotation are each added only when present, so an empty transformation
		/// leaves the element empty.
		/// </summary>
		private void FillElement(XElement elt, Transformation trans)
		{
			if (trans == null) {
				return;
			}
			if (trans.Translation != null) {
				elt.Add(new XElement("translation"
					, new XAttribute("trans", trans.Translation.Trans.ToXml())));
			}
			if (trans.Rotation != null) {
				elt.Add(new XElement("rotation"
					, new XAttribute("rotAxis", trans.Rotation.RotAxis.ToXml())
					, new XAttribute("rotAngle", trans.Rotation.RotAngle.ToXml())
					, new XAttribute("rotCenter", trans.Rotation.RotCenter.ToXml())));
			}
		}

		/// <summary>
		/// Only V02_00 documents are updated. Creation details are set on the first save only,
		/// while modification details are refreshed on every save.
		/// </summary>
		private void UpdateGdmlInfo()
		{
			V02_00.GDML theGDML = GDML as V02_00.GDML;
			if(theGDML == null)
			{
				return;
			}
			// A document without a key node cannot be saved.
			if (theGDML.Content.KeyNode == null)
			{
				throw new GdmlException(Resources.ERROR_InvalidGdml);
			}

			GdmlInfo gdmlInfo = theGDML.Content.GdmlInfo;

			DocumentInfo documentInfoNode = gdmlInfo.MakeDocumentInfo();

			// The key node's simple type name picks which info section is kept below.
			documentInfoNode.KeyNode = theGDML.Content.KeyNode.GetType().Name;
			// Application info is recorded when either value is set, with a missing one written as
			// an empty string.
			if (GdmlLibrary.Application != null || GdmlLibrary.ApplicationVersion != null)
			{
				documentInfoNode.Application = new Application
				{
					Name = GdmlLibrary.Application ?? "",
					Version = GdmlLibrary.ApplicationVersion ?? ""
				};
			}

			// One timestamp serves both fields, so on a first save Created equals Modified.
			DateTime now = DateTime.Now;
			if (documentInfoNode.Created == null)
			{
				documentInfoNode.Created = now;
				if (GdmlLibrary.Editor != null || GdmlLibrary.Organization != null)
				{
					documentInfoNode.CreatedBy = new CreatedBy
					{
						Name = GdmlLibrary.Editor ?? "",
						Organization = GdmlLibrary.Organization ?? ""
					};
				}
			}
			documentInfoNode.Modified = now;
			if (GdmlLibrary.Editor != null || GdmlLibrary.Organization != null)
			{
				documentInfoNode.ModifiedBy = new ModifiedBy
				{
					Name = GdmlLibrary.Editor ?? "",
					Organization = GdmlLibrary.Organization ?? ""
				};
			}

			// The info section matching the key node kind is made and the other two are cleared.
			// Any other kind clears all three.
			if (documentInfoNode.KeyNode == "MachineDefinition")
			{
				gdmlInfo.MakeMachineInfo();
				gdmlInfo.ControllerInfo = null;
				gdmlInfo.ComponentInfo = null;
			}
			else if (documentInfoNode.KeyNode == "ControllerDefinition")
			{
				gdmlInfo.MachineInfo = null;
				gdmlInfo.MakeControllerInfo();
				gdmlInfo.ComponentInfo = null;
			}
			else if (documentInfoNode.KeyNode == "ComponentDefinition")
			{
				gdmlInfo.MachineInfo = null;
				gdmlInfo.ControllerInfo = null;
				gdmlInfo.MakeComponentInfo();
			}
			else
			{
				gdmlInfo.MachineInfo = null;
				gdmlInfo.ControllerInfo = null;
				gdmlInfo.ComponentInfo = null;
			}
		}
		#endregion
	}
}
