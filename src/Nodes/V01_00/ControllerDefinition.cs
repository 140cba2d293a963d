using System;
using System.Collections.ObjectModel;
using System.Xml;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version of the controller definition.
	/// </summary>
	[Serializable]
	public class ControllerDefinition : __Node
																 , ICustomXML
																 , ICustomXMLRead
																 , ICustomXMLWrite
																 , gdml.Nodes.V02_00.KeyNode
	{
		/// <summary>
		/// Add to the XML serialization callbacks this handler to read the XML node by yourself.
		/// </summary>
		public event EventHandler<ReadDefaultEventArgs> ReadDefault;
		/// <summary>
		/// Add to the XML serialization callbacks this handler to write the XML node by yourself.
		/// </summary>
		public event EventHandler<WriteDefaultEventArgs> WriteDefault;

		/// <summary>
		/// Add to the XML serialization callbacks this method to read the XML node by yourself.
		/// </summary>
		/// <param name="xmlElement">The XmlElement object representing the XML node.</param>
		/// <param name="gdmlLoader">The Loader for contacting the serialization framework.</param>
		public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
		{
			// With no handler attached, reading does nothing and the node keeps its constructor
			// values.
			ReadDefault?.Invoke(this, new ReadDefaultEventArgs(xmlElement, gdmlLoader));
		} // ReadNode

		/// <summary>
		/// Add to the XML serialization callbacks this method to write the XML node by yourself.
		/// </summary>
		/// <param name="xmlWriter">The XmlWriter object to write data into the XML node.</param>
		/// <param name="gdmlSaver">The Saver for contacting the serialization framework.</param>
		public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			// Writing only happens through the WriteDefault handlers; with none attached this node
			// emits nothing.
			OnWriteDefault(xmlWriter, gdmlSaver);
		} // WriteNode

		/// <summary>
		/// Invoke the WriteDefault event to save the working state of the node.
		/// </summary>
		/// <param name="xmlWriter">The writer to write the state.</param>
		/// <param name="gdmlSaver">The Saver for contacting the serialization framework.</param>
		protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			WriteDefault?.Invoke(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
		} // OnWriteDefault

		/// <summary>
		/// Flag indicating wether the files encryption.
		/// </summary>
		public virtual bool WasEncrypted
		{
			// This version never reports encryption, so callers can treat every instance as plain.
			get { return false; }
			// The setter throws, so code that copies flags generically must skip this property for
			// this version.
			internal set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Flag indicating wether the files signature.
		/// </summary>
		public virtual bool WasSigned
		{
			// Signing is never reported for this version either.
			get { return false; }
			// Like WasEncrypted, the setter throws on any assignment.
			internal set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// If true you may not delete, rename, copy or edit the file.
		/// </summary>
		public virtual bool IsReadOnly
		{
			get
			{
				// Always false here, so no edit or copy restriction comes from this class.
				return false;
			}
		}

		/// <summary>
		/// If not true you may not unlock, resign or decrypt or edit the file.
		/// </summary>
		public virtual bool IsProtected
		{
			get
			{
				// Always false here, so unlock or decrypt checks never block on this class.
				return false;
			}
		}

		/// <summary>
		/// Member for the id attribute.
		/// </summary>
		[GDMLAttribute(Use = Attributes.Use.Required)] private string id;
		/// <summary>
		/// Property for the id attribute.
		/// </summary>
		public string Id
		{
			get { return id; }
			set
			{
				// Only values accepted by MatchNCName are stored; a rejected value throws and
				// leaves the old id in place.
				if (!MatchNCName(value, false))
					throw new ArgumentException();
				id = value;
			}
		} // Id

		/// <summary>
		/// Constructor.
		/// </summary>
		public ControllerDefinition()
		{
			// Must run first so the required id attribute is never empty on a fresh node; for
			// example NodeID 42 gives "_42".
			MakeIDUnique();

			Annotations = new ObservableCollection<Annotation>();
			// Machine data is optional (0..1), so a new definition starts without it.
			MachineData = null;
			// Channel data is declared 1..1 but starts null, so it must be set before the node is
			// written.
			ChannelData = null;
			// An interpreter is created by default even though the element is declared 0..1.
			Interpreter = new Interpreter();
		} // ControllerDefinition

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as ControllerDefinition;

			// The id is copied as is, so a clone shares its id with the source until MakeIDUnique
			// is called.
			result.id = id;

			// New collection with cloned items, so edits to the clone's annotations never reach
			// the source.
			result.Annotations = new ObservableCollection<Annotation>(ListClone(this.annotations));
			result.MachineData = SafeClone(this.machineData);
			result.ChannelData = SafeClone(this.channelData);
			result.Interpreter = SafeClone(this.interpreter);

			return result;
		} // Clone

		/// <summary>
		/// Get the GDML version of this class for version checking.
		/// </summary>
		public override IO.GdmlVersion GdmlVersion { get { return IO.GdmlVersion.V01_00; } }

		/// <summary>
		/// Takes all values from another object.
		/// </summary>
		/// <param name="node">The source.</param>
		/// <param name="useVersion">The target version.</param>
		internal override void FillMembersFrom(__Node node, IO.GdmlVersion useVersion)
		{
			var source = node as ControllerDefinition;
			// The cast has no check, so a node of another type gives a NullReferenceException
			// here.
			this.id = source.id;
			this.Annotations = __Node.ConvertList<Annotation>(useVersion, source.Annotations);
			this.MachineData = __Node.Convert<CtrlMachineData>(useVersion, source.MachineData);
			this.ChannelData = __Node.Convert<ChannelData>(useVersion, source.ChannelData);
			this.Interpreter = __Node.Convert<Interpreter>(useVersion, source.Interpreter);

			// Base members are filled last, after this class's own children have been converted.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(Visitors.VisitorBase v)
		{
			// Annotations are visited before the definition itself, so a visitor sees children
			// first.
			foreach (var item in annotations)
			{
				item.Accept(v);
			} // foreach

			v.VisitControllerDefinition(this);
		} // Accept

		/// <summary>
		/// Help function to ensure the ID uniqueness without using a centralized entity registration.
		/// </summary>
		public void MakeIDUnique()
		{
			// Uniqueness rests only on NodeID; two nodes with the same NodeID would get the same
			// id.
			this.id = $"_{NodeID}";
		} // MakeIDUnique

		#region property Annotations

		/// <summary>
		/// Member for the Annotations classes..
		/// </summary>
		[GDMLElement]
		ObservableCollection<Annotation> annotations;

		/// <summary>
		/// Access to the <see cref="Annotation"/> classes.
		/// </summary>
		public ObservableCollection<Annotation> Annotations
		{
			get { return annotations; }
			internal set { SetElementCollection(ref annotations, value); }
		} // Annotations

		/// <summary>
		/// Helper method that returns the first Annotation with the given name if there is any.
		/// </summary>
		/// <param name="annotationName"></param>
		/// <param name="text">The Text of the annotation.</param>
		/// <returns>True if there is an annotation with this name.</returns>
		public bool TryGetAnnotation(string annotationName, out string text)
		{
			// Returns the first match only, so later duplicates of a name stay hidden; an
			// unmatched name gives null and false.
			foreach (var annotation in annotations)
			{
				if (annotation.AnnotationName == annotationName)
				{
					text = annotation.Text;
					return true;
				} // if
			} // foreach

			text = null;
			return false;
		} // TryGetAnnotation

		#endregion // Annotations

		#region property MachineData

		/// <summary>
		/// Member for the machineData element.
		/// </summary>
		[GDMLElement(0, 1)]
		private CtrlMachineData machineData;

		/// <summary>
		/// Access to the machine data definitions.
		/// </summary>
		public CtrlMachineData MachineData
		{
			get { return machineData; }
			// Unlike the other elements, this setter skips SetElement and stores the value
			// directly.
			set { machineData = value; }
		} // MachineData

		#endregion // property MachineData

		#region property ChannelData

		/// <summary>
		/// Member for the channelData element.
		/// </summary>
		[GDMLElement(1, 1)]
		ChannelData channelData;

		/// <summary>
		/// Access to the CNC channel data definitions.
		/// </summary>
		public ChannelData ChannelData
		{
			get { return channelData; }
			set { SetElement(ref channelData, value); }
		} // ChannelData

		#endregion // property ChannelData

		#region property Interpreter

		/// <summary>
		/// Member for the interpreter element.
		/// </summary>
		[GDMLElement(0,1)]
		Interpreter interpreter;

		/// <summary>
		/// Access to the interpreter element.
		/// </summary>
		public Interpreter Interpreter
		{
			get { return interpreter; }
			set { SetElement(ref interpreter, value); }
		} // Interpreter

		#endregion // property Interpreter
	} // class ControllerDefinition
} // namespace
