using System;
using gdml.Visitors;
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V02_00;

namespace gdml
{
    namespace Nodes
    {
        namespace V01_00
        {
            /// <summary>
            /// Contains the full description of machine in GDML v1.0
            /// and the optional machine data.
            /// </summary>
            [Serializable]
            public class MachineDefinition : _Node, KeyNode, System.ICloneable
            {
                /// <summary>
                /// The machine is required with exactly one occurrence, so the constructor creates
                /// one, while the machine data stays optional and starts as null.
                /// </summary>
                public MachineDefinition()
                {
                    this.Machine = new Machine();
                    this.MachineData = null;
                }

                #region Member variables
                /// <summary>
                /// Machine description.
                /// </summary>
                [GDMLElement(1, 1)]
                private Machine machine;

                /// <summary>
                /// Optional machine data.
                /// </summary>
                [GDMLElement(0, 1)]
                private MachineData machineData;
                #endregion

                #region Clone
                /// <summary>
                /// AlwaysClone is used for the required machine and SafeClone for the machine data,
                /// which may be null.
                /// </summary>
                public override object Clone()
                {
                    MachineDefinition clone = (base.Clone() as MachineDefinition);
                    clone.Machine = AlwaysClone(machine);
                    clone.MachineData = SafeClone(machineData);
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
                    MachineDefinition from = (node as MachineDefinition);
                    // The machine is converted to the target version before the machine data, and
                    // both are converted before the base call.
                    this.Machine = Convert(useVersion, from.Machine);
                    this.MachineData = Convert(useVersion, from.MachineData);
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitMachineDefinition(MachineDefinition)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    v.VisitMachineDefinition(this);
                }
                #endregion

                public override void VisitChildren(VisitorBase v)
                {
                    base.VisitChildren(v);
                    if (machine != null)
                        machine.Accept(v);
                    if (machineData != null)
                        machineData.Accept(v);
                }

                /// <summary>
                /// Gets/sets the machine.
                /// </summary>
                [GDMLChildren(Ignore=true)]
                public Machine Machine
                {
                    get { return machine; }
                    set { SetElement(ref machine, value); }
                }

                /// <summary>
                /// Gets/sets the machine data.
                /// </summary>
                public MachineData MachineData
                {
                    get { return machineData; }
                    set { SetElement(ref machineData, value); }
                }


                #region Protection state
                /// <summary>
                /// Gets/sets whether or not this Machine Description Node was encrypted.
                /// </summary>
                public virtual Boolean WasEncrypted
                {
                    get { return false; }
                    internal set { }
                }


                /// <summary>
                /// Gets/sets whether or not this Machine Description Node was signed.
                /// </summary>
                public virtual Boolean WasSigned
                {
                    get { return false; }
                    internal set { }
                }

                /// <summary>
                /// Gets whether or not the Machine Description Node has been previously protected.
                /// </summary>
                public virtual Boolean IsProtected
                {
                    get { return false; }
                }
                #endregion
            }
        }
    }
}
