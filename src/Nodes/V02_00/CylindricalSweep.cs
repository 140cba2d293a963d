/*
 * Holds a version 2.0 sweep geometry made of any number of profiles plus four parameters:
 * angle-to-length ratio, cylinder radius, an X-scaling flag and thickness. The three numeric
 * parameters pass through CheckArgumentRange in their setters, while the constructor writes the
 * fields directly. Clone and FillMembersFrom each build a fresh profile collection, and
 * VisitChildren walks the base children first and then every profile.
 */
using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using gdml.Nodes.V01_00;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class CylindricalSweep : _GeometryBase
    {
        /// <summary>
        /// Zero up to UInt32.MaxValue profile elements; the Profiles setter routes every
        /// replacement through SetElementCollection.
        /// </summary>
        [GDMLElement(0U, UInt32.MaxValue)]
        ObservableCollection<_Profile> profiles;

        public CylindricalSweep()
        {
            Profiles = new ObservableCollection<_Profile>();

            // These writes go to the fields and so bypass the range checks in the property
            // setters.
            angleLengthRatio = 1;
            cylinderRadius = 12;
            scaleX = false;
            thickness = 1;
        }

        public override object Clone()
        {
            var clone = base.Clone() as CylindricalSweep;
            // Wrapping the ListClone result in a new collection keeps the clone from sharing this
            // node's collection instance, so adding a profile to one does not change the other.
            clone.Profiles = new ObservableCollection<_Profile>(ListClone(profiles));
            clone.AngleLengthRatio = AngleLengthRatio;
            clone.CylinderRadius = CylinderRadius;
            clone.ScaleX = ScaleX;
            clone.Thickness = Thickness;
            return clone;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a CylindricalSweep; for any other type the cast yields null and the
            // loop below throws.
            var cylindricalSweep = node as CylindricalSweep;

            // Each source profile goes through Convert for useVersion before it is added to a
            // newly built collection.
            Profiles = new ObservableCollection<_Profile>();
            foreach (var profile in cylindricalSweep.Profiles)
                Profiles.Add(Convert<_Profile>(useVersion, profile));

            // Copying through the properties rather than the fields re-runs the range checks on
            // the source values.
            this.AngleLengthRatio = cylindricalSweep.AngleLengthRatio;
            this.CylinderRadius = cylindricalSweep.CylinderRadius;
            this.ScaleX = cylindricalSweep.ScaleX;
            this.Thickness = cylindricalSweep.Thickness;

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCylindricalSweep(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Profiles are visited after the base children, in collection order.
            foreach (var child in this.profiles)
                child.Accept(v);
        }


        #region GDML member
        
        #region Profiles
        
        public ObservableCollection<_Profile> Profiles
        {
            get { return profiles; }
            set { SetElementCollection(ref profiles, value); }
        }
        #endregion

        #region AngleLengthRatio
        [GDMLAttribute(1.0, Use = Use.Required)]
        double angleLengthRatio;
        public double AngleLengthRatio
        {
            get { return angleLengthRatio; }
            set
            {
                // The check runs before the store, so the field changes only after
                // CheckArgumentRange returns. Thickness below passes false where this setter
                // passes true.
                CheckArgumentRange(value, 1e-5, true);
                angleLengthRatio = value;
            }
        }
        #endregion

        #region CylinderRadius
        [GDMLAttribute(10.5, Use = Use.Required)]
        double cylinderRadius;
        public double CylinderRadius
        {
            get { return cylinderRadius; }
            set
            {
                CheckArgumentRange(value, 1e-5, true);
                cylinderRadius = value;
            }
        }
        #endregion

        #region ScaleX
        [GDMLAttribute(false, Use = Use.Optional)]
        bool scaleX;
        public bool ScaleX
        {
            get { return scaleX; }
            set { scaleX = value; }
        }
        #endregion

        #region Thickness
        [GDMLAttribute(0.5, Use = Use.Required)]
        double thickness;
        public double Thickness
        {
            get { return thickness; }
            set
            {
                CheckArgumentRange(value, 1e-5, false);
                thickness = value;
            }
        }
        #endregion


        #endregion


        #endregion
    }
}
