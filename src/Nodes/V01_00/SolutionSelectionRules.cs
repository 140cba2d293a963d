/*
 * Holds an ordered list of selection rules, declared as one to eight Rule elements. Clone copies
 * each rule into a new collection, FillMembersFrom converts each rule to the requested version
 * with ConvertList, and VisitChildren passes every rule to the visitor in list order.
 */
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System;
using System.Collections.ObjectModel;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class SolutionSelectionRules : __Node
    {
        [GDMLElement(Min = 1, Max = 8)]
        private ObservableCollection<Rule> rules;

        public SolutionSelectionRules()
        {
            // Begins empty, so at least one rule must be added before the list reaches the
            // declared minimum of one.
            this.Rules = new ObservableCollection<Rule>();
        }

        public override object Clone()
        {
            var newObj = (SolutionSelectionRules) base.Clone();
            newObj.Rules = new ObservableCollection<Rule>(__Node.ListClone<Rule>(this.rules));
            return newObj;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var n = node as SolutionSelectionRules;
            this.Rules = __Node.ConvertList<Rule>(useVersion, n.Rules);
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            // Visitor dispatch goes through Kin_VisitSolutionSelectionRules5Axis rather than a
            // method named after this class.
            v.Kin_VisitSolutionSelectionRules5Axis(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (var x in this.rules)
            {
                x.Accept(v);
            }
        }

        public ObservableCollection<Rule> Rules
        {
            get { return this.rules; }
            // The setter is internal, so code outside the assembly changes rules by editing the
            // existing collection.
            internal set { this.SetElementCollection(ref this.rules, value); }
        }
    }
}
