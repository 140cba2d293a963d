/*
 * Binds the shared component map base to document version V01_00 and to the visitor's
 * VisitComponentMap; cloning and member filling are left entirely to the base class.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using gdml.Nodes.V02_00;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class ComponentMap : _ComponentMap
    {
        public ComponentMap () : base()
        {
        }

        public override object Clone()
        {
            // The cast only retypes the base copy; this class adds no fields to copy.
            return (ComponentMap)base.Clone();
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitComponentMap(this);
        }
    }
}
