/*
 * Adds an optional controller configuration to the inherited channel members and reads and writes
 * its own XML. ReadNode fills the inherited components, kinematics definitions and initial
 * kinematics, plus the configuration, from child elements, and WriteNode emits the same children
 * inside one element named by __Node.GetXmlElementName for the runtime type. The configuration
 * getter creates one on demand, so visiting, cloning and writing test the field instead. Clone and
 * FillMembersFrom copy only the configuration and leave inherited members to the base calls.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using System.ComponentModel;
using System.Xml;
using gdml.Nodes.V02_00;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Channel : _Channel, ICustomXML, ICustomXMLRead, ICustomXMLWrite
    {
        [GDMLElement(MinOccurrence = 0, MaxOccurrence = 1)]
        private CtrlConfiguration configuration = default(CtrlConfiguration);

        public Channel () : base()
        {
            Configuration = null;
        }

        public override object Clone()
        {
            var c = (Channel)base.Clone();
            {
                // Cloning the field rather than reading the property means a channel without a
                // configuration does not gain one just by being cloned.
                c.Configuration = SafeClone<CtrlConfiguration>(configuration);
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var source = node as Channel;
            {
                Configuration = Convert<CtrlConfiguration>(useVersion, source.configuration);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitChannel(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Using the field keeps visiting from creating an empty configuration; the call goes
            // straight to Visit_CtrlConfiguration, the same method CtrlConfiguration.Accept calls.
            if (configuration != null) v.Visit_CtrlConfiguration(configuration);
        }

        public CtrlConfiguration Configuration
        {
            get
            {
                // The getter never returns null: reading Configuration on a channel with none
                // stores and returns a new empty CtrlConfiguration, which from then on counts as
                // present for WriteNode.
                if (configuration == null) configuration = new CtrlConfiguration();
                return configuration;
            }
            set { SetElement<CtrlConfiguration>(ref configuration, value); }
        }

        public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
        {
            // Reading is done only when at least one handler is subscribed to ReadDefault; with
            // none the method returns without touching the node.
            if (ReadDefaultListeners == null) return;
            // Component and KinematicsDefinition children are appended to the inherited lists, so
            // reading into a node that already has entries keeps those entries.
            foreach (XmlElement e in xmlElement.SelectNodes("Component"))
            {
                Components.Add(gdmlLoader.ReadNode(e, null, typeof(Component)) as Component);
            }
            foreach (XmlElement e in xmlElement.SelectNodes("KinematicsDefinition"))
            {
                KinematicsDefinitions.Add(gdmlLoader.ReadNode(e, null, typeof(KinematicsDefinition)) as KinematicsDefinition);
            }
            var kinematicsPositionElement = xmlElement.SelectSingleNode("KinematicsPosition") as XmlElement;
            if (kinematicsPositionElement != null)
            {
                // A KinematicsPosition element clears any existing initial kinematics first. If it
                // contains both InitialKinematics and PreferedKinematics, the second read
                // overwrites the first, so the PreferedKinematics node is the one kept; with
                // neither, the property stays null.
                InitialKinematics = null;
                var initialKinematicsElement = kinematicsPositionElement.SelectSingleNode("InitialKinematics") as XmlElement;
                if (initialKinematicsElement != null)
                {
                    InitialKinematics = gdmlLoader.ReadNode(initialKinematicsElement, null, typeof(_InitialKinematics)) as _InitialKinematics;
                }
                var preferedKinematicsElement = kinematicsPositionElement.SelectSingleNode("PreferedKinematics") as XmlElement;
                if (preferedKinematicsElement != null)
                {
                    InitialKinematics = gdmlLoader.ReadNode(preferedKinematicsElement, null, typeof(_InitialKinematics)) as _InitialKinematics;
                }
            }
            var configurationElement = xmlElement.SelectSingleNode("Configuration") as XmlElement;
            if (configurationElement != null)
            {
                configuration = gdmlLoader.ReadNode(configurationElement, null, typeof(CtrlConfiguration)) as CtrlConfiguration;
            }
        }

        private EventHandler<ReadDefaultEventArgs> ReadDefaultListeners;
        public event EventHandler<ReadDefaultEventArgs> ReadDefault
        {
            add { ReadDefaultListeners += value; }
            remove { ReadDefaultListeners -= value; }
        }

        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            // Components, kinematics definitions, position and configuration are all written as
            // direct children of the channel element, where the reader looks for them.
            xmlWriter.WriteStartElement(__Node.GetXmlElementName(this.GetType()));
            foreach (Component e in Components)
            {
                gdmlSaver.WriteNode(e, null, xmlWriter);
            }
            foreach (KinematicsDefinition e in KinematicsDefinitions)
            {
                gdmlSaver.WriteNode(e, null, xmlWriter);
            }
            if (InitialKinematics != null)
            {
                xmlWriter.WriteStartElement("KinematicsPosition");
                gdmlSaver.WriteNode(InitialKinematics, null, xmlWriter);
                xmlWriter.WriteEndElement();
            }
            // Testing the field rather than the property keeps the lazy getter from adding an
            // empty configuration during a save; the property read inside the block then returns
            // that same existing object.
            if (configuration != null)
            {
                gdmlSaver.WriteNode(Configuration, null, xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        private EventHandler<WriteDefaultEventArgs> WriteDefaultListeners;
        public event EventHandler<WriteDefaultEventArgs> WriteDefault
        {
            add { WriteDefaultListeners += value; }
            remove { WriteDefaultListeners -= value; }
        }

        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            EventHandler<WriteDefaultEventArgs> handler = WriteDefaultListeners;
            if (handler != null) handler(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }
    }
}
