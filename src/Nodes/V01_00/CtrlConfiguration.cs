/*
 * Models the V01_00 controller configuration, serialized under the element name Configuration, as
 * an observable list of Parameter nodes that may be empty. Clone copies the list through ListClone
 * into a new collection, FillMembersFrom rebuilds it with ConvertList, and VisitChildren passes
 * the visitor to each parameter. Channel holds one of these and reads it from its Configuration
 * child element.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using gdml.Nodes.V02_00;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    [GDMLNodeName("Configuration")]
    public class CtrlConfiguration : __Node
    {
        ///<summary>
        ///<para>Parameters. This list might be empty but this node is required in the gdml file</para>
        ///</summary>
        [GDMLElement(MinOccurrence = 0, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<Parameter> parameters = default(ObservableCollection<Parameter>);

        public CtrlConfiguration () : base()
        {
            // The list starts empty rather than null, which VisitChildren and Clone depend on.
            Parameters = new ObservableCollection<Parameter>();
        }

        public override object Clone()
        {
            var c = (CtrlConfiguration)base.Clone();
            {
                c.Parameters = new ObservableCollection<Parameter>(ListClone<Parameter>(parameters));
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var source = node as CtrlConfiguration;
            {
                Parameters = ConvertList<Parameter>(useVersion, source.Parameters);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            // This is the same visitor method that Channel.VisitChildren calls directly on its
            // configuration.
            v.Visit_CtrlConfiguration(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (IAccepting e in parameters) e.Accept(v);
        }

        public ObservableCollection<Parameter> Parameters
        {
            get { return parameters; }
            // The setter is internal; Interpreter exposes the same kind of list with a public
            // setter.
            internal set { SetElementCollection<Parameter>(ref parameters, value); }
        }
    }
}
