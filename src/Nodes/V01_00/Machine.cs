using System;
using gdml.Visitors;
using gdml.Attributes;
using gdml.IO;

namespace gdml
{
    namespace Nodes
    {
        namespace V01_00
        {
            /// <summary>
            /// Represents a machine, such as a Lathe.
            /// </summary>
            [Serializable]
            public class Machine : _Node
            {
                /// <summary>
                /// The machine holds at most one child node, which is where configuration lookup
                /// starts.
                /// </summary>
                public Machine()
                {
                    child = null;
                }

                #region Member variables
                [GDMLElement(0, 1)]
                private _ChildNode child;
                #endregion
                #region Clone
                public override object Clone()
                {
                    Machine clone = (base.Clone() as Machine);
                    clone.Child = SafeClone(child);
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
                    Machine from = (node as Machine);
                    // The child is passed as an argument, as in MachineComponent, so a null child
                    // stays null.
                    Child = ConvertAbstract<_ChildNode>(useVersion, from.Child);
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitMachine(Machine)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    v.VisitMachine(this);
                }
                #endregion

                public override void VisitChildren(VisitorBase v)
                {
                    base.VisitChildren(v);
                    if (child != null)
                        child.Accept(v);
                }



				/// <summary>
                /// Gets/sets the child component of this node.
                /// </summary>
                [GDMLChildren()]
                public _ChildNode Child
                {
                    get { return child; }
                    set { SetAbstractElement(ref child, value); }
                }

                /// <summary>
                /// Applies the relevant settings for the specified configuration.
                /// </summary>
                /// <param name="basePath">Base file path for loading external GDMLs.</param>
                /// <param name="owner">If null, this at runtime. Otherwise this is the owner at edit time.</param>
                /// <param name="configuration">Configuration</param>
                /// <returns>True if something changed.</returns>
                public Boolean ApplyConfiguration(String basePath, __Node owner, Configuration configuration)
                {
                    Boolean changed = false;
                    Find<ComponentReference> find = new Find<ComponentReference>();
                    if (find.Apply(this, true))
                    {

                        foreach (ComponentReference CR in find.FoundNodes)
                        {
                            Boolean needsReload = false;
                            // With no configuration or no assembly, each reference goes back to
                            // its own referenced file and component.
                            if (configuration == null || configuration.Assembly == null)
                                needsReload = ApplySelf(CR, needsReload);
                            else
                            {
                                Boolean referenceFound = false; // Indicates that we have found a reference in the configuration
                                foreach (Reference assemblyRef in configuration.Assembly.References)
                                {
                                    // References are matched by location against the reference id,
                                    // with null and empty counting as equal; when several match,
                                    // the last one wins while the reload flags build up.
                                    if (assemblyRef.Location.EmptyIfNull() == CR.Id.EmptyIfNull())
                                    {
                                        referenceFound = true;
                                        needsReload |= CR.CurrentFile.EmptyIfNull() != assemblyRef.ReferencedFile.EmptyIfNull();
                                        CR.CurrentFile = assemblyRef.ReferencedFile.EmptyIfNull();
                                        needsReload |= CR.CurrentComponent.EmptyIfNull() != assemblyRef.ReferencedComponent.EmptyIfNull();
                                        CR.CurrentComponent = assemblyRef.ReferencedComponent.EmptyIfNull();
                                    }
                                }
                                // A reference that the configuration does not mention goes back to
                                // its own defaults instead of keeping a value left by an earlier
                                // configuration.
                                if (!referenceFound) // Workaround for simulator/control state inconsitencies
                                {
                                    needsReload = ApplySelf(CR, needsReload);
                                }
                            }
                            if (needsReload)
                                CR.Reload(basePath, owner);
                            // A true result means at least one reference was reloaded.
                            changed |= needsReload;
                        }
                    }
                    return changed;
                }

                /// <summary>
                /// Compares before assigning so the flag reflects a real change; null and empty are
                /// treated as equal, so moving from null to empty does not reload.
                /// </summary>
                private static bool ApplySelf(ComponentReference CR, bool thisChanged)
                {
                    thisChanged |= CR.CurrentFile.EmptyIfNull() != CR.ReferencedFile.EmptyIfNull();
                    CR.CurrentFile = CR.ReferencedFile.EmptyIfNull();
                    thisChanged |= CR.CurrentComponent.EmptyIfNull() != CR.ReferencedComponent.EmptyIfNull();
                    CR.CurrentComponent = CR.ReferencedComponent.EmptyIfNull();
                    return thisChanged;
                }
            }
        }
    }
}
