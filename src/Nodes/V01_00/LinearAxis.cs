/*
 * Holds the motion settings of one linear axis: travel limits, rapid and maximum feed rates,
 * acceleration and deceleration, each with a default given both in its GDMLAttribute and in the
 * constructor. The four rate and acceleration setters pass the value to CheckArgumentRange before
 * storing it, while the limit setters store any value. Clone and FillMembersFrom copy all six
 * fields directly, and Accept dispatches to the visitor's VisitLinearAxis.
 */
using System;
using gdml.Visitors;
using gdml.Attributes;
using gdml.IO;

namespace gdml
{
    namespace Nodes
    {
        namespace V01_00
        {
            [Serializable]
            public class LinearAxis : _Axis, _ChildNode, System.ICloneable, IAccepting
            {
                /// <summary>
                /// These assignments repeat the GDMLAttribute defaults, so a new axis starts with
                /// the same values: limits of -100 and 100, both feed rates 200, and acceleration
                /// and deceleration 4905.
                /// </summary>
                public LinearAxis()
                {
                    lowerLimit = -100;
                    upperLimit = 100;
                    rapidFeedRate = 200;
                    maxFeedRate = 200;
                    acceleration = 4905;
                    deceleration = 4905;
                }

                #region Member variables
                [GDMLAttribute(-100.0)]
                private double lowerLimit;

                [GDMLAttribute(100.0)]
                private double upperLimit;

                /// <summary>
                /// This field and maxFeedRate are protected, unlike the other fields, so a derived
                /// class can assign them directly without going through CheckArgumentRange.
                /// </summary>
                [GDMLAttribute(200.0)]
                protected double rapidFeedRate;

                [GDMLAttribute(200.0)]
                protected double maxFeedRate;

                [GDMLAttribute(4905.0)]
                private double acceleration;

                [GDMLAttribute(4905.0)]
                private double deceleration;
                #endregion

                #region Clone
                public override object Clone()
                {
                    // Copies the six values on top of whatever base.Clone returned, which must be
                    // a LinearAxis for the cast to succeed.
                    LinearAxis clone = (base.Clone() as LinearAxis);
                    clone.lowerLimit = lowerLimit;
                    clone.upperLimit = upperLimit;
                    clone.rapidFeedRate = rapidFeedRate;
                    clone.maxFeedRate = maxFeedRate;
                    clone.acceleration = acceleration;
                    clone.deceleration = deceleration;
                    return clone;
                }
                #endregion

                /// <summary>
                /// Gets the version of GDML format with which this node is compatible.
                /// </summary>
                public override GdmlVersion GdmlVersion
                {
                    get { return GdmlVersion.V01_00; }
                }

                #region Boilerplate(non-public)
                internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
                {
                    // Fields are copied straight from the source, bypassing the range checks in
                    // the setters, so values in the source are kept as they are; the source must
                    // be a LinearAxis or the first access throws.
                    LinearAxis from = (node as LinearAxis);
                    lowerLimit = from.lowerLimit;
                    upperLimit = from.upperLimit;
                    rapidFeedRate = from.rapidFeedRate;
                    maxFeedRate = from.maxFeedRate;
                    acceleration = from.acceleration;
                    deceleration = from.deceleration;
                    base.FillMembersFrom(node, useVersion);
                }
                #endregion
                #region Boilerplate(public)
                /// <summary>
                /// Accepts a visitor, and calls <see cref="VisitorBase.VisitLinearAxis(LinearAxis)"/>
                /// on the visitor.
                /// </summary>
                /// <param name="v">Visitor to be accepted.</param>
                public override void Accept(VisitorBase v)
                {
                    // The visitor's overload for this concrete type is chosen here, not by the
                    // caller.
                    v.VisitLinearAxis(this);
                }
                #endregion


                /// <summary>
                /// Gets/sets the axis lower limit in mm or degrees.
                /// </summary>
                public override double LowerLimit
                {
                    get { return lowerLimit; }
                    // The limits are not checked against each other, so a lower limit above the
                    // upper limit is stored as given.
                    set { lowerLimit = value; }
                }

                /// <summary>
                /// Gets/sets the axis upper limit in [mm] or [deg].
                /// </summary>
                public override double UpperLimit
                {
                    get { return upperLimit; }
                    set { upperLimit = value; }
                }

                /// <summary>
                /// Gets/sets the rapid feed rate in [mm/s] or [deg/s].
                /// </summary>
                public override double RapidFeedRate
                {
                    get { return rapidFeedRate; }
                    set
                    {
                        // If CheckArgumentRange throws, the field keeps its previous value,
                        // because the assignment comes after the check.
                        CheckArgumentRange(value, 0.0, false, 0.0);
                        rapidFeedRate = value;
                    }
                }

                /// <summary>
                /// Gets/sets the max feed rate in [mm/s] or [deg/s].
                /// </summary>
                public override double MaxFeedRate
                {
                    get { return maxFeedRate; }
                    set
                    {
                        // Same check and order as RapidFeedRate: check first, then store.
                        CheckArgumentRange(value, 0.0, false, 0.0);
                        maxFeedRate = value;
                    }
                }

                /// <summary>
                /// Gets/sets the acceleration in [mm/s^2] or [deg/s^2].
                /// </summary>
                public override double Acceleration
                {
                    get { return acceleration; }
                    set
                    {
                        // Same check and order as RapidFeedRate: check first, then store.
                        CheckArgumentRange(value, 0.0, false, 0.0);
                        acceleration = value;
                    }
                }


                /// <summary>
                /// Gets/sets the deceleration in [mm/s^2] or [deg/s^2].
                /// </summary>
                public override double Deceleration
                {
                    get { return deceleration; }
                    set
                    {
                        // Same check and order as RapidFeedRate: check first, then store.
                        CheckArgumentRange(value, 0.0, false, 0.0);
                        deceleration = value;
                    }
                }
            }
        }
    }
}
