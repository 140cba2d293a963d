/*
 * Walks a tree of node types from two schema versions by double dispatch: each node kind has a
 * method whose default forwards to the method for a more general kind. Every chain ends in
 * Visit__Node, which hands the visitor back to the node's VisitChildren, so descent goes on only
 * while that call is reached. A subclass overrides just the methods it needs and calls the base to
 * keep the walk going. Several V02_00 overloads cast to the V01_00 type and forward, so one
 * override covers both versions.
 */
namespace gdml.Visitors
{
    using gdml.Nodes;
    using gdml.Nodes.V01_00;
    using V01_00 = gdml.Nodes.V01_00;
    using V02_00 = gdml.Nodes.V02_00;

    /// <summary>
    /// No member is abstract, so a subclass that overrides nothing just follows the default routes
    /// down to Visit__Node and does no other work.
    /// </summary>
    public abstract class VisitorBase
    {
        /// <summary>
        /// Protected, so a visitor can only be created as a subclass instance.
        /// </summary>
        protected VisitorBase() { }

        /// <summary>
        /// Kinds that have children use this two-step order: descent through Visit_Parent runs
        /// first and reaches the children via Visit__Node, then the Visit_ChildNode hook runs, so
        /// an override of that hook sees the node only after its subtree is done.
        /// </summary>
        protected internal virtual void VisitAdapter(Adapter N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitAlias(Alias N) { Visit__Node(N); }

        protected internal virtual void VisitAliasPair(AliasPair N) { Visit__Node(N); }

        protected internal virtual void VisitAnnotation(Annotation N) { Visit__Node(N); }

        protected internal virtual void VisitItem(Item N) { Visit__Node(N); }

        /// <summary>
        /// Arcs take the line route, so an override of VisitLine also receives Arc nodes unless
        /// VisitArc is overridden as well.
        /// </summary>
        protected internal virtual void VisitArc(Arc N) { VisitLine(N); }

        protected internal virtual void VisitAssembly(Assembly N) { Visit__Node(N); }

        protected internal virtual void VisitCollisionData(CollisionData N) { Visit__Node(N); }

        protected internal virtual void VisitCollisionSolid(CollisionSolid N) { Visit_Solid(N); }

        protected internal virtual void VisitCone(Cone N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitConfiguration(Configuration N) { Visit__Node(N); }

        protected internal virtual void VisitContour(Contour N) { Visit_Profile(N); }

        protected internal virtual void VisitControllerDefinition(ControllerDefinition N) { Visit__Node(N); }

        /// <summary>
        /// Casts to the V01_00 type and reuses that overload, so overriding only the V01_00 version
        /// also handles V02_00 controller definitions; the same pattern holds for the other V02_00
        /// forwarders below.
        /// </summary>
        protected internal virtual void VisitControllerDefinition(V02_00.ControllerDefinition N) { VisitControllerDefinition((V01_00.ControllerDefinition)N); }

        /// <summary>
        /// The null check skips absent nodes. VisitChildren receives this visitor, so child nodes
        /// dispatch back into whatever methods the subclass overrides; an override here that does
        /// not call base stops descent below every node routed through it.
        /// </summary>
        protected internal virtual void Visit__Node(__Node N) { if (N != null) N.VisitChildren(this); }

        protected internal virtual void Visit_Axis(_Axis N) { Visit_Group(N); }

        protected internal virtual void VisitCorrData(CorrData N) { Visit__Node(N); }

        protected internal virtual void VisitCube(Cube N) { Visit_GeometryBase(N); }

        protected internal virtual void Visit_CutterShape(_CutterShape N) { Visit_Shape(N); }

        /// <summary>
        /// Worked route: VisitCutterShape calls Visit_CutterShape, then Visit_Shape,
        /// Visit_WorkpieceShape, Visit_Node and Visit__Node; only after that whole chain returns
        /// does the Visit_ChildNode hook run.
        /// </summary>
        protected internal virtual void VisitCutterShape(CutterShape N) { Visit_CutterShape(N); Visit_ChildNode(N); }

        protected internal virtual void VisitCylinder(Cylinder N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitFace(Face N) { Visit__Node(N); }

        protected internal virtual void VisitFaceList(FaceList N) { Visit__Node(N); }

        protected internal virtual void VisitFaceMesh(FaceMesh N) { Visit_GeometryBase(N); }

        /// <summary>
        /// Unlike Tool or Magazine, a fixture gets no Visit_ChildNode call, so an override of that
        /// hook never sees a Fixture reached by this route; Jaw behaves the same way.
        /// </summary>
        protected internal virtual void VisitFixture(Fixture N) { Visit_Parent(N); }

        /// <summary>
        /// Adapter kinds split: FixtureAdapter, HolderAdapter, JawAdapter and WorkpieceAdapter go
        /// straight to Visit_Node, while Adapter, ToolAdapter and CutterAdapter go through
        /// Visit_Parent, so a Visit_Parent override sees only the latter group.
        /// </summary>
        protected internal virtual void VisitFixtureAdapter(FixtureAdapter N) { Visit_Node(N); Visit_ChildNode(N); }

        protected internal virtual void VisitGDML(GDML N) { Visit__Node(N); }

        /// <summary>
        /// The V02_00 root goes straight to Visit__Node instead of forwarding to the V01_00
        /// overload, so a subclass that handles both root versions must override each one.
        /// </summary>
        protected internal virtual void VisitGDML(V02_00.GDML N) { Visit__Node(N); }

        /// <summary>
        /// Node content and children are walked first, then the Visit_GeometryNodes hook runs; the
        /// primitive and sweep kinds below all share this route.
        /// </summary>
        protected internal virtual void Visit_GeometryBase(_GeometryBase N) { Visit_Node(N); Visit_GeometryNodes(N); }

        /// <summary>
        /// Empty by default, so geometry kinds get no extra traversal unless a subclass fills this
        /// in; by the time it runs, Visit_Node has already walked the children.
        /// </summary>
        protected internal virtual void Visit_GeometryNodes(_GeometryNodes N) { }

        /// <summary>
        /// Axes reach Visit_Parent through here, so a Visit_Group override also sees linear and
        /// rotation axes via Visit_Axis.
        /// </summary>
        protected internal virtual void Visit_Group(_Group N) { Visit_Parent(N); }

        protected internal virtual void VisitGroup(Group N) { Visit_Group(N); Visit_ChildNode(N); }

        protected internal virtual void VisitHolder(Holder N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitHolderAdapter(HolderAdapter N) { Visit_Node(N); Visit_ChildNode(N); }

        protected internal virtual void VisitHole(Hole N) { Visit_Profile(N); }

        protected internal virtual void VisitComponentReference(ComponentReference N) { Visit_Node(N); Visit_ChildNode(N); }

        /// <summary>
        /// This V02_00 overload does not forward to the V01_00 one, so each version needs its own
        /// override; the two Reference overloads below are independent in the same way.
        /// </summary>
        protected internal virtual void VisitComponentReference(V02_00.ComponentReference N) { Visit_Node(N); Visit_ChildNode(N); }

        protected internal virtual void VisitReference(V01_00.Reference N) { Visit_Node(N); }

        protected internal virtual void VisitReference(V02_00.Reference N) { Visit_Node(N); }

        protected internal virtual void VisitJaw(Jaw N) { Visit_Parent(N); }

        protected internal virtual void VisitJawAdapter(JawAdapter N) { Visit_Node(N); Visit_ChildNode(N); }

        /// <summary>
        /// Descends through Visit__Node before the Visit_ProfileElement hook, so the hook runs
        /// after the line's children.
        /// </summary>
        protected internal virtual void VisitLine(Line N) { Visit__Node(N); Visit_ProfileElement(N); }

        protected internal virtual void VisitLinearAxis(LinearAxis N) { Visit_Axis(N); Visit_ChildNode(N); }

        protected internal virtual void VisitMachine(Machine N) { Visit_Node(N); }

        protected internal virtual void VisitMachineComponent(MachineComponent N) { Visit_Node(N); }

        protected internal virtual void VisitMachineComponent(V02_00.MachineComponent N) { VisitMachineComponent((V01_00.MachineComponent)N); }

        protected internal virtual void VisitMachineData(MachineData N) { Visit__Node(N); }

        protected internal virtual void VisitMachineDefinition(MachineDefinition N) { Visit_Node(N); }

        protected internal virtual void VisitMachineDefinition(V02_00.MachineDefinition N) { VisitMachineDefinition((V01_00.MachineDefinition)N); }

        protected internal virtual void VisitMachineSetup(MachineSetup N) { Visit__Node(N); }

        protected internal virtual void VisitMachineSetup(V02_00.MachineSetup N) { VisitMachineSetup((V01_00.MachineSetup)N); }

        protected internal virtual void VisitMacroParameter(MacroParameter N) { Visit__Node(N); }

        protected internal virtual void VisitMacroReference(MacroReference N) { Visit__Node(N); Visit_ChildNode(N); }

        protected internal virtual void VisitMagazine(Magazine N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitMagazineRef(MagazineRef N) { Visit__Node(N); }

        protected internal virtual void VisitCutMaterial(CutMaterial N) { Visit__Node(N); }

        protected internal virtual void VisitMaterial(Material N) { Visit__Node(N); }

        protected internal virtual void VisitMounting(Mounting N) { Visit__Node(N); }

        /// <summary>
        /// Middle link for most component kinds: overriding it also catches everything routed
        /// through Visit_Parent, Visit_GeometryBase or Visit_WorkpieceShape.
        /// </summary>
        protected internal virtual void Visit_Node(_Node N) { Visit__Node(N); }

        protected internal virtual void VisitNormal(Normal N) { Visit__Node(N); }

        protected internal virtual void VisitNormalIndices(NormalIndices N) { Visit__Node(N); }

        protected internal virtual void VisitNormalList(NormalList N) { Visit__Node(N); }

        protected internal virtual void Visit_Obstacle(_Obstacle N) { }

        /// <summary>
        /// The Visit_Obstacle hook runs after descent and is shared with ObstaclePair, so one
        /// override of it covers both kinds.
        /// </summary>
        protected internal virtual void VisitObstacle(Obstacle N) { Visit__Node(N); Visit_Obstacle(N); }

        protected internal virtual void VisitObstaclePair(ObstaclePair N) { Visit__Node(N); Visit_Obstacle(N); }

        /// <summary>
        /// Adds nothing of its own, so one override here covers every kind routed through it,
        /// including groups and, via Visit_Group, axes.
        /// </summary>
        protected internal virtual void Visit_Parent(_Parent N) { Visit_Node(N); }

        protected internal virtual void Visit_Profile(_Profile N) { Visit__Node(N); }

        protected internal virtual void Visit_ProfileElement(_ProfileElement N) { }

        protected internal virtual void VisitRenderSolid(RenderSolid N) { Visit_Solid(N); }

        protected internal virtual void VisitRevolve(Revolve N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitRotation(Rotation N) { Visit__Node(N); }

        protected internal virtual void VisitRotationAxis(RotationAxis N) { Visit_Axis(N); Visit_ChildNode(N); }

        /// <summary>
        /// The cast sends a V02_00 rotation axis down the full V01_00 path, including its
        /// Visit_Axis and Visit_ChildNode steps.
        /// </summary>
        protected internal virtual void VisitRotationAxis(V02_00.RotationAxis N) { VisitRotationAxis((V01_00.RotationAxis)N); }

        /// <summary>
        /// Shapes are treated as workpiece shapes, so a Visit_WorkpieceShape override also sees
        /// Shape and CutterShape nodes.
        /// </summary>
        protected internal virtual void Visit_Shape(_Shape N) { Visit_WorkpieceShape(N); }

        protected internal virtual void VisitShape(Shape N) { Visit_Shape(N); Visit_ChildNode(N); }

        protected internal virtual void Visit_Solid(_Solid N) { Visit__Node(N); }

        protected internal virtual void VisitSolid(Solid N) { Visit_Solid(N); }

        protected internal virtual void VisitSphere(Sphere N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitEmpty(Empty N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitSweep(Sweep N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitTaperSweep(V02_00.TaperSweep N) { Visit_GeometryBase(N); }

        protected internal virtual void VisitTechnologyData(TechnologyData N) { Visit__Node(N); }

        protected internal virtual void VisitTool(Tool N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitToolAdapter(ToolAdapter N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitCutterAdapter(V02_00.CutterAdapter N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitToolCarrier(ToolCarrier N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitToolData(ToolData N) { Visit__Node(N); }

        /// <summary>
        /// Shared by the transformation, coordinate system, machine coordinate system and
        /// kinematics reference routes, so overriding it reaches all four.
        /// </summary>
        protected internal virtual void Visit_Transformation(_Transformation N) { Visit__Node(N); }

        protected internal virtual void VisitTransformation(Transformation N) { Visit_Transformation(N); }

        protected internal virtual void VisitTranslation(Translation N) { Visit__Node(N); }

        protected internal virtual void VisitVertex(Vertex N) { Visit__Node(N); }

        protected internal virtual void VisitVertexIndices(VertexIndices N) { Visit__Node(N); }

        protected internal virtual void VisitVertexList(VertexList N) { Visit__Node(N); }

        protected internal virtual void VisitView(View N) { Visit__Node(N); }

        protected internal virtual void VisitViewList(ViewList N) { Visit__Node(N); }

        protected internal virtual void VisitWorkpiece(Workpiece N) { Visit_Parent(N); Visit_ChildNode(N); }

        protected internal virtual void VisitWorkpieceAdapter(WorkpieceAdapter N) { Visit_Node(N); Visit_ChildNode(N); }

        protected internal virtual void Visit_WorkpieceShape(_WorkpieceShape N) { Visit_Node(N); }

        protected internal virtual void VisitWorkpieceShape(WorkpieceShape N) { Visit_WorkpieceShape(N); Visit_ChildNode(N); }

        protected internal virtual void VisitGdmlInfo(V02_00.GdmlInfo N) { Visit__Node(N); }

        protected internal virtual void VisitSetupAxis(SetupAxis N) { Visit__Node(N); }

        protected internal virtual void VisitInterchangeableComponent(InterchangeableComponent N) { Visit__Node(N); }

        protected internal virtual void VisitInterchangeableComponent(V02_00.InterchangeableComponent N) { VisitInterchangeableComponent((V01_00.InterchangeableComponent)N); }

        /// <summary>
        /// Empty hook called last by the kinds that have children, after the node and its subtree
        /// are finished.
        /// </summary>
        protected internal virtual void Visit_ChildNode(_ChildNode N) { }

        protected internal virtual void VisitSignatureXml(V02_00.Signature N) { Visit__Node(N); }

        protected internal virtual void VisitCtrlMachineData(CtrlMachineData N) { Visit__Node(N); }

        protected internal virtual void Visit_ComponentMap(_ComponentMap N) { Visit__Node(N); }

        protected internal virtual void VisitComponentMap(ComponentMap N) { Visit_ComponentMap(N); }

        protected internal virtual void Ctrl_VisitAccess(Nodes.V01_00.Access N) { Visit__Node(N); }

        /// <summary>
        /// Common route for controller-side components, including the V02_00 devices and the
        /// non-virtual container and carrier methods further down.
        /// </summary>
        protected internal virtual void Ctrl_Visit_Component(_Component N) { Visit__Node(N); }

        protected internal virtual void VisitCtrlAdapter(CtrlAdapter N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlAxis(CtrlAxis N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlFixture(CtrlFixture N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlMagazine(CtrlMagazine N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitAdapterList(AdapterList N) { Visit__Node(N); }

        protected internal virtual void VisitCtrlNode(CtrlNode N) { Visit__Node(N); }

        protected internal virtual void VisitGenericAdapter(GenericAdapter N) { Visit__Node(N); }

        protected internal virtual void VisitSpindle(Spindle N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlTool2(CtrlTool2 N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlToolCarrier(CtrlToolCarrier N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitCtrlWorkpiece(CtrlWorkpiece N) { Ctrl_Visit_Component(N); }

        protected internal virtual void Ctrl_Visit_ReferencePositions(_ReferencePositions N) { Visit__Node(N); }

        protected internal virtual void VisitReferencePositions(ReferencePositions N) { Ctrl_Visit_ReferencePositions(N); }

        protected internal virtual void Kin_VisitReferenceAxisPosition(V02_00.ReferenceAxisPosition N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitKinematicsDefinition(Nodes.V01_00.KinematicsDefinition N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitAdditionalSettings(AdditionalSettings N) { Visit__Node(N); }

        protected internal virtual void Ctrl_Visit_ToolDataMap(_ToolDataMap N) { Visit__Node(N); }

        protected internal virtual void VisitToolDataMap(ToolDataMap N) { Ctrl_Visit_ToolDataMap(N); }

        protected internal virtual void Visit_CtrlConfiguration(CtrlConfiguration N) { Visit__Node(N); }

        protected internal virtual void VisitKinAxis(KinAxis N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitAutomatic(Automatic N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitSolutionSelectionRules5Axis(SolutionSelectionRules N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitRule(Rule N) { Visit__Node(N); }

        protected internal virtual void VisitCtrlTool1(CtrlTool1 N) { Visit__Node(N); }

        protected internal virtual void VisitParameter(Parameter N) { Visit__Node(N); }

        protected internal virtual void VisitChannelData(ChannelData N) { Visit__Node(N); }

        protected internal virtual void Ctrl_VisitComponent(Component N) { Visit__Node(N); }

        protected internal virtual void Ctrl_Visit_Channel(_Channel N) { Visit__Node(N); }

        protected internal virtual void VisitChannel(Channel N) { Ctrl_Visit_Channel(N); }

        protected internal virtual void VisitStandard(Standard N) { Visit__Node(N); }

        protected internal virtual void VisitInaccessibleAxis(InaccessibleAxis N) { Visit__Node(N); }

        protected internal virtual void VisitWireEdm(WireEdm N) { Visit__Node(N); }

        protected internal virtual void VisitInterpreter(Interpreter N) { Visit__Node(N); }

        protected internal virtual void VisitControllerSetup(ControllerSetup N) { Visit__Node(N); }

        protected internal virtual void VisitControllerSetup(V02_00.ControllerSetup N) { VisitControllerSetup((V01_00.ControllerSetup)N); }

        protected internal virtual void VisitContent(V02_00.Content N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitAxisUsage(V02_00.AxisUsage N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitAxisValue(V02_00.AxisValue N) { Visit__Node(N); }

        protected internal virtual void Kin_VisitCoordinateMapping(V02_00.CoordinateMapping N) { Visit__Node(N); }

        protected internal virtual void VisitBarFeedDevice(V02_00.BarFeedDevice N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitSteadyRestDevice(V02_00.SteadyRestDevice N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitTailstockDevice(V02_00.TailstockDevice N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitWorkpieceHandlingDevice(V02_00.WorkpieceHandlingDevice N) { Ctrl_Visit_Component(N); }

        protected internal virtual void VisitAdapterEntry(AdapterEntry N) { Visit__Node(N); }

        protected internal virtual void VisitStation(V02_00.Station N) { Visit__Node(N); }

        protected internal virtual void AcceptReferencePositionName(V02_00.ReferencePositionName N) { Visit__Node(N); }

        /// <summary>
        /// From here on the methods are non-virtual, so a subclass cannot replace them; their
        /// routing is fixed and can only be intercepted in the virtual methods they call, such as
        /// Visit_Transformation, Ctrl_Visit_Component or Visit__Node.
        /// </summary>
        internal void Kin_Visit_KinematicsReference(V02_00._KinematicsReference N) { Visit_Transformation(N); }

        internal void VisitMachineCoordinateSystem(V01_00.MachineCoordinateSystem N) { Visit_Transformation(N); }

        internal void VisitThumbnail(V02_00.Thumbnail N) { Visit__Node(N); }

        internal void VisitData(V02_00.Data N) { Visit__Node(N); }

        internal void VisitDocumentInfo(V02_00.DocumentInfo N) { Visit__Node(N); }

        internal void VisitApplication(V02_00.Application N) { Visit__Node(N); }

        /// <summary>
        /// Shared step for creation and modification records; being non-virtual, it always
        /// continues to Visit__Node.
        /// </summary>
        internal void Visit_By(V02_00._By N) { Visit__Node(N); }

        internal void VisitCreatedBy(V02_00.CreatedBy N) { Visit_By(N); }

        internal void VisitModifiedBy(V02_00.ModifiedBy N) { Visit_By(N); }

        /// <summary>
        /// Machine, controller and component info nodes all funnel through here to Visit__Node, so
        /// none of them can be told apart except by type inside a Visit__Node override.
        /// </summary>
        internal void Visit_NodeInfo(V02_00._NodeInfo N) { Visit__Node(N); }

        internal void VisitMachineInfo(V02_00.MachineInfo N) { Visit_NodeInfo(N); }

        internal void VisitControllerInfo(V02_00.ControllerInfo N) { Visit_NodeInfo(N); }

        internal void VisitComponentInfo(V02_00.ComponentInfo N) { Visit_NodeInfo(N); }

        /// <summary>
        /// Workpiece containers and carriers reach the virtual Ctrl_Visit_Component, so overriding
        /// that method is how a subclass acts on them.
        /// </summary>
        internal void VisitInitialWorkpieceContainer(V02_00.InitialWorkpieceContainer N) { Ctrl_Visit_Component(N); }

        internal void VisitFinalWorkpieceContainer(V02_00.FinalWorkpieceContainer N) { Ctrl_Visit_Component(N); }

        internal void VisitWorkpieceCarrier(V02_00.WorkpieceCarrier N) { Ctrl_Visit_Component(N); }

        internal void VisitExpression(V01_00.Condition N) { Visit__Node(N); }

        internal void VisitLimitExpressions(V01_00.Constraints N) { Visit__Node(N); }

        internal void VisitCutterData(V02_00.CutterData N) { Visit__Node(N); }

        /// <summary>
        /// Cutter follows the same order as Tool, parent route first and child hook after, through
        /// the virtual Visit_Parent and Visit_ChildNode.
        /// </summary>
        internal void VisitCutter(V02_00.Cutter N) { Visit_Parent(N); Visit_ChildNode(N); }

        internal void VisitCoordinateSystems(V02_00.CoordinateSystems N) { Visit__Node(N); }

        /// <summary>
        /// Shares Visit_Transformation with the kinematics reference and machine coordinate system
        /// steps above.
        /// </summary>
        internal void VisitCoordinateSystem(V02_00.CoordinateSystem N) { Visit_Transformation(N); }

        internal void VisitReferenceCoordinateSystem(V02_00.ReferenceCoordinateSystem N) { Visit__Node(N); }

        internal void VisitReferenceCoordinatePosition(V02_00.ReferenceCoordinatePosition N) { Visit__Node(N); }

        internal void VisitStaticReference(V01_00.StaticReference N) { Visit__Node(N); }

        internal void VisitCylindricalSweep(V02_00.CylindricalSweep N) { Visit_GeometryBase(N); }

        internal void VisitDpSecurity(V02_00.DpSecurity N) { Visit__Node(N); }

        internal void VisitOemId(V02_00.OemId N) { Visit__Node(N); }

        internal void VisitProductId(V02_00.ProductId N) { Visit__Node(N); }

        internal void VisitFeatureId(V02_00.FeatureId N) { Visit__Node(N); }

        /// <summary>
        /// Public from here down, so code outside the assembly can call these directly, yet they
        /// stay non-virtual and forward to Visit__Node.
        /// </summary>
        public void VisitEncryptedBy(V02_00.EncryptedBy N) { Visit__Node(N); }

        public void VisitSetupCollisionData(V02_00.SetupCollisionData N) { Visit__Node(N); }

        public void VisitSetupFixtureState(V02_00.SetupFixtureState N) { Visit__Node(N); }

        public void VisitSetupJaw(V02_00.SetupJaw N) { Visit__Node(N); }

        public void VisitCustomerCode(V02_00.CustomerCode N) { Visit__Node(N); }

        public void VisitOverrides(V02_00.Overrides N) { Visit__Node(N); }

        /// <summary>
        /// Five property change kinds funnel into this step; since it and they are non-virtual, a
        /// subclass can act on them only in a Visit__Node override, checking the node type there.
        /// </summary>
        public void Visit_PropertyChange(V02_00._PropertyChange N) { Visit__Node(N); }

        public void VisitDoublePropertyChange(V02_00.DoublePropertyChange N) { Visit_PropertyChange(N); }

        public void VisitVectorPropertyChange(V02_00.VectorPropertyChange N) { Visit_PropertyChange(N); }

        public void VisitBoolPropertyChange(V02_00.BoolPropertyChange N) { Visit_PropertyChange(N); }

        public void VisitTransformationPropertyChange(V02_00.TransformationPropertyChange N) { Visit_PropertyChange(N); }

        public void VisitIntPropertyChange(V02_00.IntPropertyChange N) { Visit_PropertyChange(N); }
    }
}
