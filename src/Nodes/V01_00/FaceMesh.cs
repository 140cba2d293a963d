using System;
using System.ComponentModel;
using System.Xml;
using System.Linq;
using BinarySpaces.SimNCCoreApi;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// A *.fmf reference for a 3d object.
	/// <para>
	/// This is the basic class in the gdml hierarchy that defines the appearance of an object
	/// to be rendered. This appearance may be defined directly by a packed *.fmf file with an
	/// accompanying info.xml file or by deriving the the appearance from other information.
	/// <br />
	/// The different sub-classes refer to different types of derivation, be it by hiding cutter volumes,
	/// stl triangle files or automatic generation of machine parts like profiles, housings or
	/// boxed steel parts. Furthermore auto-generation of ID markers is supported.
	/// <br />
	/// Most of the time the inner go4d::box information is used for bounding crash-, hit-, visiblity- and facebox
	/// estimation. Yet the position of the box also determines the position of the object.
	/// <br />
	/// This leaves some freedom in case the 3d data is to be shifted or rotated freely with a certain
	/// type of FaceMesh. Eventual further information has to be written to the info.xml file.
	/// <br />
	/// For each FaceMesh node a binary *.fmf file has to be delivered as defined by the SimNC core api
	/// specification. The required coordinate system is right handed y-up.
	/// </para>
	/// </summary>
	/// <remarks>
	/// This section describes the GDML object <see cref="gdml.Nodes.V01_00.FaceMesh">FaceMesh</see>.
	/// </remarks>
	[Serializable]
	public class FaceMesh : _GeometryBase, gdml.IO.ICustomXMLRead, gdml.IO.ICustomXMLWrite
	{
		/// <summary>
		/// optional
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="solidType" type="SolidType" default="UNDEFINED"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute(SolidType.UNDEFINED)]
		private SolidType solidType = SolidType.UNDEFINED;

		/// <summary>
		/// Archaic attribute with edge angle in degrees as the opposite of accuracy.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="edgeAngle" type="fpallowsix" default="-1"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute(Use = Use.Optional)]
		private double? edgeAngle = null;

		/// <summary>
		/// obsolete: Do not use!
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="overrideMaterial" type="xs:boolean" default="false"&gt;</b><br />
		/// </remarks>
		[GDMLAttribute(null)]
		private bool overrideMaterial = false;

		/// <summary>
		/// A list of Vertex objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="VertexList"&gt;</b><br />
		/// </remarks>
		[GDMLElement(1, 1)]
		private VertexList vertexList = null;

		/// <summary>
		/// A list of Normal objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="NormalList" minOccurs="0"&gt;</b><br />
		/// </remarks>
		[GDMLElement(0, 1)]
		private NormalList normalList = null;

		/// <summary>
		/// A list of Face objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="FaceList"&gt;</b><br />
		/// </remarks>
		[GDMLElement(1, 1)]
		private FaceList faceList = null;

		/// <summary>
		/// default constructor
		/// </summary>
		public FaceMesh()
		{
			// A new mesh has empty vertex and face lists but no normal list, matching the schema
			// where only NormalList is optional.
			solidType = SolidType.UNDEFINED;
			edgeAngle = null;
			overrideMaterial = false;
			VertexList = new VertexList();
			NormalList = null;
			FaceList = new FaceList();
			// Null packed data means the mesh is written through the WriteDefault event instead of
			// as a FileReference.
			PackedData = null;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public override object Clone()
		{
			FaceMesh copy = base.Clone() as FaceMesh;
			// Guards against a base clone of another type before any field is copied.
			if (copy == null) throw new InvalidCastException();
			copy.solidType = solidType;
			copy.edgeAngle = edgeAngle;
			copy.overrideMaterial = overrideMaterial;
			// The required lists are always cloned, the optional normal list only when present.
			copy.VertexList = AlwaysClone(vertexList);
			copy.NormalList = SafeClone(normalList);
			copy.FaceList = AlwaysClone(faceList);
			// ToArray makes a new byte array, so the copy never shares packed data with the
			// source.
			copy.PackedData = PackedData?.ToArray();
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
			FaceMesh source = node as FaceMesh;
			// Only another FaceMesh can be assigned; anything else throws rather than half filling
			// this node.
			if (source == null) throw new InvalidCastException();
			solidType = source.solidType;
			edgeAngle = source.edgeAngle;
			overrideMaterial = source.overrideMaterial;
			VertexList = Convert(useVersion, source.VertexList);
			NormalList = Convert(useVersion, source.NormalList);
			FaceList = Convert(useVersion, source.FaceList);
			// Copied as a new array for the same reason as in Clone.
			PackedData = source.PackedData?.ToArray();
			base.FillMembersFrom(node, useVersion);
		}


		/// <summary>
		/// accept operation.
		/// </summary>
		/// <param name="v">Visitor that knows how to interact with this node</param>
		public override void Accept(gdml.Visitors.VisitorBase v)
		{
			v.VisitFaceMesh(this);
		}

		/// <summary>
		/// child operation.
		/// </summary>
		/// <param name="v">Our child's Visitor that knows how to interact with our child node</param>
		public override void VisitChildren(gdml.Visitors.VisitorBase v)
		{
			base.VisitChildren(v);
			vertexList?.Accept(v);
			normalList?.Accept(v);
			faceList?.Accept(v);
		}

		/// <summary>
		/// optional
		/// </summary>
		/// <value>SolidType</value>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="solidType" type="SolidType" default="UNDEFINED"&gt;</b><br />
		/// </remarks>
		[DefaultValue(SolidType.UNDEFINED)]
		public SolidType SolidType
		{
			get { return solidType; }
			set { solidType = value; }
		}

		/// <summary>
		/// Archaic attribute with edge angle in degrees as the opposite of accuracy.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="edgeAngle" type="fpallowsix" default="-1"&gt;</b><br />
		/// </remarks>
		[DefaultValue(null)]
		public double? EdgeAngle
		{
			get { return edgeAngle; }
			set
			{
				// Only values from 0 to 60 degrees, both inclusive, are accepted; null clears the
				// attribute.
				if (value != null) CheckArgumentRange((double)value, 0, true, 60, true);
				edgeAngle = value;
			}
		}

		/// <summary>
		/// obsolete: Do not use!
		/// </summary>
		/// <value>bool</value>
		/// <remarks>
		/// XSD element <b>&lt;xs:attribute name="overrideMaterial" type="xs:boolean" default="false"&gt;</b><br />
		/// </remarks>
		[DefaultValue(false)]
		[Obsolete]
		public bool OverrideMaterial
		{
			get { return overrideMaterial; }
			set { overrideMaterial = value; }
		}

		/// <summary>
		/// A list of Vertex objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="VertexList"&gt;</b><br />
		/// </remarks>
		public VertexList VertexList
		{
			get { return vertexList; }
			set { SetElement(ref vertexList, value); }
		}

		/// <summary>
		/// A list of Normal objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="NormalList" minOccurs="0"&gt;</b><br />
		/// </remarks>
		public NormalList NormalList
		{
			get { return normalList; }
			set { SetElement(ref normalList, value); }
		}

		/// <summary>
		/// A list of Face objects.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="FaceList"&gt;</b><br />
		/// </remarks>
		public FaceList FaceList
		{
			get { return faceList; }
			set { SetElement(ref faceList, value); }
		}


		/// <summary>
		/// change the graphics of this Node.
		/// </summary>
		/// <param name="bsFaceMesh">new face mesh, will be cloned</param>
		/// <returns>true if the operation was successful, otherwise false</returns>
		public bool SetFaceMesh(BinarySpaces.SimNCCoreApi.FaceMesh bsFaceMesh)
		{
			return SetFaceMesh(bsFaceMesh, false);
		}

		/// <summary>
		/// change the graphics of this Node.
		/// </summary>
		/// <param name="bsFaceMesh">new face mesh, will be cloned</param>
		/// <param name="keepEdgeAngle">true to keep the current edge angle</param>
		/// <returns>true if the operation was successful, otherwise false</returns>
		public bool SetFaceMesh(BinarySpaces.SimNCCoreApi.FaceMesh bsFaceMesh, bool keepEdgeAngle)
		{			
			// Replacing the mesh resets every derived attribute, because the packed data now holds
			// the whole geometry.
			solidType = SolidType.UNDEFINED;
			if (!keepEdgeAngle)edgeAngle = null;
			// Unlike the load methods, this sets overrideMaterial to true.
			overrideMaterial = true;
			// The lists are emptied because PackedData, not the lists, is now the source for
			// writing.
			VertexList = new VertexList();
			NormalList = null;
			FaceList = new FaceList();
			PackedData = bsFaceMesh.WriteToMemory();
			return true;
		}

		/// <summary>
		/// import graphics from a binary simnc *.fmf file.
		/// </summary>
		/// <param name="filename">*.fmf filename</param>
		/// <param name="I">information about possible error when loading the FaceMesh.</param>
		/// <returns>true on success, else false</returns>
		public bool LoadFM(string filename, out BinarySpaces.BSInfo I)
		{
                    // The node is reset before loading, so on failure it keeps empty lists and
                    // only the old PackedData.
                    solidType = SolidType.UNDEFINED;
                    edgeAngle = null;
                    overrideMaterial = false;
                    VertexList = new VertexList();
                    NormalList = null;
                    FaceList = new FaceList();

                    BinarySpaces.SimNCCoreApi.FaceMesh bsFaceMesh;
                    // The result code is wrapped into I, which the caller gets back even on
                    // failure.
                    I = new BinarySpaces.BSInfo(BinarySpaces.SimNCCoreApi.FaceMesh.CreateFromFile(filename, out bsFaceMesh));
		    if (I.Succeeded)
		    {
			PackedData = bsFaceMesh.WriteToMemory();
		    }
		    // The native mesh is disposed on both paths once its bytes are copied out.
		    bsFaceMesh.Dispose();
		    return I.Succeeded;
		}

		/// <summary>
		/// import graphics from a STL file.
		/// </summary>
		/// <param name="filename">stl filename</param>
		/// <param name="I">information about possible error when loading the FaceMesh.</param>
		/// <returns>true on success, else false</returns>
		public bool LoadSTL(string filename, out BinarySpaces.BSInfo I)
		{
			// A factor of 1.0 keeps the STL units unchanged.
			return LoadSTL(filename, 1.0, out I);
		}

		/// <summary>
		/// import graphics from a STL file with scaling (1mm .. 1m).
		/// </summary>
		/// <param name="filename">stl filename</param>
		/// <param name="scalingFactor">to be used for y-expansion, e.g. 1000.0 if the model's units are specified in [m]</param>
		/// <param name="I">information about possible error when loading the FaceMesh.</param>
		/// <returns>true on success, else false</returns>
		public bool LoadSTL(string filename, double scalingFactor, out BinarySpaces.BSInfo I)
		{
                    solidType = SolidType.UNDEFINED;
                    edgeAngle = null;
                    overrideMaterial = false;
                    VertexList = new VertexList();
                    NormalList = null;
                    FaceList = new FaceList();

                    BinarySpaces.SimNCCoreApi.FaceMesh bsFaceMesh;
                    // The scaling factor is applied while reading, e.g. 1000.0 turns a coordinate
                    // of 0.25 m into 250.
                    I = new BinarySpaces.BSInfo(BinarySpaces.SimNCCoreApi.FaceMesh.CreateFromStlFile(filename, scalingFactor, out bsFaceMesh));
		    if (I.Succeeded)
		    {
			PackedData = bsFaceMesh.WriteToMemory();
		    }
		    bsFaceMesh.Dispose();
		    return I.Succeeded;
		}

		/// <summary>
		/// fmf packed native data
		/// </summary>
		public Byte[] PackedData { get; private set; }


		/// <summary>
		/// read operation.
		/// </summary>
		/// <param name="xmlElement">the current xml element</param>
		/// <param name="gdmlLoader">call back functionality</param>
		public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
		{
			// xml to list of data
			var xmlPackedData = xmlElement.SelectSingleNode("PackedData") as XmlElement;
			// A PackedData child holds the mesh directly as base64; otherwise the mesh is built
			// from the XML lists.
			if (xmlPackedData != null)
			{
				PackedData = System.Convert.FromBase64String(xmlPackedData.InnerText);
			}
			else
			{
				// The handler is expected to fill the vertex, normal and face lists from the
				// element before they are read below.
				ReadDefault?.Invoke(this, new ReadDefaultEventArgs(xmlElement, gdmlLoader));
				BinarySpaces.SimNCCoreApi.FaceMesh unpackedData = BinarySpaces.SimNCCoreApi.FaceMesh.XCreate();
				// Normals are added only when a non-empty normal list exists.
				if ((normalList?.Normals.Count ?? 0) > 0)
				{
					unpackedData.XAddNormals(normalList.Normals.Select((n) => n.Coordinates).ToArray());
				}
				unpackedData.XAddVertices(vertexList.Vertices.Select((v) => (BinarySpaces.SimNCApiBasics.SPoint3)v.Coordinates).ToArray());

				foreach (Face nodeFace in faceList.Faces)
				{
					// Faces without a colour keep an unset material; coloured faces start from the
					// default material with only the colour replaced.
					BinarySpaces.SimNCApiBasics.SMaterial material = BinarySpaces.SimNCApiBasics.SMaterial.NOT_SET;
					if (nodeFace.Color != null)
					{
						material = Material.ToApi(Material.Default);
						material.Color = new BinarySpaces.SimNCApiBasics.SColor((System.Drawing.Color)nodeFace.Color);
					}
					// Indices are narrowed to uint for the native call.
					uint[] vertices = nodeFace.VertexIndices.Indices.Select((i) => (uint)i).ToArray();
					uint[] normals = nodeFace.NormalIndices == null ? null : nodeFace.NormalIndices.Indices.Select((i) => (uint)i).ToArray();
					uint unused;
					// The result of each AddFace is not checked, so a bad face does not stop
					// reading.
					unpackedData.AddFace(vertices, normals, material, 0, out unused);
				}
				// Packs the built mesh into PackedData; SetFaceMesh also clears the lists and sets
				// overrideMaterial, which is then read again below.
				SetFaceMesh(unpackedData);
				unpackedData.Dispose();
			}
			// The attributes are read last so they overwrite what SetFaceMesh reset.
			solidType = (SolidType)xmlElement.GetAttribute("solidType").FromXml(typeof(SolidType));
			edgeAngle = (double?)xmlElement.GetAttribute("edgeAngle").FromXml(typeof(double?));
			overrideMaterial = ((bool?) xmlElement.GetAttribute("overrideMaterial").FromXml(typeof(bool?))).GetValueOrDefault();
			// A missing accuracy falls back to 0.5.
			accuracy = ((double?) xmlElement.GetAttribute("accuracy").FromXml(typeof(double?))).GetValueOrDefault(0.5);
		}

		/// <summary>
		/// Event called when reading GDML.
		/// </summary>
		public event EventHandler<ReadDefaultEventArgs> ReadDefault;

		/// <summary>
		/// write operation.
		/// </summary>
		/// <param name="xmlWriter">the current xml writer</param>
		/// <param name="gdmlSaver">call back functionality</param>
		public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			// Only packed data is written here; without it, writing is left entirely to the
			// WriteDefault handler.
			if (PackedData != null)
			{
				xmlWriter.WriteStartElement("FileReference");																					//GDML
				xmlWriter.WriteAttributeString("solidType", solidType.ToXml());																	//GDML
				// Accuracy is written only when it differs from the default of 0.5, so reading it
				// back gives the same value.
				if (!BinarySpaces.SimNCApiBasics.BS.IsEqual(Accuracy, 0.5)) { xmlWriter.WriteAttributeString("accuracy", Accuracy.ToXml()); }	//GDML
				if (edgeAngle != null) { xmlWriter.WriteAttributeString("edgeAngle", ((double)edgeAngle).ToXml()); }							//GDML
				xmlWriter.WriteStartElement("PackedData");																						//GDML
				// Line breaks keep the base64 text of large meshes in short lines.
				string base64Text = System.Convert.ToBase64String(PackedData, 0, PackedData.Length, Base64FormattingOptions.InsertLineBreaks);		//GDML
				xmlWriter.WriteString(base64Text);																									//GDML
				xmlWriter.WriteEndElement();																									//GDML
				xmlWriter.WriteEndElement();																									//GDML
			}
			else WriteDefault?.Invoke(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
		}

		/// <summary>
		/// Event called when this node is decomposed for writing GDML.
		/// </summary>
		public event EventHandler<WriteDefaultEventArgs> WriteDefault;

	}
}
