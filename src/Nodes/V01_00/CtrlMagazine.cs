/*
 * Represents a tool magazine component that holds either one generic adapter or a list of adapter
 * entries, with a flag choosing which one is in use. ReadNode first raises ReadDefault, then sets
 * the flag from whether a GenericAdapter child exists and loads only that side. WriteNode writes
 * the shared component data followed by only the side the flag selects. Clone and FillMembersFrom
 * copy both sides and the flag, so the unused side stays in memory but is left out of the XML.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("Magazine")]
    public class CtrlMagazine : _Component, ICustomXML
    {
        [GDMLElement(Min = 0, Max = 1)]
        private GenericAdapter genericAdapter;

        [GDMLElement(Min = 0, Max = UInt32.MaxValue)]
        private ObservableCollection<AdapterEntry> adapterEntries = new ObservableCollection<AdapterEntry>();

        /// <summary>
        /// True means the generic adapter is saved and the entries are ignored; false means the
        /// reverse.
        /// </summary>
        private bool useGenericAdapter = true;

        public CtrlMagazine()
        {
            this.useGenericAdapter = true;
        }

        public override object Clone()
        {
            var newObj = (CtrlMagazine) base.Clone();
            newObj.adapterEntries = new ObservableCollection<AdapterEntry>(__Node.ListClone<AdapterEntry>(this.adapterEntries));
            newObj.genericAdapter = SafeClone(this.genericAdapter);
            newObj.useGenericAdapter = this.useGenericAdapter;
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as CtrlMagazine;
            // Copies the entries and the adapter by cloning rather than converting them to
            // useVersion, and assigns the fields directly instead of using the setters.
            this.adapterEntries = new ObservableCollection<AdapterEntry>(__Node.ListClone<AdapterEntry>(n.adapterEntries));
            this.genericAdapter = SafeClone(n.genericAdapter);
            this.useGenericAdapter = n.useGenericAdapter;
            base.FillMembersFrom(node, useVersion);
        }

        public override BinarySpaces.SimNCControllerApi.EMachineComponentType ComponentType
        {
            get { return BinarySpaces.SimNCControllerApi.EMachineComponentType.Magazine; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCtrlMagazine(this);
        }

        /// <summary>
        /// Only the inherited accesses are visited; neither the generic adapter nor the adapter
        /// entries are passed to the visitor.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        public ObservableCollection<AdapterEntry> AdapterEntries
        {
            get { return this.adapterEntries; }
            set { this.SetElementCollection(ref this.adapterEntries, value); }
        }

        public GenericAdapter GenericAdapter
        {
            get { return this.genericAdapter; }
            set { this.SetElement(ref this.genericAdapter, value); }
        }

        [DefaultValue(true)]
        public bool UseGenericAdapter
        {
            get { return this.useGenericAdapter; }
            set { this.useGenericAdapter = value; }
        }

        public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            // ReadDefault handlers run before the adapter data is reset, so any adapter or entries
            // they set are overwritten below.
            this.OnReadDefault(xmlElement, gdmlLoader);
            this.GenericAdapter = null;
            this.AdapterEntries.Clear();
            var genericAdapterNode = xmlElement.SelectSingleNode("GenericAdapter") as XmlElement;
            var adapterEntriesNodes = xmlElement.SelectNodes("AdapterEntry");
            // A GenericAdapter child takes precedence and any AdapterEntry children are ignored.
            // For example, an element with one GenericAdapter and two AdapterEntry children loads
            // with useGenericAdapter true and an empty entry list.
            if (genericAdapterNode != null)
            {
                this.useGenericAdapter = true;
                this.genericAdapter = gdmlLoader.ReadNode(genericAdapterNode, null, typeof(GenericAdapter)) as GenericAdapter;
                this.adapterEntries.Clear();
            }
            else
            {
                // Without a GenericAdapter child the magazine switches to entry mode even when no
                // AdapterEntry children exist, which leaves the flag false and the list empty.
                this.useGenericAdapter = false;
                this.genericAdapter = null;
                foreach (XmlElement adapterEntryNode in adapterEntriesNodes)
                {
                    this.adapterEntries.Add(gdmlLoader.ReadNode(adapterEntryNode, null, typeof(AdapterEntry)) as AdapterEntry);
                }
            }
        }

        public event EventHandler<ReadDefaultEventArgs> ReadDefault;

        private void OnReadDefault(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            EventHandler<ReadDefaultEventArgs> handler = this.ReadDefault;
            if (handler != null)
            {
                handler(this, new ReadDefaultEventArgs(xmlElement, gdmlLoader));
            }
        }

        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            xmlWriter.WriteStartElement("Magazine");
            // Null names are written as empty attributes, so both attributes are always present in
            // the output.
            xmlWriter.WriteAttributeString("nodeName", this.NodeName ?? "");
            xmlWriter.WriteAttributeString("componentName", this.ComponentName ?? "");
            foreach (Access access in this.Accesses)
            {
                gdmlSaver.WriteNode(access, null, xmlWriter);
            }

            // Only one side is saved, so a later ReadNode rebuilds the flag from whichever side
            // appears in the XML.
            if (this.useGenericAdapter)
            {
                gdmlSaver.WriteNode(this.genericAdapter, null, xmlWriter);
            }
            else
            {
                foreach (AdapterEntry adapterEntry in this.adapterEntries)
                {
                    gdmlSaver.WriteNode(adapterEntry, null, xmlWriter);
                }
            }
            xmlWriter.WriteEndElement();
        }

        public event EventHandler<WriteDefaultEventArgs> WriteDefault;

        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            EventHandler<WriteDefaultEventArgs> handler = this.WriteDefault;
            if (handler != null)
            {
                handler(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
            }
        }
    }
}
