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
            /// Represents a machine component, such as a spindle.
            /// </summary>
            [Serializable]
            public class MachineComponent : _Node, IUniqueId
            {
                /// <summary>
                /// The id is assigned from the NodeID at construction, so every new component
                /// starts with a distinct NCName without going through the Id check.
                /// </summary>
                public MachineComponent()
                {
                    MakeIDUnique();
                    child = null;
                }

                #region Member variables
                [GDMLElement(0, 1)]
                private _ChildNode child;

                /// <summary>
                /// The identifier of the machine component.
                /// </summary>
                [GDMLAttribute(Use = Use.Required)]
                private String id;
                #endregion
                #region Access methods

                /// <summary>
                /// Gets/sets the child node.
                /// </summary>
                [GDMLChildren()]
                public _ChildNode Child
                {
                    get { return child; }
                    set { SetAbstractElement(ref child, value); }
                }

                /// <summary>
                /// Gets/sets the unique identifier of the machine component.
                /// This identifier can then used in <see cref="Nodes.V02_00.MachineSetup"/>
                /// and <see cref="Nodes.V02_00.MachineComponentRef"/> nodes.
                /// Note that the identifier shall be an NCName.
                /// </summary>
                /// <exception cref="ArgumentException">Thrown when the value is not an NCName.</exception>
                public virtual String Id
                {
                    get { return id; }
                    // A value that does not match an NCName is rejected with ArgumentException and
                    // leaves the old id in place.
                    set
                    {
                        if (!MatchNCName(value))
                            throw new ArgumentException();
                        id = value;
                    }
                }

                /// <summary>
                /// Gives the identifier an unique, default value, based on the <see cref="__Node.NodeID"/>.
                /// </summary>
                public void MakeIDUnique()
                {
                    this.id = "MachineComponent-" + this.NodeID;
                }

                #endregion
                #region Clone
                /// <summary>
                /// The id is copied after the base clone, so the copy keeps the source id instead
                /// of its own generated one.
                /// </summary>
                public override object Clone()
                {
                    MachineComponent clone = (base.Clone() as MachineComponent);
                    clone.id = id;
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
                    MachineComponent from = (node as MachineComponent);
                    id = from.id;
                    // The child is converted through its abstract type, so a child of any concrete
                    // node type survives the version change.
                    Child = ConvertAbstract<_ChildNode>(useVersion, from.Child);
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitMachineComponent(MachineComponent)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    v.VisitMachineComponent(this);
                }
                #endregion

                public override void VisitChildren(VisitorBase v)
                {
                    base.VisitChildren(v);
                    if (child != null)
                        child.Accept(v);
                }

            }
        }
    }
}
