using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

using gdml;
using S=System;

namespace gdml.Nodes.V01_00
{
    /// <summary>
    /// A solid made from profiles revolved into a body. It can have zero or more profiles.
    /// </summary>
    [Serializable]
    public class Revolve
        : _GeometryBase
    {
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<_Profile> profiles;
        
        public Revolve()
            : base()
        {
            // Assigning through the property lets SetElementCollection take ownership of the new
            // collection.
            this.Profiles = new ObservableCollection<_Profile>();
        }

        public override object Clone()
        {
            var clone = base.Clone() as Revolve;
            // Each profile is cloned, so the copy shares no profile nodes with the original.
            clone.Profiles = new ObservableCollection<_Profile>(ListClone( this.profiles));
            
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as Revolve;

            // Every profile is converted to useVersion, so the converted tree holds only nodes of
            // that version.
            this.Profiles = ConvertList<_Profile>( useVersion, typedNode.Profiles);

            base.FillMembersFrom( node, useVersion);
        }

        public override void Accept(VisitorBase v) 
        {
            v.VisitRevolve( this); 
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            // Profiles are visited after the base children, in collection order.
            foreach( var c in profiles)
            {
                c.Accept(v);
            }
        }

        public ObservableCollection<_Profile> Profiles
        {
            get { return profiles; }
            set { this.SetElementCollection( ref profiles, value); }
        }
    }
}
