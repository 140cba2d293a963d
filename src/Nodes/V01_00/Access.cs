/*
 * Describes an access entry with an optional channel number and optional access rights, both null
 * until set, so an unset value can be told apart from any real one. Clone and FillMembersFrom copy
 * the two nullable fields along with the base class's members, and Accept hands the node to the
 * visitor's Ctrl_VisitAccess.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using gdml;
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using B = BinarySpaces.SimNCControllerApi;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Access : __Node
    {
        [GDMLAttribute(Use = Attributes.Use.Optional)]
        private uint? channel;

        [GDMLAttribute(Use = Attributes.Use.Optional)]
        private AccessRights? rights;

        public Access()
            : base()
        {
            channel = null;
            rights = null;
        }

        public override object Clone()
        {
            var clone = base.Clone() as Access;

            clone.channel = channel;
            clone.rights = rights;
            
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        /// <summary>
        /// node must be an Access, because for any other type the as cast yields null and the next
        /// line throws NullReferenceException. This node's own fields are copied before the base
        /// members.
        /// </summary>
        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as Access;
            channel = typedNode.channel;
            rights = typedNode.rights;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) 
        { 
            v.Ctrl_VisitAccess(this); 
        }

        public uint? Channel
        {
            get { return this.channel; }
            set
            {
                // A null channel skips the check, which matters because the (uint) cast would
                // throw on null. A non-null value is checked before it is stored, so the field is
                // only written once the check returns.
                if( value != null) this.CheckArgumentRange( (uint)value, 0u, true, 0u, null);
                this.channel = value;
            }
        }

        [DefaultValue(null)]
        [TypeConverter(typeof(NullableLocalizedEnumConverter<AccessRights>))]
        [Editor(typeof(NullableLocalizedEnumEditor<AccessRights>),typeof(System.Drawing.Design.UITypeEditor))]
        public AccessRights? Rights
        {
            get { return this.rights; }
            set { this.rights = value; }
        }
    }
}
