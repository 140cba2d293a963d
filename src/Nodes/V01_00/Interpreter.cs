/*
 * Models a V01_00 interpreter node as an observable, possibly empty list of Parameter children.
 * Clone copies the list into a new collection through ListClone, FillMembersFrom rebuilds it for
 * the requested version with ConvertList, and VisitChildren passes the visitor to each parameter
 * after the base visit.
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
    public class Interpreter : __Node
    {
        ///<summary>
        ///<para>Parameters. This list might be empty but this node is required in the gdml file</para>
        ///</summary>
        [GDMLElement(MinOccurrence = 0, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<Parameter> parameters = default(ObservableCollection<Parameter>);

        public Interpreter () : base()
        {
            // Creating the list here means VisitChildren can iterate a new instance without a null
            // check.
            Parameters = new ObservableCollection<Parameter>();
        }

        public override object Clone()
        {
            var c = (Interpreter)base.Clone();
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
            var c = node as Interpreter;
            {
                // node must be an Interpreter; another type leaves c null and reading c.Parameters
                // throws NullReferenceException.
                Parameters = ConvertList<Parameter>(useVersion, c.Parameters);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitInterpreter(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (IAccepting e in parameters) e.Accept(v);
        }

        public ObservableCollection<Parameter> Parameters
        {
            get { return parameters; }
            // Unlike CtrlConfiguration, the setter is public, so callers can replace the whole
            // list, and each replacement goes through SetElementCollection.
            set { SetElementCollection<Parameter>(ref parameters, value); }
        }
    }
}
