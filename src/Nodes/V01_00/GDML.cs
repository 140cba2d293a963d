/*
 * Models the root node of a version 1.0 document: a version number, an optional machine
 * definition, and three ordered collections of controller definitions, machine components and
 * machine setups. The constructor validates a license through the .NET LicenseManager and creates
 * empty collections, and Dispose releases that license. Clone, FillMembersFrom, VisitChildren and
 * WriteNode all handle the members in the same order: machine definition, then controller
 * definitions, components and setups, matching Priority 0 to 3 on the child properties. WriteNode
 * has two modes: a normal save writes every child through the saver, while an export writes only
 * the version and hands the machine definition to WriteDefault subscribers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.Visitors;
using System.Xml;
using gdml.IO;
using gdml.Attributes;
using System.ComponentModel;

namespace gdml
{
    namespace Nodes
    {
        namespace V01_00
        {
            [Serializable]
            [LicenseProvider(typeof(LicenseProviderEnterprise))]
            public class GDML : __Node, IDisposable, ICustomXMLWrite
            {
                public GDML()
                {
                    // LicenseManager.Validate throws a LicenseException when the provider named in
                    // the LicenseProvider attribute grants no license, so a GDML cannot be
                    // constructed without one; this runs before any member is set.
                    license = LicenseManager.Validate(typeof(GDML), this);
                    // Matches the default and Fixed flag declared on the version field; only
                    // construction, Clone and FillMembersFrom assign it, since Version has only a
                    // getter.
                    version=1.0;
                    this.MachineDefinition = null;
                    // The collections start empty rather than null because VisitChildren and
                    // WriteNode iterate them without null checks.
                    ControllerDefinitions = new ObservableCollection<ControllerDefinition>();
                    MachineComponents = new ObservableCollection<MachineComponent>();
                    MachineSetups = new ObservableCollection<MachineSetup>();
                }

                #region Member variables
                [GDMLAttribute (1.0, Format = "##0.0", Use = Use.Required, Fixed = true)]
                private double version;
                [GDMLElement(0, 1)]
                private MachineDefinition machineDefinition;
                [GDMLElement(0, uint.MaxValue)]
                private ObservableCollection<ControllerDefinition> controllerDefinitions;
                [GDMLElement(0, uint.MaxValue)]
                private ObservableCollection<MachineComponent> machineComponents;
                [GDMLElement(0, uint.MaxValue)]
                private ObservableCollection<MachineSetup> machineSetups;
/// <summary>
/// Excluded from serialization, so an instance restored by a formatter can hold null here; Dispose
/// checks for that before releasing it.
/// </summary>
[NonSerialized]
                private License license;


                /// <summary>
                /// Occurs when the machine definition is to be written during an export.
                /// </summary>
                public event EventHandler<WriteDefaultEventArgs> WriteDefault;




                #endregion

                #region Clone
                public override object Clone()
                {
                    // The base clone must be a GDML for this cast to work. Each collection is then
                    // rebuilt as a new ObservableCollection, so the clone and the original never
                    // share a collection object, and the machine definition goes through SafeClone
                    // because it may be null.
                    GDML clone = (base.Clone() as GDML);
                    clone.version = version;
                    clone.MachineDefinition = SafeClone(machineDefinition);
                    clone.ControllerDefinitions = new ObservableCollection<ControllerDefinition>(ListClone(controllerDefinitions));
                    clone.MachineComponents = new ObservableCollection<MachineComponent>(ListClone(machineComponents));
                    clone.MachineSetups = new ObservableCollection<MachineSetup>(ListClone(machineSetups));
                    return clone;
                }
                #endregion

                /// <summary>
                /// Gets the version of GDML format with which this node is compatible.
                /// </summary>
                public override GdmlVersion GdmlVersion
                {
                    get { return GdmlVersion.V01_00; }
                }

                #region Boilerplate(non-public)
                internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
                {
                    // The node must be a GDML: otherwise the as cast yields null and the first
                    // field access throws. Own members are filled before base.FillMembersFrom, and
                    // each child passes through Convert or ConvertList with useVersion.
                    GDML from = (node as GDML);
                    version = from.version;
                    this.MachineDefinition = Convert(useVersion, from.MachineDefinition);
                    ControllerDefinitions = (ConvertList(useVersion, from.ControllerDefinitions));
                    MachineComponents = (ConvertList(useVersion, from.MachineComponents));
                    MachineSetups = (ConvertList(useVersion, from.MachineSetups));
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitGDML(GDML)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    v.VisitGDML(this);
                }
                #endregion

                /// <summary>
                /// Base children are visited first, then the members in save order; the collections
                /// must be non-null, which the constructor provides.
                /// </summary>
                public override void VisitChildren(VisitorBase v)
                {
                    base.VisitChildren(v);
                    if (machineDefinition != null)
                        machineDefinition.Accept(v);
                    foreach (ControllerDefinition cd in controllerDefinitions)
                        cd.Accept(v);
                    foreach (MachineComponent mc in machineComponents)
                        mc.Accept(v);
                    foreach (MachineSetup ms in machineSetups)
                        ms.Accept(v);
                }

                /// <summary>
                /// Gets the GDML version information.
                /// </summary>
                public Double Version
                {
                    get { return version; }
                }

                /// <summary>
                /// Gets/sets the machine definition, and all its type definitions.
                /// </summary>
                [GDMLChildren(Priority = 0)]
                public MachineDefinition MachineDefinition
                {
                    get { return machineDefinition; }
                    set { SetElement(ref machineDefinition, value); }
                }

                /// <summary>
                /// Gets/sets the list of controller definitions in this GDML.
                /// </summary>
                [GDMLChildren(Priority = 1)]
                public ObservableCollection<ControllerDefinition> ControllerDefinitions
                {
                    get { return controllerDefinitions; }
                    // Only this assembly can replace the collection; outside code changes its
                    // contents through the getter.
                    internal set { SetElementCollection(ref controllerDefinitions, value); }
                }

                /// <summary>
                /// Gets/sets the list of machine components in this GDML.
                /// </summary>
                [GDMLChildren(Priority = 2)]
                public ObservableCollection<MachineComponent> MachineComponents
                {
                    get { return machineComponents; }
                    internal set { SetElementCollection(ref machineComponents, value); }
                }

                /// <summary>
                /// Gets/sets the list of machine setups in this GDML.
                /// </summary>
                [GDMLChildren(Priority = 3)]
                public ObservableCollection<MachineSetup> MachineSetups
                {
                    get { return machineSetups; }
                    internal set { SetElementCollection(ref machineSetups, value); }
                }

                #region IDisposable Members

                /// <summary>
                /// Implementation of <see cref="IDisposable.Dispose()"/>
                /// </summary>
                public void Dispose()
                {
                    // Dispose(true) releases the license, and SuppressFinalize tells the runtime
                    // not to finalize this object afterwards.
                    Dispose(true);
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Allows special customization of the destructor behavior.
                /// </summary>
                /// <param name="disposing">Indicated whether this is the 
                /// first call to the destructor.</param>
                protected void Dispose(Boolean disposing)
                {
                    // Only the disposing path touches the license, because it is another managed
                    // object; the null check covers instances whose license field was never set.
                    if (disposing)
                    {
                        if (license != null)
                        {
                            license.Dispose();
                        }
                    }
                }
                #endregion

                public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
                {
                    // The handler is copied to a local first, so an unsubscribe between the null
                    // check and the call cannot leave a null delegate to invoke.
                    EventHandler<WriteDefaultEventArgs> h = this.WriteDefault;
                    WriteDefaultEventArgs wde = new WriteDefaultEventArgs(xmlWriter, gdmlSaver);
                    // In export mode, only the start element, the version attribute and the
                    // machine definition are written; controller definitions, components and
                    // setups are left out. The machine definition is written only if it exists and
                    // WriteDefault has a subscriber, which receives it as sender together with the
                    // writer and saver.
                    if (gdmlSaver.IsExporting)
                    {
                        // Write begin element.
                        xmlWriter.WriteStartElement("gdml");
                        // Write version attribute.
                        xmlWriter.WriteAttributeString("version", gdml.Attributes.ExtensionMethods.ToXml(version, "##0.0"));
                        // Write machine definition
                        if (machineDefinition != null && h != null)
                            h(machineDefinition, wde);
                        // Write end element.
                        xmlWriter.WriteEndElement();
                    }
                    else // Is not export, i.e. this is a normal save.
                    {
                        // Write begin element.
                        xmlWriter.WriteStartElement("gdml");
                        // Write version attribute.
                        xmlWriter.WriteAttributeString("version", gdml.Attributes.ExtensionMethods.ToXml(version, "##0.0"));
                        // Write machine definition
                        if (machineDefinition != null)
                            gdmlSaver.WriteNode(machineDefinition, null, xmlWriter);
                        // Write controller definitions
                        foreach (ControllerDefinition cd in controllerDefinitions)
                            gdmlSaver.WriteNode(cd, null, xmlWriter);
                        // Write machine components
                        foreach (MachineComponent mc in machineComponents)
                            gdmlSaver.WriteNode(mc, null, xmlWriter);
                        // Write machine setups
                        foreach (MachineSetup ms in machineSetups)
                            gdmlSaver.WriteNode(ms, null, xmlWriter);
                        // Write end element.
                        xmlWriter.WriteEndElement();
                    }
                }
            }
        }
    }
}
