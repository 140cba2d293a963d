using System;
using System.Collections.Generic;
using System.Linq;
using BinarySpaces.SimNCApiBasics;
using System.Xml;
using gdml.IO;
using gdml.Attributes;
using gdml.Properties;


namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// The abstract base class of an axis of a machine or loop entity.
	/// </summary>
	[Serializable]
	public abstract class _Axis
		: _Group, ICustomXML, ICustomXMLRead, ICustomXMLWrite
	{
		#region Members

		[GDMLAttribute(Use = Use.Optional)]
		protected string axisType;

		[GDMLAttribute(true)]
		protected bool useAxis;

		[GDMLAttribute(false)]
		protected bool manualAxis;

		[GDMLAttribute(0.0)]
		protected double axisValue;

		/// <summary>
		/// Null means no separate design value. It stays non-null only while it differs from
		/// axisValue. The AxisValue and DesignValue setters, ReadNode and WriteNode all restore
		/// that rule.
		/// </summary>
		[GDMLAttribute(Use = Use.Optional)]
		protected double? designValue;

		/// <summary>
		/// Holds the value that WriteNode puts in the document in place of axisValue. It carries no
		/// GDMLAttribute of its own, and ReadNode sets it from the value just read.
		/// </summary>
		protected double savedValue;

		[GDMLAttribute(typeof(SVector3), "0.0 0.0 1.0")]
		protected SVector3 axisDirection;

		[GDMLAttribute(true)]
		protected bool useLimits;

		[GDMLAttribute(false)]
		protected bool useAccelerations;

		[GDMLAttribute(false)]
		protected bool useLockTimes;

		[GDMLAttribute(0.0)]
		protected double lockTime;

		[GDMLAttribute(0.0)]
		protected double unlockTime;

		[GDMLAttribute(false)]
		protected bool usePositions;

		[GDMLAttribute(AxisPositionType.SET)]
		protected AxisPositionType positionType;

		/// <summary>
		/// The default set equals the default sequence (-100 + i * 100 for i = 0..2). Switching
		/// PositionType alone therefore leaves ValueList at -100, 0, 100.
		/// </summary>
		[GDMLAttribute(new double[] { -100.0, 0.0, 100.0 })]
		protected double[] positionSet;

		[GDMLAttribute(-100.0)]
		protected double sequenceStart;

		[GDMLAttribute(100.0)]
		protected double sequenceIncrement;

		[GDMLAttribute(3U)]
		protected uint sequenceCount;

		/// <summary>
		/// Lazy cache for ValueList. Every setter that affects the list resets it to null, and
		/// Clone and FillMembersFrom do not assign it.
		/// </summary>
		protected double[] values;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor with initialization of the members.
		/// </summary>
		public _Axis()
		{
			this.axisType = null;
			this.useAxis = true;
			this.manualAxis = false;
			this.axisValue = 0.0;
			this.designValue = null;
			this.savedValue = 0.0;
			this.axisDirection = SVector3.Z_AXIS_POS;
			this.useLimits = true;
			this.useAccelerations = false;
			this.useLockTimes = false;
			this.lockTime = 0.0;
			this.unlockTime = 0.0;
			this.usePositions = false;
			this.positionType = AxisPositionType.SET;
			this.positionSet = new double[] { -100.0, 0.0, 100.0 };
			this.sequenceStart = -100.0;
			this.sequenceIncrement = 100.0;
			this.sequenceCount = 3;
			this.values = null;
		}

		#endregion


		#region Cloning

		/// <summary>
		/// Cloning method.
		/// </summary>
		/// <returns>
		/// A cloned <see cref="_Axis"/> object.
		/// </returns>
		public override object Clone()
		{
			// Members are assigned one by one after base.Clone. positionSet gets its own array, so
			// editing the clone's set cannot change this axis.
			_Axis axs = base.Clone() as _Axis;

			axs.axisDirection = this.axisDirection;
			axs.axisType = this.axisType;
			axs.axisValue = this.axisValue;
			axs.designValue = this.designValue;
			axs.lockTime = this.lockTime;
			axs.manualAxis = this.manualAxis;
			axs.positionSet = new double[this.positionSet.Length];
			Array.Copy(this.positionSet, axs.positionSet, this.positionSet.Length);
			axs.positionType = this.positionType;
			axs.sequenceCount = this.sequenceCount;
			axs.sequenceIncrement = this.sequenceIncrement;
			axs.sequenceStart = this.sequenceStart;
			axs.unlockTime = this.unlockTime;
			axs.useAccelerations = this.useAccelerations;
			axs.useAxis = this.useAxis;
			axs.useLimits = this.useLimits;
			axs.useLockTimes = this.useLockTimes;
			axs.usePositions = this.usePositions;
			axs.savedValue = this.savedValue;

			return axs;
		}

		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// node must be an _Axis, otherwise axs is null and the first access throws. Own
			// members are copied before the base members.
			_Axis axs = node as _Axis;

			this.axisDirection = axs.axisDirection;
			this.axisType = axs.axisType;
			this.axisValue = axs.axisValue;
			this.designValue = axs.designValue;
			this.lockTime = axs.lockTime;
			this.manualAxis = axs.manualAxis;
			this.positionSet = new double[axs.positionSet.Length];
			Array.Copy(axs.positionSet, this.positionSet, axs.positionSet.Length);
			this.positionType = axs.positionType;
			this.sequenceCount = axs.sequenceCount;
			this.sequenceIncrement = axs.sequenceIncrement;
			this.sequenceStart = axs.sequenceStart;
			this.unlockTime = axs.unlockTime;
			this.useAccelerations = axs.useAccelerations;
			this.useAxis = axs.useAxis;
			this.useLimits = axs.useLimits;
			this.useLockTimes = axs.useLockTimes;
			this.usePositions = axs.usePositions;
			this.savedValue = axs.savedValue;

			base.FillMembersFrom(node, useVersion);
		}

		#endregion


		#region Abstract properties

		/// <summary>
		/// The lower limit of the axis movement.
		/// </summary>
		public abstract double LowerLimit
		{
			get;
			set;
		}

		/// <summary>
		/// The upper limit of the axis movement.
		/// </summary>
		public abstract double UpperLimit
		{
			get;
			set;
		}

		/// <summary>
		/// The rapid feed rate of the axis.
		/// </summary>
		public abstract double RapidFeedRate
		{
			get;
			set;
		}

		/// <summary>
		/// The maximum feed rate of the axis.
		/// </summary>
		public abstract double MaxFeedRate
		{
			get;
			set;
		}

		/// <summary>
		/// The acceleration of the axis.
		/// </summary>
		public abstract double Acceleration
		{
			get;
			set;
		}

		/// <summary>
		/// The deceleration of the axis.
		/// </summary>
		public abstract double Deceleration
		{
			get;
			set;
		}

		#endregion


		#region Properties

		/// <summary>
		/// Specifies the axis type.
		/// </summary>
		public string AxisType
		{
			get { return this.axisType; }
			set { this.axisType = value; }
		}

		/// <summary>
		/// Specifies whether the axis exists.
		/// </summary>
		public bool UseAxis
		{
			get { return this.useAxis; }
			set { this.useAxis = value; }
		}

		/// <summary>
		/// Indicates whether this instance of the axis was added manually by the user.
		/// </summary>
		public bool ManualAxis
		{
			get { return this.manualAxis; }
			set { this.manualAxis = value; }
		}

		/// <summary>
		/// Denotes the chosen value of the axis movement that should be considered in
		/// NC programs using the axis.
		/// </summary>
		/// <remarks>
		/// This member of the axis component data gets taken as the actual axis position value.<br/>
		/// The value is saved in the GDML document according to the unit as defined in the
		/// <c>unit</c> element of the GDML document.
		/// </remarks>
		public double AxisValue
		{
			get { return this.axisValue; }
			set
			{
				// designValue remembers the value the axis had before its first edit. Example:
				// axisValue 10, no design value; set 20 gives design 10; set 30 keeps design 10;
				// set 10 clears it, because the axis is back at its design position.
				if ((this.designValue != null) && (this.designValue.Value == value))
					this.designValue = null;

				else if ((this.designValue == null) && (this.axisValue != value))
					this.designValue = this.axisValue;

				this.axisValue = value;
			}
		}


		/// <summary>
		/// Contains the axis value specified by the kinematics designer.
		/// </summary>
		/// <remarks>
		/// When this property is set to a value equal to <see cref="AxisValue"/>,
		/// the design value is cleared.
		/// </remarks>
		public double? DesignValue
		{
			get { return this.designValue; }
			set
			{
				// A value equal to the current axis value, as judged by BS.IsEqual, is stored as
				// null. So null also means the axis sits at its design value.
				if ((value != null) && BS.IsEqual(value.Value, this.axisValue))
					this.designValue = null;
				else
					this.designValue = value;
			}
		}

		/// <summary>
		/// Saves the current value by assigning the current <see cref="AxisValue"/> value.
		/// </summary>
		public double SavedValue
		{
			get { return this.savedValue; }
			set { this.savedValue = value; }
		}

		/// <summary>
		/// Specifies the direction of the axis in the machine's default coordinate
		/// system when all axes are assigned their default values.
		/// </summary>
		public SVector3 AxisDirection
		{
			get { return this.axisDirection; }
			set { this.axisDirection = value; }
		}

		/// <summary>
		/// Determines whether axis movement limits are enforced or not.
		/// </summary>
		public bool UseLimits
		{
			get { return this.useLimits; }
			set { this.useLimits = value; }
		}

		/// <summary>
		/// Determines whether acceleration and deceleration are considered when
		/// computing axis movement or not.
		/// </summary>
		public bool UseAccelerations
		{
			get { return this.useAccelerations; }
			set { this.useAccelerations = value; }
		}

		/// <summary>
		/// Indicates whether axis lock and unlock times are considered when computing
		/// axis movement and machining times or not.
		/// </summary>
		public bool UseLockTimes
		{
			get { return this.useLockTimes; }
			set { this.useLockTimes = value; }
		}

		/// <summary>
		/// The axis lock time in seconds.
		/// </summary>
		public double LockTime
		{
			get { return this.lockTime; }
			set
			{
				this.CheckArgumentRange(value, 0.0);
				this.lockTime = value;
			}
		}

		/// <summary>
		/// The axis unlock time in seconds.
		/// </summary>
		public double UnlockTime
		{
			get { return this.unlockTime; }
			set
			{
				this.CheckArgumentRange(value, 0.0);
				this.unlockTime = value;
			}
		}

		/// <summary>
		/// Indicates whether fixed axis positions are used.
		/// </summary>
		public bool UsePositions
		{
			get { return this.usePositions; }
			set
			{
				this.usePositions = value;
				this.values = null; // Enforce new initialization.
			}
		}

		/// <summary>
		/// The type of the list of axis positions, as an enumerated type.
		/// </summary>
		public AxisPositionType PositionType
		{
			get { return this.positionType; }
			set
			{
				this.positionType = value;
				this.values = null; // Enforce new initialization.
			}
		}

		/// <summary>
		/// The list of axis positions when the <see cref="PositionType"/> is set
		/// to <see cref="AxisPositionType.SET"/>.
		/// </summary>
		public double[] PositionSet
		{
			get { return this.positionSet; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				// The sorted copy is stored, not the caller's array. An empty array is accepted
				// and gives an empty set.
				List<double> lst = new List<double>(value);
				lst.Sort();

				// Duplicates are found in a second copy because lst shrinks inside the loop.
				// Example: {3, 1, 1, 1} sorts to {1, 1, 1, 3}; two equal neighbour pairs remove
				// two 1s, leaving {1, 3}.
				List<double> lstN = new List<double>(lst);
				// Remove multiple occurences:
				for (int i = 0; i < lstN.Count - 1; i++)
				{
					if (lstN[i] == lstN[i + 1])
						lst.Remove(lstN[i]);
				}

				this.positionSet = lst.ToArray();
				this.values = null; // Enforce new initialization.
			}
		}


		/// <summary>
		/// The first axis position when the <see cref="PositionType"/> is set
		/// to <see cref="AxisPositionType.SEQUENCE"/>.
		/// </summary>
		public double SequenceStart
		{
			get { return this.sequenceStart; }
			set
			{
				this.sequenceStart = value;
				this.values = null; // Enforce new initialization.
			}
		}


		/// <summary>
		/// The axis position increment from one value to the next when the
		/// axis <see cref="PositionType"/> is set to <see cref="AxisPositionType.SEQUENCE"/>.
		/// </summary>
		public double SequenceIncrement
		{
			get { return this.sequenceIncrement; }
			set
			{
				this.sequenceIncrement = value;
				this.values = null; // Enforce new initialization.
			}
		}

		/// <summary>
		/// The amount of axis positions when the axis <see cref="PositionType"/> is set
		/// to <see cref="AxisPositionType.SEQUENCE"/>.
		/// </summary>
		public uint SequenceCount
		{
			get { return this.sequenceCount; }
			set
			{
				// Zero is raised to 1, so a SEQUENCE list always holds at least one value.
				this.sequenceCount = Math.Max(1U, value);
				this.values = null; // Enforce new initialization.
			}
		}


		/// <summary>
		/// Returns the list of registered axis values according to the setting of the
		/// <see cref="PositionType"/>.
		/// </summary>
		public double[] ValueList
		{
			get
			{
				if (!this.usePositions)
					return null;

				// The cached array itself is returned and is reused until a relevant setter runs
				// or ValueList is set to null.
				if (this.values != null)
					return this.values;

				// Any type other than SEQUENCE returns a copy of positionSet, so the cache does
				// not share the stored set.
				if (this.positionType == AxisPositionType.SEQUENCE)
				{
					// Example with the defaults: start -100, increment 100, count 3 gives -100, 0,
					// 100. A negative increment gives a descending list.
					this.values = new double[this.sequenceCount];

					for (uint i = 0; i < this.sequenceCount; i++)
						this.values[i] = this.sequenceStart + i * this.sequenceIncrement;
				}
				else
					this.values = this.positionSet.Clone() as double[];

				return this.values;
			}
			set
			{
				// Only null may be assigned. It just drops the cache so the next read rebuilds it.
				if (value != null)
					throw new ArgumentException();

				this.values = null;
			}
		}

		#endregion


		#region Event handling

		/// <summary>
		/// Default reading event.
		/// </summary>
		/// <param name="xmlElement">
		/// The <see cref="XmlElement"/> that represents the node that is being read.
		/// </param>
		/// <param name="gdmlLoader">
		/// The <see cref="GdmlLoader"/> object that is executing the read method.
		/// </param>
		public void ReadNode(XmlElement xmlElement, GdmlLoader gdmlLoader)
		{
			EventHandler<ReadDefaultEventArgs> handler = this.ReadDefault;

			if (handler != null)
				handler(this, new ReadDefaultEventArgs(xmlElement, gdmlLoader));

			// Runs after the default reader. When the element has no axisValue attribute, the axis
			// keeps its default, and that value also is the design value, so none is kept apart.
			if (xmlElement.GetAttributeNode("axisValue") == null)
				this.designValue = null;

			// The value just read becomes the saved value that WriteNode later writes back.
			this.savedValue = this.axisValue;
		}


		/// <summary>
		/// Occurs when the respective method of the class is called to read the default
		/// behavior.
		/// </summary>
		public event EventHandler<ReadDefaultEventArgs> ReadDefault;


		/// <summary>
		/// Writing event for saving the default values.
		/// </summary>
		/// <param name="xmlWriter">
		/// The <see cref="XmlWriter"/> that is currently active.
		/// </param>
		/// <param name="gdmlSaver">
		/// The <see cref="GdmlSaver"/> object that is executing the save method.
		/// </param>
		public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			// Restores the rule that designValue is null when it equals axisValue before the
			// default writer sees the field.
			if ((this.designValue != null) && (this.designValue.Value == this.axisValue))
				this.designValue = null;

			// The default writer reads the axisValue field, so savedValue is swapped in for the
			// write and the live value is put back afterwards. The document thus holds the saved
			// value, not the current one.
			double rem = this.axisValue; 	// Workaround for using the
			this.axisValue = this.savedValue;	// default mechanism.
			this.OnWriteDefault(xmlWriter, gdmlSaver);
			this.axisValue = rem;
		}


		/// <summary>
		/// Occurs when the respective <see cref="OnWriteDefault"/> method is called
		/// to save the element using the 
		/// standard serialization mechanism.
		/// </summary>
		public event EventHandler<WriteDefaultEventArgs> WriteDefault;
		
		/// <summary>
		/// Invokes the default writing event.
		/// </summary>
		/// <param name="xmlWriter">
		/// The <see cref="XmlWriter"/> in duty of saving the current node.
		/// </param>
		/// <param name="gdmlSaver">
		/// The <see cref="GdmlSaver"/> object that is executing the save method.
		/// </param>
		protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
		{
			EventHandler<WriteDefaultEventArgs> handler = this.WriteDefault;

			if (handler != null)
				handler(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
		}

		#endregion


		#region Controller API

		/// <inheritdoc/>
		public override string[] AlwaysVisible
		{
			get
			{
				// ManualAxis is listed here but not in AlwaysEditable, so it is shown without
				// being editable.
				return base.AlwaysVisible.Concat(new string[] {
						"AxisType",
						"AxisValue",
						"ManualAxis",
						"UseAccelerations",
						"UseAxis",
						"UseLimits",
						"UseLockTimes",
						"UsePositions" }).ToArray();
			}
		}


		/// <inheritdoc/>
		public override string[] AlwaysEditable
		{
			get
			{
				return base.AlwaysEditable.Concat(new string[] {
						"AxisType",
						"AxisValue",
						"UseAccelerations",
						"UseAxis",
						"UseLimits",
						"UseLockTimes",
						"UsePositions" }).ToArray();
			}
		}

		#endregion
	}
}
