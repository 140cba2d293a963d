using gdml.Design;
using gdml.Visitors;
using System;
using System.ComponentModel;

namespace gdml.Nodes
{
	/// <summary>
	/// The base type for all Machine-Node-Types
	/// </summary>
	[Editor(typeof(LocalizedEnumEditor<MachineNodeType>), typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(LocalizedEnumConverter<MachineNodeType>))]
	[Flags]
	public enum MachineNodeType : uint
	{
		/// <summary>
		/// Flags of one bit each, so several node kinds can be combined in a mask.
		/// </summary>
		NONE = 0U,

		/// <summary>
		/// ${HELP::MachineType::Adapter::BEGIN}
		/// <strong>Adapter</strong> nodes allows to override the transformation of an object with the the transformation
		/// of another object referenced by <see cref="Id"/>. This will override the base transformation as well as any linear/rotation axis transformation settings.
		/// ${HELP::MachineType::Adapter::END}
		/// </summary>
		Adapter = 1U << 0,

		/// <summary>
		/// ${HELP::MachineType::CutterShape::BEGIN}
		/// <strong>CutterShape</strong> defines a shape as material removing shape.
		/// ${HELP::MachineType::CutterShape::END}
		/// </summary>
		CutterShape = 1U << 1,

        /// <summary>
        /// ${HELP::MachineType::ComponentReference::BEGIN}
        /// <strong>ComponentReference</strong> are use to reference another component by their <see cref="Id"/> value <br/>
        /// ${HELP::MachineType::ComponentReference::END}
        /// </summary>
        ComponentReference = 1U << 2,

		/// <summary>
		/// ${HELP::MachineType::Fixture::BEGIN}
		/// <strong>Fixture</strong> is a synonym for tools and holders. Fixtures are clamped directly to the spindle
		/// and hold customer fixtures.
		/// ${HELP::MachineType::Fixture::END}
		/// </summary>
		Fixture = 1U << 3,

		/// <summary>
		/// ${HELP::MachineType::FixtureAdapter::BEGIN}
		/// <strong>FixtureAdapter</strong>
		/// Represents <see cref="Fixture"/>
		/// ${HELP::MachineType::FixtureAdapter::END}
		/// </summary>
		FixtureAdapter = 1U << 4,

		/// <summary>
		/// ${HELP::MachineType::Group::BEGIN}
		/// <strong>Group</strong> allows to group nodes. To adapt a grouped machine node, the <strong>Id</strong> of
		/// the group node can be used (to reference the group node in an <see cref="Adapter"/> for a transformation).
		/// ${HELP::MachineType::Group::END}
		/// </summary>
		Group = 1U << 5,   //NOTE: We can't name it GROUP! If we would name it GROUP thomething wents wrong at System.Enum.Parse(typeof(MachineNodeType), value). there must be a heigher priority for GROUP than in Group

		/// <summary>
		/// ${HELP::MachineType::Holder::BEGIN}
		/// <strong>Holder</strong> are special machine body shapes solely with relevance for fixtures (since version 1.0.0)
		/// <br/>
		/// Holder of support can define transformation to be performed with a finer program pitch
		/// Increased model accuracy can be selected at the top level of the machine to
		/// allow the use of graphically defined circle segments.
		/// ${HELP::MachineType::Holder::END}
		/// </summary>
		Holder = 1U << 6,

		/// <summary>
		/// ${HELP::MachineType::HolderAdapter::BEGIN}
		/// <strong>HolderAdapter</strong> see <see cref="Adapter"/> and <see cref="Holder"/>
		/// ${HELP::MachineType::HolderAdapter::END}
		/// </summary>
		HolderAdapter = 1U << 7,

		/// <summary>
		/// ${HELP::MachineType::Jaw::BEGIN}
		/// <strong>Jaw</strong> are special machine body shapes used on holders to clamp fixtures.
		/// ${HELP::MachineType::Jaw::END}
		/// </summary>
		Jaw = 1U << 8,

		/// <summary>
		/// ${HELP::MachineType::JawAdapter::BEGIN}
		/// <strong>JawAdapter</strong> see <see cref="Adapter"/> and <see cref="Jaw"/>
		/// ${HELP::MachineType::JawAdapter::END}
		/// </summary>
		JawAdapter = 1U << 9,

		/// <summary>
		/// ${HELP::MachineType::LinearAxis::BEGIN}
		/// <strong>LinearAxis</strong> Defines an positional axis with a linear translational motion.
		/// ${HELP::MachineType::LinearAxis::END}
		/// </summary>
		LinearAxis = 1U << 10,

		/// <summary>
		/// ${HELP::MachineType::MacroReference::BEGIN}
		/// <strong>MacroReference</strong> 
		/// ${HELP::MachineType::MacroReference::END}
		/// </summary>
		MacroReference = 1U << 11,

		/// <summary>
		/// ${HELP::MachineType::Magazine::BEGIN}
		/// <strong>Magazine</strong> describes a tool magazine machine part. Usefull for tools and holders.
		/// <br/>
		/// A Magazine is <strong>Real</strong> (<see cref="MagazineType.REAL"/>) and
		/// instantly <strong>changes</strong> the current assemblie with the next tool or holder. Here the <strong>StoragePosition</strong> is taken
		/// into account to find the correct object in the storage.
		/// <br/>
		/// A Magazine is <strong>Virtual</strong> (<see cref="MagazineType.VIRTUAL"/>) and
		/// allows to change the current tool or fixture at user input. Here the <strong>Id</strong> of each tool or fixture in the magazine
		/// is taken into account to refer to the correct object.
		/// ${HELP::MachineType::Magazine::END}
		/// </summary>
		Magazine = 1U << 12,

		/// <summary>
		/// ${HELP::MachineType::RotationAxis::BEGIN}
		/// <strong>RotationAxis</strong> Defines an positional axis with a rotational motion.
		/// ${HELP::MachineType::RotationAxis::END}
		/// </summary>
		RotationAxis = 1U << 13,

		/// <summary>
		/// ${HELP::MachineType::Shape::BEGIN}
		/// <strong>Shape</strong> defines a body shape. Shape types are base, render, simulation, movable, tool or fixture (or user).
		/// ${HELP::MachineType::Shape::END}
		/// </summary>
		Shape = 1U << 14,

		/// <summary>
		/// ${HELP::MachineType::Tool::BEGIN}
		/// <strong>Tool</strong>
		/// ${HELP::MachineType::Tool::END}
		/// </summary>
		Tool = 1U << 15,

		/// <summary>
		/// ${HELP::MachineType::ToolAdapter::BEGIN}
		/// <strong>ToolAdapter</strong> see <see cref="Adapter"/> and <see cref="Tool"/>
		/// ${HELP::MachineType::ToolAdapter::END}
		/// </summary>
		ToolAdapter = 1U << 16,

		/// <summary>
		/// ${HELP::MachineType::ToolCarrier::BEGIN}
		/// <strong>ToolCarrier</strong> allows to place arbitrary elements at the machine tool. Usefull for default
		/// carriers, like cutting tool support post processor or grip.
		/// ${HELP::MachineType::ToolCarrier::END}
		/// </summary>
		ToolCarrier = 1U << 17,

		/// <summary>
		/// ${HELP::MachineType::Workpiece::BEGIN}
		/// <strong>Workpiece</strong> defines a collection of <see cref="Shape"/>s.
		/// ${HELP::MachineType::Workpiece::END}
		/// </summary>
		Workpiece = 1U << 18,

		/// <summary>
		/// ${HELP::MachineType::WorkpieceAdapter::BEGIN}
		/// <strong>WorkpieceAdapter</strong> see <see cref="Adapter"/> and <see cref="Workpiece"/>
		/// ${HELP::MachineType::WorkpieceAdapter::END}
		/// </summary>
		WorkpieceAdapter = 1U << 19,

		/// <summary>
		/// ${HELP::MachineType::WorkpieceShape::BEGIN}
		/// <strong>WorkpieceShape</strong> describes a user shape theat represents a <see cref="Workpiece"/>
		/// ${HELP::MachineType::WorkpieceShape::END}
		/// </summary>
		WorkpieceShape = 1U << 20,
	};
}
