/*
 * Models the V01_00 channel data as an observable list of Channel nodes, with at least one channel
 * required. Clone copies the list into a new collection through ListClone, FillMembersFrom
 * rebuilds it with ConvertList for the requested version, and VisitChildren hands the visitor to
 * each channel in order after the base visit.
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
    public class ChannelData : __Node
    {
        [GDMLElement(MinOccurrence = 1, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<Channel> channels = default(ObservableCollection<Channel>);

        public ChannelData () : base()
        {
            // An empty list rather than null lets VisitChildren iterate a new instance without
            // throwing.
            Channels = new ObservableCollection<Channel>();
        }

        public override object Clone()
        {
            var c = (ChannelData)base.Clone();
            {
                c.Channels = new ObservableCollection<Channel>(ListClone<Channel>(channels));
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a ChannelData; any other type leaves source null and reading
            // source.Channels throws NullReferenceException.
            var source = node as ChannelData;
            {
                Channels = ConvertList<Channel>(useVersion, source.Channels);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitChannelData(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (IAccepting e in channels) e.Accept(v);
        }

        public ObservableCollection<Channel> Channels
        {
            get { return channels; }
            internal set { SetElementCollection<Channel>(ref channels, value); }
        }
    }
}
