namespace gdml.Nodes.V01_00
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// <para><c>XSD Path: GDML/Structure/Assembly</c></para>
    /// </summary>
    [Serializable()]
    public class Assembly : __Node, ICustomXMLWrite
    {
        #region Fields

        /// <summary>
        /// <para>Child nodes of the shape describing component's shape.</para>
        /// <para>
        /// Emumeration name: <see cref="_Reference"/><br />
        /// Minimum occurance: <see cref="0"/><br />
        /// Maximum occurance: <see cref="unbounded"/>
        /// </para>
        /// </summary>
        [GDMLElement(0u, uint.MaxValue)]
        private ObservableCollection<Reference> references;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Assembly"/>.
        /// </summary>
        public Assembly()
            : base()
        {
            this.References = new ObservableCollection<Reference>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            Assembly clone = base.Clone() as Assembly;
            // New collection instance so the clone's references list is separate from this one's.
            clone.References = new ObservableCollection<Reference>(ListClone(this.references));
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be an Assembly, otherwise source is null and the next line throws.
            Assembly source = node as Assembly;
            this.References = ConvertList(useVersion, source.References);
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitAssembly(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children first, then references in list order.
            base.VisitChildren(v);

            foreach (Reference reference in this.references)
            {
                reference.Accept(v);
            }
        }

        /// <summary>
        /// When exporting, an <see cref="Assembly"/> is written as an empty node without child elements.
        /// Otherwise the <see cref="WriteDefault"/> event is raised.
        /// </summary>
        /// <param name="xmlWriter"></param>
        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            // Exporting writes just an empty Assembly element and none of the references.
            if (gdmlSaver.IsExporting)
            {
                // instead of writing all the references, just write an assembly node without any references!
                xmlWriter.WriteStartElement(Literal.Assembly);
                xmlWriter.WriteEndElement();
            }
            else
            {
                // Otherwise the writing is left entirely to WriteDefault subscribers; with no
                // subscriber nothing at all is written for this node.
                this.OnWriteDefault(xmlWriter, gdmlSaver);
            }
        }

        public event EventHandler<WriteDefaultEventArgs> WriteDefault;

        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            // Null-conditional invoke, so having no handler is not an error.
            this.WriteDefault?.Invoke(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the references that occur within this <see cref="Assembly"/>.
        /// <para>A reference constructs/instantiates an instance of a <see cref="gdml.Nodes.Reference.Structure"/> or a <see cref="gdml.Nodes.Reference.Component"/>.</para>
        /// <para>
        /// Enumeration name: <see cref="gdml.Nodes.V01_00.Reference"/>, <see cref="gdml.Nodes.V01_00._Reference"/>
        /// </para>
        /// </summary>
        public ObservableCollection<Reference> References
        {
            get
            {
                return this.references;
            }
            set
            {
                _ = SetAbstractElementCollection(ref this.references, value);
            }
        }

        #endregion Properties
    }
}
