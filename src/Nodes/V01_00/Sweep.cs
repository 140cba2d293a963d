/*
 * A geometry node that sweeps a list of profiles along a vector, which defaults to (0, 0, 10) in
 * both the attribute and the constructor. The profiles are child nodes. Clone rebuilds the list
 * from ListClone, FillMembersFrom converts each profile to the requested version, and
 * VisitChildren hands each profile to the visitor after the base children. Only the Z component of
 * the vector is checked, and only in the SweepVector setter.
 */
using System;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

using gdml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using BinarySpaces.SimNCApiBasics;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class Sweep
        : _GeometryBase
    {
        [GDMLAttribute( typeof( SVector3), "0.0 0.0 10.0")]
        private SVector3 sweepVector;
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<_Profile> profiles;
        
        public Sweep()
            : base()
        {
            this.Profiles = new ObservableCollection<_Profile>();
            this.sweepVector = new SVector3( 0, 0, 10);
        }

        public override object Clone()
        {
            var clone = base.Clone() as Sweep;
            
            clone.sweepVector = this.sweepVector;
            clone.Profiles = new ObservableCollection<_Profile>( ListClone( this.profiles));
            
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as Sweep;

            sweepVector = typedNode.sweepVector;

            // Starts from a fresh collection and adds each converted profile in source order, so
            // the result has the same count and order as typedNode.Profiles. The additions go to
            // whatever collection the Profiles getter returns after this assignment.
            this.Profiles = new ObservableCollection<_Profile>();
            
            foreach( var p in typedNode.Profiles)
            {
                this.Profiles.Add( Convert<_Profile>( useVersion, p));
            }

            base.FillMembersFrom( node, useVersion);
        }


        public override void Accept(VisitorBase v) 
        { 
            v.VisitSweep( this); 
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            // Each profile's Accept runs after the base children, in collection order.
            foreach( var c in profiles)
            {
                c.Accept(v);
            }
        }

        [DefaultValue( typeof( SVector3), "0.0 0.0 10.0")]
        public SVector3 SweepVector
        { 
            get { return this.sweepVector; }
            set 
            { 
                // The magnitude of Z is what gets checked, so the sign does not matter: Z = -5 is
                // checked as 5, exactly like Z = 5. X and Y are not checked at all, and the
                // argument name reported is sweepVector.z.
                CheckArgumentRange(
                    System.Math.Abs( value.Z),
                    0.00001, false,
                    0.0, null,
                    "sweepVector.z", true);
                this.sweepVector = value; 
            }
        }

        public ObservableCollection<_Profile> Profiles
        {
            get { return this.profiles; }
            set { this.SetElementCollection( ref profiles, value); }
        }
    }
}
