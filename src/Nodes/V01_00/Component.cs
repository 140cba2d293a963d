/*
 * Models a V01_00 component link that pairs a component name with the name that component has on
 * its Channel, both required attributes. Clone and FillMembersFrom copy the two strings, and
 * Accept dispatches to the visitor's Ctrl_VisitComponent; the node has no children.
 * Channel.ReadNode loads these nodes from Component child elements and Channel.WriteNode writes
 * them back.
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
    public class Component : __Node
    {
        ///<summary>
        ///<para>Связанный компонен</para>
        ///<para>Имя компонента же должно быть ссылкой на узел с кинематическими описаниями</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Required)]
        private string componentName = default(string);

        ///<summary>
        ///<para>Имя компонента на ноде Channel</para>
        ///</summary>
        [GDMLAttribute(Use = Use.Required)]
        private string channelComponentName = default(string);

        public Component () : base()
        {
        }

        public override object Clone()
        {
            var c = (Component)base.Clone();
            {
                c.componentName = componentName;
                c.channelComponentName = channelComponentName;
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a Component; any other type leaves source null and the first field read
            // throws NullReferenceException. The strings are copied by reference, which is enough
            // because strings are immutable.
            var source = node as Component;
            {
                componentName = source.componentName;
                channelComponentName = source.channelComponentName;
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.Ctrl_VisitComponent(this);
        }

        ///<summary>
        ///<para>Имя компонента</para>
        ///</summary>
        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        ///<summary>
        ///<para>Имя компонента канала</para>
        ///</summary>
        public string ChannelComponentName
        {
            get { return channelComponentName; }
            set { channelComponentName = value; }
        }
    }
}
