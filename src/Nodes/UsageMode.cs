using gdml.Design;
using System.ComponentModel;
using System.Linq;

namespace gdml.Nodes
{
	/// <summary>
	/// This parameter determines how to apply the transformations or switch/motion as well data functions and whether or not the
	///	transformations shall be a subject to the following jobs within the NC code document during run off a G-Code block.<br/>
	///	It describes the interaction between the way file interpretation and other transformations or switch/motion as well data
	///	functions.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter<UsageMode>))]
	[Editor(typeof(LocalizedEnumEditor<UsageMode>), typeof(System.Drawing.Design.UITypeEditor))]
	public enum UsageMode : uint
	{
		/// <summary>
		///	Standard <br/>
		///	Apply envelope (elementary) transformations, motion and switch as well data functions in order: <br/>
		///	- switches, data <br/>
		///	- first transformations, motions in order base, adaption (providing transform element),<br/>
		///	- second transformations in order base, adaption (providing translation element),<br/>
		///	- third transformations in order base, adaption (providing rotation element),<br/>
		///	included in the subjacent code document
		/// </summary>
		STANDARD,
		/// <summary>
		///	Unused <br/>
		///	Ignore envelope in the subjacent G-Code document
		/// </summary>
		UNUSED,
		/// <summary>
		///	Read once <br/>
		///	Read envelope once in the subjacent G-Code document
		/// </summary>
		READ,
		/// <summary>
		///	Neutral <br/>
		///	Available only for Simulation_ProcessInstructions.InteractiveControl.UsageMode. <br/>
		///	This parameter is without relevance for G-Code file run off.
		/// </summary>
		READ_ONCE,
		/// <summary>
		///	Ignore transformations and motion/switch/data functions at inverse kinematics calculation. <br/>
		///	(Neutral (Near home position for 6-axes robots) at forward kinematics calculation. <br/>
		///	(Attention: Simulation of G-Code block not relevant to real machine behaviour.)
		/// </summary>
		IGNORED_AT_INVERSE_KINEMATICS,
		/// <summary>
		///	Ignore transformations and motion/switch/data functions underSimulation_ProcessInstructions.RefPointmotion.DataObserveType <br/>
		///	i.e. at inverse kinematics calculation as well as under RTCP conditions. <br/>
		///	(Neutral (Near home position for 6-axes robots) at forward kinematics calculation. at SolidType::StandardNoRtcpMsound behaviour.)
		/// various parameters can be assigned to the used mode, so as to
		/// disable simulation in inverse kinematics calculation mode
		///<br/>
		///	Description: From version 5.0.11 on this enumeration was added (2015-11-27).
		///	This enumeration was formerly used without an extra name.
		///	If you select UsageMode value from version 5.0.13 on and you
		///	want to open your NC file with a simulation program from
		///	a prior version, the simulation may cause an error.
		///	Since versions 5.0.11 or 5.0.12.
		/// </summary>
		IGNORED_AT_INVERSE_KINEMATICS_AND_RTCP,
		/// <summary>
		/// This enumeration is only used in the machine definition documents - sets part thermal error
		///	calculation (distance calculation vector）to zero.
		/// Description: From version 5.1.18 on this enumeration was added (2016-12-01). This enumeration
		/// was formerly used without an extra name. If you select UsageMode value from version 5.1.18
		/// on and you want to open your NC file with a simulation program from a prior version,
		/// the simulation may cause an error.
		/// Since version 5.1.18.
		/// </summary>
		COMPENSATE_AFTER_FRONT_OFFSET,
	}
}
