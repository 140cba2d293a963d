/*
 * Holds a version 2.0 taper sweep: a set of profiles with a thickness and a clearance angle, both
 * checked in their setters. The constructor starts them at 10 and 5, the same values the attribute
 * and DefaultValue declarations carry. FillMembersFrom copies the two numbers straight into the
 * fields, skipping the checks. It then rebuilds the profiles, each one converted for the target
 * version.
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
    public class TaperSweep : _GeometryBase
    {
        public TaperSweep()
        {
            Profiles = new ObservableCollection<_Profile>();

            thickness = 10;
            clearanceAngle = 5;
        }

        public override object Clone()
        {
            var clone = base.Clone() as TaperSweep;
            clone.thickness = thickness;
            clone.clearanceAngle = clearanceAngle;
            // A new collection around the ListClone result keeps the clone from sharing this
            // node's profile collection.
            clone.Profiles = new ObservableCollection<_Profile>(ListClone(profiles));
            return clone;
        }

        #region GDMLNode
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a TaperSweep; for any other type the cast yields null and the next line
            // throws.
            var other = node as TaperSweep;

            thickness = other.thickness;
            clearanceAngle = other.clearanceAngle;
       
            Profiles = new ObservableCollection<_Profile>();
            foreach (var profile in other.Profiles)
                Profiles.Add(Convert<_Profile>(useVersion, profile));

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitTaperSweep(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (var child in this.profiles)
                child.Accept(v);
        }

        #region GDML member

        #region Thickness

        [GDMLAttribute(typeof(Double), "10.0")]
        double thickness;
        /// <summary>
        /// Marks 10.0 as the default for System.ComponentModel consumers such as property grids.
        /// </summary>
        [System.ComponentModel.DefaultValue(typeof(Double), "10.0")]
        public Double Thickness
        {
            get { return this.thickness; }
            set
            {
                // Only the magnitude is checked and the sign is kept: -10 is checked as 10 and
                // stored as -10, while 0 is checked as 0, the case the passed message describes.
                CheckArgumentRange(Math.Abs(value),
                    1e-5,
                    false,
                    0,
                    null,
                    "A zero thickness in Luism edges turns the whole geometry into zero.",
                    true);
                this.thickness = value;
            }
        }
        #endregion

        #region ClearanceAngle

        [GDMLAttribute(typeof(Double), "5.0")]
        double clearanceAngle;
        [System.ComponentModel.DefaultValue(typeof(Double), "5.0")]
        public Double ClearanceAngle
        {
            get { return this.clearanceAngle; }
            set
            {
                // Unlike Thickness, the value is checked with its sign, with 0 and 30 passed as
                // the bounds and a true flag for each.
                CheckArgumentRange(value,
                    0,
                    true,
                    30,
                    true,
                    paramName: "Clearance angle in does not make sense in TaperSweep when it's negative or over 30°.");
                this.clearanceAngle = value;
            }
        }
        #endregion

        #region Profiles

        [GDMLElement(0U, UInt32.MaxValue)]
        ObservableCollection<_Profile> profiles;
        public ObservableCollection<_Profile> Profiles
        {
            get { return profiles; }
            set { SetElementCollection(ref profiles, value); }
        }
        #endregion


        #endregion
        #endregion
    }
}
