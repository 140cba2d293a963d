/*
 * Rotary axis node for GDML version 1.0. It holds the travel limits, feed rates, acceleration,
 * deceleration, a rotation center and spindle settings. Each field carries a GDMLAttribute default
 * that the constructor repeats, so any default must be changed in both places. Clone and
 * FillMembersFrom copy the same ten fields. The setters for the rates, acceleration, deceleration
 * and MaxRPM validate through CheckArgumentRange with a bound of 0, while RatioRPM rejects zero.
 */
namespace gdml.Nodes.V01_00
{
	using System;

	using BinarySpaces.SimNCApiBasics;
	using gdml.IO;
	using gdml.Visitors;
	using gdml.Attributes;
	using gdml.Properties;

	[Serializable]
	public class RotationAxis: _Axis, _ChildNode
	{
		/// <summary>
		/// The default range runs from -180 to 180, a span of 360.
		/// </summary>
		[GDMLAttribute((double)-180)]
		private double lowerLimit;
		[GDMLAttribute((double)180)]
		private double upperLimit;
		/// <summary>
		/// These two fields are protected, unlike the others, so subclasses can read the feed rates
		/// directly.
		/// </summary>
		[GDMLAttribute((double)720)]
		protected double rapidFeedRate;
		[GDMLAttribute((double)720)]
		protected double maxFeedRate;
		[GDMLAttribute((double)6000)]
		private double acceleration;
		[GDMLAttribute((double)6000)]
		private double deceleration;
		[GDMLAttribute(typeof(SVector3), "0.0 0.0 0.0")]
		private SVector3 rotCenter;
		[GDMLAttribute(false)]
		private bool useSpindle;
		/// <summary>
		/// The default is an int, unlike the double defaults around it, to match the int field.
		/// </summary>
		[GDMLAttribute(5000)]
		private int maxRPM;
		[GDMLAttribute((double)1)]
		private double ratioRPM;

		// Ctor
		public RotationAxis ()
		{
			this.lowerLimit = -180;
			this.upperLimit = 180;
			this.rapidFeedRate = 720;
			this.maxFeedRate = 720;
			this.acceleration = 6000;
			this.deceleration = 6000;
			this.rotCenter = new SVector3 (0,0,0);
			this.useSpindle = false;
			this.maxRPM = 5000;
			this.ratioRPM = 1;
		}

		public override object Clone ()
		{
			RotationAxis clone = base.Clone () as RotationAxis;
			
			clone.lowerLimit	= this.lowerLimit;
			clone.upperLimit	= this.upperLimit;
			clone.rapidFeedRate	= this.rapidFeedRate;
			clone.maxFeedRate	= this.maxFeedRate;
			clone.acceleration	= this.acceleration;
			clone.deceleration	= this.deceleration;
			clone.rotCenter		= this.rotCenter;
			clone.useSpindle	= this.useSpindle;
			clone.maxRPM		= this.maxRPM;
			clone.ratioRPM      = this.ratioRPM;
			
			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		internal override void FillMembersFrom (__Node node, GdmlVersion useVersion)
		{
			// Assumes node is a RotationAxis; any other type leaves rotationAxis null, and the
			// next line throws a NullReferenceException.
			RotationAxis rotationAxis = node as RotationAxis;

			this.lowerLimit		= rotationAxis.lowerLimit;
			this.upperLimit		= rotationAxis.upperLimit;
			this.acceleration	= rotationAxis.acceleration;
			this.rapidFeedRate	= rotationAxis.rapidFeedRate;
			this.maxFeedRate	= rotationAxis.maxFeedRate;
			this.deceleration	= rotationAxis.deceleration;
			this.rotCenter		= rotationAxis.rotCenter;
			this.useSpindle		= rotationAxis.useSpindle;
			this.maxRPM			= rotationAxis.maxRPM;
			this.ratioRPM       = rotationAxis.ratioRPM;

			base.FillMembersFrom (node, useVersion);
		}

		// Accept Visitor:
		public override void Accept (VisitorBase v)
		{ v.VisitRotationAxis (this); }

		public override double LowerLimit
		{
			get { return this.lowerLimit;}
			set { this.lowerLimit = value; }
		}

		public override double UpperLimit
		{
			get { return this.upperLimit; }
			set { this.upperLimit = value; }
		}

		public override double RapidFeedRate
		{
			get { return rapidFeedRate; }
			set
			{ 
				// The check runs before the assignment, so if it throws, the stored rate is left
				// unchanged.
				this.CheckArgumentRange (value, 0);
				rapidFeedRate = value;
			}
		}

		public override double MaxFeedRate
		{
			get { return maxFeedRate; }
			set
			{
				this.CheckArgumentRange (value, 0);
				maxFeedRate = value;
			}
		}

		public override double Acceleration
		{
			get { return this.acceleration; }
			set
			{
				this.CheckArgumentRange (value, 0);
				this.acceleration = value;
			}
		}

		public override double Deceleration
		{
			get { return this.deceleration; }
			set
			{
				this.CheckArgumentRange (value, 0);
				this.deceleration = value;
			}
		}

		public SVector3 RotCenter
		{
			get { return this.rotCenter; }
			set { this.rotCenter = value; }
		}

		public bool UseSpindle
		{
			get { return this.useSpindle; }
			set { this.useSpindle = value; }
		}

		public int MaxRPM
		{
			get { return this.maxRPM; }
			set
			{
				// The same bound check as the rates, applied here to the int value.
				this.CheckArgumentRange (value, 0);
				this.maxRPM = value;
			}
		}

		public double RatioRPM
		{
			get { return this.ratioRPM; }
			set
			{
				// BS.IsZero, not == 0, decides what counts as zero. A zero ratio throws an
				// ArgumentException that wraps an ApplicationException, and the old ratio stays.
				if (BS.IsZero (value))
					throw new ArgumentException (Properties.Resources.RANGE_NOT_NULL,
												A.g.bn(13949),
												new ApplicationException ());
				this.ratioRPM = value;
			}
		}
	}
}
