using System;
using gdml.Visitors;
using gdml.Attributes;
using gdml.IO;
using System.Collections.ObjectModel;

namespace gdml
{
    namespace Nodes
    {
        namespace V01_00
        {
            /// <summary>
            /// Represents the machine data.
            /// </summary>
            [Serializable]
            public class MachineData : __Node
            {
                /// <summary>
                /// Holds the named configurations; the list starts empty rather than null, so the
                /// lookup and the visit can run over it.
                /// </summary>
                public MachineData()
                {
                    this.Configuration = new ObservableCollection<Configuration>();
                }

                #region Member variables
                /// <summary>
                /// Any number of configurations is allowed, and names are not checked for being
                /// unique.
                /// </summary>
                [GDMLElement(0, uint.MaxValue)]
                private ObservableCollection<Configuration> configuration;
                #endregion
                #region Clone
                public override object Clone()
                {
                    MachineData clone = (base.Clone() as MachineData);
                    clone.Configuration = new ObservableCollection<Configuration>(ListClone(configuration));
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
                    MachineData from = (node as MachineData);
                    this.Configuration = ConvertList(useVersion, from.Configuration);
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitMachineData(MachineData)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    v.VisitMachineData(this);
                }
                #endregion

                public override void VisitChildren(VisitorBase v)
                {
                    base.VisitChildren(v);
                    foreach (Configuration c in configuration)
                        c.Accept(v);
                }

                /// <summary>
                /// Gets/sets the list of configurations available in this GDML file.
                /// </summary>
                public ObservableCollection<Configuration> Configuration
                {
                    get { return configuration; }
                    internal set { SetElementCollection(ref configuration, value); }
                }

                /// <summary>
                /// Finds the configuration with the specified name.
                /// </summary>
                /// <param name="configurationName">Name of configuration to find.</param>
                /// <param name="configuration">Out. Is set to the configuration, if found. Null otherwise.</param>
                /// <returns>True if configuration was found, false otherwise.</returns>
                public Boolean TryGetConfiguration(String configurationName, out Configuration configuration)
                {
                    foreach (Configuration config in this.configuration)
                        if (config.ConfigurationName == configurationName)
                        {
                            configuration = config;
                            return true;
                        }
                    configuration = null;
                    return false;
                }
            }
        }
    }
}
