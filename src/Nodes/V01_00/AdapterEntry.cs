/*
 * Models a V01_00 adapter entry node holding a required integer index and a required node name.
 * Clone copies both fields onto the base copy, FillMembersFrom copies them from another entry
 * before running the base step, and Accept dispatches to the visitor's VisitAdapterEntry; the node
 * has no children to visit.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using System.ComponentModel;
using gdml.Nodes.V02_00;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class AdapterEntry : __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private int index = default(int);

        ///<summary>
        ///<para>Имя узла</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Required)]
        private string nodeName = default(string);

        public AdapterEntry () : base()
        {
        }

        public override object Clone()
        {
            var c = (AdapterEntry)base.Clone();
            {
                c.index = index;
                c.nodeName = nodeName;
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            // node must be an AdapterEntry; any other type leaves source null and reading
            // source.index throws NullReferenceException. Own fields are copied before
            // base.FillMembersFrom runs.
            var source = node as AdapterEntry;
            {
                index = source.index;
                nodeName = source.nodeName;
            }
            base.FillMembersFrom(node, newVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitAdapterEntry(this);
        }

        ///<summary>
        ///<para>Порт</para>
        ///</summary>
        public int Index
        {
            get { return index; }
            // The value is passed to CheckArgumentRange first, so index is assigned only once that
            // call returns.
            set { CheckArgumentRange(value, 0, false, 0, null); index = value; }
        }

        ///<summary>
        ///<para>Имя узла</para>
        ///</summary>
        [Browsable(true)]
        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }
    }
}
