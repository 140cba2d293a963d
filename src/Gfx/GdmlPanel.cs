/*
 * Hosts a BinarySpaces Gfx OpenGL view in a Windows Forms control and turns mouse, wheel and key
 * input into camera navigation, picking and axis-move requests. Once the window handle exists,
 * OnHandleCreated builds the Gfx object around a camera and registers draw callbacks, which copy
 * the current OpenGL model, projection and viewport matrices into fields on each frame. The Fast
 * conversions, the picking rays and the move-plane math all read those copies. A mouse press picks
 * the shape under the cursor and, for the axis-move actions, builds a MovePlaneData from the
 * machine axes above the picked node; later moves intersect the view ray with that plane and raise
 * AxisMoved with clamped target values instead of changing any axis. Assigning RenderTree puts the
 * tree into object container 0 and fits the view, and the panel disposes a replaced tree when
 * OwnRenderTree is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BinarySpaces;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCApiGfx;
using BinarySpaces.SimNCCoreApi;
using BinarySpaces.SimNCMachineApi;
using BinarySpaces.OpenGL;
using System.Drawing.Printing;
using System.Threading;
using System.ComponentModel;

namespace gdml.Gfx
{
    /// <summary>
    /// Many members do nothing or return defaults until the handle exists, because _gfx is only
    /// created in OnHandleCreated.
    /// </summary>
    public class GdmlPanel : Control
    {
        // fields
        protected Camera          _dummyCamera;
        /// <summary>
        /// Object container 0 of _gfx, fetched or created by the RenderTree setter; Dispose clears
        /// and disposes it.
        /// </summary>
        protected ObjectContainer _objectContainer;
        /// <summary>
        /// Null until OnHandleCreated and again after OnHandleDestroyed; most public members test
        /// it before use.
        /// </summary>
        protected BinarySpaces.SimNCApiGfx.Gfx _gfx;
        protected Gdml            _gdml;
        protected RenderTree      _renderTree;
        /// <summary>
        /// Last cursor position in window pixels as reported by Gfx; OnMouseMove measures drag
        /// deltas against it and then stores the new point truncated to whole pixels.
        /// </summary>
        SPoint2 _ptMouseOld = SPoint2.ORIGIN;
        /// <summary>
        /// Bit set of the mouse buttons held now, kept across presses so Capture stays on until the
        /// last one is released.
        /// </summary>
        MouseButtons _pressedButtons = MouseButtons.None;

        /// <summary>
        /// Pick from the latest mouse press, null when nothing was hit; when internal picking is
        /// suppressed it keeps its previous value. Pan uses its position to keep the picked point
        /// under the cursor.
        /// </summary>
        PickResult _pickResult = null;

        // Constructor
        public GdmlPanel() : base()
        {
            // Opaque with UserPaint means the control never erases a background itself, so OnPaint
            // either fills BackColor or lets Gfx draw. StandardClick and StandardDoubleClick are
            // off, so OnMouseDown detects double clicks itself through e.Clicks.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw | ControlStyles.UserMouse | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.StandardClick | ControlStyles.SupportsTransparentBackColor | ControlStyles.StandardDoubleClick, false);
            InitializeComponent();
            // Default map. The Keys values double as button flags for GetNavAction: LButton is 1,
            // RButton 2 and MButton 4, and Keys.Cancel has the value 3, so it stands for left and
            // right held together, which pans. No default entry yields MoveAxes or MoveOneAxis;
            // those need SetNavigationSchema.
            _navActionMap[Keys.LButton] = NavActions.Rotate;
            _navActionMap[Keys.Cancel] = NavActions.Pan;
            _navActionMap[Keys.RButton] = NavActions.Zoom;
            _navActionMap[Keys.MButton] = NavActions.RotateZ;
        }




        #region Properties
        /// <summary>
        /// Handlers of MouseDown already see the new pick, because OnMouseDown picks before calling
        /// base.OnMouseDown.
        /// </summary>
        [Browsable(false)]
        public PickResult PickResult { get { return _pickResult; } }

        // the hidden properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Point AutoScrollOffset { get => base.AutoScrollOffset; set => base.AutoScrollOffset = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize { get => base.AutoSize; set => base.AutoSize = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Image BackgroundImage { get => base.BackgroundImage; set => base.BackgroundImage = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Windows.Forms.ImageLayout BackgroundImageLayout { get => base.BackgroundImageLayout; set => base.BackgroundImageLayout = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Windows.Forms.BindingContext BindingContext { get => base.BindingContext; set => base.BindingContext = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font { get => base.Font; set => base.Font = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text { get => base.Text; set => base.Text = value; }



        /// <summary>
        /// Used by picking. The EResult of GetRootNode is ignored; callers only test the returned
        /// node for null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        MachineNodeBase RootNode
        {
            get
            {
                MachineNodeBase rootNode = null;
                if (_renderTree == null)
                    return null;
                EResult res = _renderTree.GetRootNode(out rootNode);
                return rootNode;
            }
        }

        /// <summary>
        /// When true, OnMouseDown still records buttons and cursor but skips picking and move-plane
        /// setup, and the RenderTree setter skips its ForceRedraw.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSuppressInternalPicking { get; set; }

        /// <summary>
        /// Keys are a combination of Shift/Control flags and mouse button flags; GetNavAction looks
        /// up the exact combination, so a held modifier that the entry lacks misses it.
        /// </summary>
        Dictionary<Keys, NavActions> _navActionMap = new Dictionary<Keys, NavActions>();

        /// <summary>
        /// Replaces the whole map, defaults included, with the NavigationMap children of eltSchema.
        /// Each child names a NavActions member in NavigationAction and space-separated Keys member
        /// names in keys, which are OR-ed; for example keys set to LButton Control with
        /// NavigationAction MoveAxes maps Control|LButton to MoveAxes. If no child parses, the new
        /// map is empty and every drag yields None.
        /// </summary>
        public void SetNavigationSchema(XmlElement eltSchema)
        {
            // In design mode or with no element the current map stays as it is.
            if (DesignMode || eltSchema == null)
                return;
            var schema = new Dictionary<Keys, NavActions>();
            foreach (XmlElement elt in eltSchema.SelectNodes("NavigationMap"))
            {
                // An element whose action or key names fail to parse is dropped silently; the
                // remaining elements are still read.
                try
                {
                    string strNavAction = elt.GetAttribute("NavigationAction");
                    NavActions action = (NavActions)Enum.Parse(typeof(NavActions), strNavAction);
                    Keys keyEnum = Keys.None;
                    // Empty entries from repeated spaces are removed. An empty keys attribute
                    // leaves keyEnum at None, which matches a mouse move with no button and no
                    // modifier held.
                    string[] keys = elt.GetAttribute("keys").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strKey in keys)
                        keyEnum |= (Keys)Enum.Parse(typeof(Keys), strKey);
                    // A later element with the same key combination overwrites an earlier one.
                    schema[keyEnum] = action;
                }
                catch (Exception)
                {
                }
            }
            _navActionMap = schema;
        }


        

        protected override void OnBackColorChanged(EventArgs e)
        {
            // ForceRedraw returns at once while there is no Gfx; the new color then only shows
            // through OnPaint's fill.
            ForceRedraw();
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Without Gfx (design mode or before the handle exists) the client area is filled with
        /// BackColor, since the Opaque style leaves no background erase; otherwise Gfx renders into
        /// the window.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if ((DesignMode || _gfx == null))
            {
                using (var b = new System.Drawing.SolidBrush(BackColor))
                    e.Graphics.FillRectangle(b, ClientRectangle);
            }
            else
                Redraw();
        }

        /// <summary>
        /// Set from the warning flag of Gfx.Create: creation succeeded but reported a warning.
        /// </summary>
        bool isInCompatibilityMode;
        public bool IsInCompatibilityMode { get { return isInCompatibilityMode; } }
        /// <summary>
        /// Empty when no render tree or no root node is set; otherwise the root node's box in the
        /// coordinates GetBoundingBox returns.
        /// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                if (_renderTree == null)
                    return BoundingBox.Empty;
                MachineNodeBase rootNode;
                EResult res = _renderTree.GetRootNode(out rootNode);
                if (rootNode == null)
                    return BoundingBox.Empty;
                SPoint3 ptMin, ptMax;
                rootNode.GetBoundingBox(out ptMin, out ptMax);
                return new BoundingBox(ptMin, ptMax);
            }
        }
        #endregion

        /// <summary>
        /// Gfx needs a window handle, so all graphics setup happens here rather than in the
        /// constructor. If Gfx.Create reports failure a SimNCException is thrown and
        /// base.OnHandleCreated is not reached.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (DesignMode)
                return;
            try
            {
                // This camera is handed to Gfx.Create; the RenderTree setter later configures the
                // same object when it first creates the object container.
                BSInfo.Throw(Camera.Create(true, out _dummyCamera));
                var info = new BSInfo(BinarySpaces.SimNCApiGfx.Gfx.Create(Handle, _dummyCamera, out _gfx));
                if (info.Failed)
                    throw new SimNCException(info);
                isInCompatibilityMode = info.WithWarning;
                // Phong shading on, depth-peeling value 4 and oversampling on;
                // SetAdvancedFeaturesSettings can change these once the handle exists.
                BSInfo.Throw(_gfx.SetAdvancedFeaturesSettings(true, 4, true));
                BSInfo.Throw(_gfx.SetBackgroundColor(new SColor(BackColor)));
                // The two callbacks run during Gfx rendering and are the only places in this class
                // that refresh the cached OpenGL matrices.
                BSInfo.Throw(_gfx.SetCustomDrawCallback(GfxCustomDraw, GfxCustomDrawGetBoundingBox, null, null));
                BSInfo.Throw(_gfx.ForwardMouseEvents(Handle));
            }
            catch (SimNCException)
            {
                throw;
            }

            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Clears the draw callbacks before Gfx is disposed. The camera disposed after that is the
        /// one Gfx holds at this moment, which covers a camera assigned through the Camera setter.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (DesignMode)
                return;
            if (_dummyCamera != null)
            {
                _dummyCamera.Dispose();
                _dummyCamera = null;
            }
            if (_gfx != null)
            {
                EResult res = _gfx.SetCustomDrawCallback(null, null, null, null);
                res = _gfx.GetCamera(out _dummyCamera);
                _dummyCamera?.Dispose();
                _dummyCamera = null;
                _gfx.Dispose();
                _gfx = null;
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Copies of the OpenGL modelview and projection matrices (16 values each, column-major as
        /// OpenGL returns them) and of the viewport (x, y, width, height). Before the first
        /// callback they hold zeros.
        /// </summary>
        readonly double[] _glModelMatrix = new double[16];
        readonly double[] _glProjMatrix = new double[16];
        readonly int[] _glViewport = new int[4];
        /// <summary>
        /// The properties hand out the live arrays, so callers see later frames' values, and writes
        /// by callers change what the Fast conversions use.
        /// </summary>
        public double[] ModelMatrix { get { return _glModelMatrix; } }
        public double[] ProjMatrix { get { return _glProjMatrix; } }
        public int[] Viewport { get { return _glViewport; } }

        /// <summary>
        /// Called by Gfx while it computes scene bounds: snapshots the matrices, lets
        /// CustomDrawBoundingBox handlers widen or change the box, and copies their values back
        /// through the ref parameters.
        /// </summary>
        protected void GfxCustomDrawGetBoundingBox(Object userData, ref SPoint3 minPt, ref SPoint3 maxPt)
        {
            gl.Get(Parameter.GL_MODELVIEW_MATRIX, _glModelMatrix);
            gl.Get(Parameter.GL_PROJECTION_MATRIX, _glProjMatrix);
            gl.Get(Parameter.GL_VIEWPORT, _glViewport);
            CustomDrawBoundingBoxEventArgs e = new CustomDrawBoundingBoxEventArgs(userData, minPt, maxPt);
            OnCustomDrawBoundingBox(e);
            minPt = e.MinPt;
            maxPt = e.MaxPt;
        }
        /// <summary>
        /// Called by Gfx while it renders; gl.Get here reads the matrices in effect for that frame,
        /// then CustomDraw handlers draw extra content and fill the result handed back to Gfx.
        /// </summary>
        protected void GfxCustomDraw(SCustomDrawContext ctx, out SCustomDrawResult result)
        {
            gl.Get(Parameter.GL_MODELVIEW_MATRIX, _glModelMatrix);
            gl.Get(Parameter.GL_PROJECTION_MATRIX, _glProjMatrix);
            gl.Get(Parameter.GL_VIEWPORT, _glViewport);
            CustomDrawEventArgs e = new CustomDrawEventArgs(ctx);
            OnCustomDraw(e);
            result = e.Result;
        }

        #region Events
        /// <summary>
        /// With no subscriber the box passes back to Gfx unchanged.
        /// </summary>
        public event EventHandler<CustomDrawBoundingBoxEventArgs> CustomDrawBoundingBox;
        void OnCustomDrawBoundingBox(CustomDrawBoundingBoxEventArgs e)
        {
            CustomDrawBoundingBox?.Invoke(this, e);
        }

        /// <summary>
        /// With no subscriber the result is whatever CustomDrawEventArgs holds as constructed.
        /// </summary>
        public event EventHandler<CustomDrawEventArgs> CustomDraw;
        void OnCustomDraw(CustomDrawEventArgs e)
        {
            CustomDraw?.Invoke(this, e);
        }

        #endregion

        #region methods concerning camera
        /// <summary>
        /// The getter returns null before the handle exists and asks Gfx for its camera on each
        /// call.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Camera Camera
        {
            get
            {
                if (_gfx == null)
                    return null;
                Camera res;
                BSInfo.Throw(_gfx.GetCamera(out res));
                return res;
            }
            set
            {
                // Setting without a handle throws, since there is no Gfx to hold the camera.
                if (_gfx == null)
                    throw new System.InvalidOperationException("control has no handler");
                BSInfo.Throw(_gfx.SetCamera(value));
                // Replays the H key path of OnPreviewKeyDown with no modifiers to fit the view to
                // the model; that path does nothing while KeysEnabled is false or no render tree
                // with a root is set.
                OnPreviewKeyDown(new PreviewKeyDownEventArgs(Keys.H));
            }
        }

        #endregion

        // Method to convert 2D to 3D coordinates
        public SPoint3 Convert2Dto3D(SPoint2 ptWin, double distance)
        {
            SPoint3 ptRes;

            // Asks Gfx for the conversion at call time, unlike FastConvert2Dto3D, which uses the
            // matrices cached at the last draw.
            BSInfo.Throw(_gfx.Convert2Dto3D(ptWin, distance, out ptRes));

            return ptRes;
        }

        // Method to convert 3D to 2D coordinates
        public SPoint2 Convert3Dto2D(SPoint3 ptObj, out double distance)
        {
            SPoint2 ptRes;

            // Gfx-based counterpart of FastConvert3Dto2D; distance is returned through the out
            // parameter.
            BSInfo.Throw(_gfx.Convert3Dto2D(ptObj, out ptRes, out distance));

            return ptRes;
        }

        // Method to force a redraw of the graphics
        public void ForceRedraw()
        {
            if (_gfx == null)
                return;
            // The result code is discarded.
            EResult er = _gfx.ForceRedraw();
        }

        // Method to redraw the graphics
        public void Redraw()
        {
            if (_gfx == null)
                return;
            EResult er = _gfx.Redraw();
        }

        #region SimNC methods

        // Set advanced features for the graphics settings
        public void SetAdvancedFeaturesSettings(bool isPhongShading, int depthPeeling, bool isOverSampling)
        {
            // Calls before the handle exists are dropped, not stored, so OnHandleCreated's own
            // settings apply at creation.
            if (_gfx != null)
            {
                BSInfo.Throw(_gfx.SetAdvancedFeaturesSettings(isPhongShading, depthPeeling, isOverSampling));
            }
        }

        public void SaveSnapshot(string thumbnailFile, EPictureFormat fileType)
        {
            // The result code is discarded, so a failed save raises nothing here.
            EResult er = _gfx.SaveSnapshot(thumbnailFile, fileType);
        }
        #endregion

        #region HandlingMouseClicks
        // PickOne
        public PickResult PickSingle(int x, int y, bool frontFacesOnly = true, bool getFaceMesh = false, ICollection<MachineNodeShapeBase> hiddenShapes = null)
        {
            // Casts a ray from the camera through pixel (x, y) into the tree below the root and
            // returns the first intersection the result lists whose node is not in hiddenShapes,
            // or null when there is no root or no such hit. All intersections are requested only
            // when hiddenShapes is given, because only then may hits be skipped and later ones
            // needed.
            using (var rid = RayIntersectionDescription.XCreate())
            using (var result = RayIntersectionResult.XCreate())
            {
                rid.CalcAll = hiddenShapes != null;
                rid.FrontFacesOnly = frontFacesOnly;
                // The ray comes from the cached matrices, so it matches the last frame Gfx drew.
                GetPickData(x, y, rid);

                MachineNodeBase rootNode = RootNode;
                if (rootNode == null)
                    return null;
                EResult res = BinarySpaces.SimNCMachineApi.Global.RayIntersection(rootNode, rid, result);

                for (uint i = 0; i < result.XGetNumberOfRayIntersections(); i++)
                {
                    // A FaceMesh is created per hit only when requested; it passes to the
                    // PickResult or is disposed here when the hit is skipped.
                    var fm = getFaceMesh ? FaceMesh.XCreate() : null;
                    result.XGetIntersection(i, fm, out var machineNode, out var rayLength);

                    if (hiddenShapes != null)
                    {
                        if (hiddenShapes.Contains(machineNode))
                        {
                            // hidden shape
                            fm?.Dispose();
                            continue;
                        }
                    }
                    // Hit point = ray origin + unit direction × ray length; e.g. origin (0,0,10),
                    // direction (0,0,-1) and length 4 give (0,0,6). A node that is not a
                    // MachineNodeShapeBase becomes a null MachineNode in the result.
                    return new PickResult(machineNode as MachineNodeShapeBase, fm, rayLength, rid.Point + (SPoint3)rid.Direction * rayLength, rid.Point, rid.Direction);
                }
                return null;
            }
        }


        // PickAll
        public PickResultCollection PickMultiple(int x, int y, bool frontFacesOnly = true, bool getFaceMesh = false, ICollection<MachineNodeShapeBase> hiddenShapes = null)
        {
            // Same ray as PickSingle, but always requests all intersections and collects each
            // non-hidden one in the order the result lists them; with no root node the collection
            // is empty rather than null.
            using (var rid = RayIntersectionDescription.XCreate())
            using (var result = RayIntersectionResult.XCreate())
            {
                var lst = new List<PickResult>();
                rid.CalcAll = true;
                rid.FrontFacesOnly = frontFacesOnly;
                GetPickData(x, y, rid);

                MachineNodeBase rootNode = RootNode;
                if (rootNode != null)
                {
                    EResult res = BinarySpaces.SimNCMachineApi.Global.RayIntersection(rootNode, rid, result);

                    for (uint i = 0; i < result.XGetNumberOfRayIntersections(); i++)
                    {
                        var fm = getFaceMesh ? FaceMesh.XCreate() : null;
                        result.XGetIntersection(i, fm, out var machineNode, out var rayLength);

                        if (hiddenShapes != null)
                        {
                            if (hiddenShapes.Contains(machineNode))
                            {
                                // hidden shape
                                fm?.Dispose();
                                continue;
                            }
                        }

                        lst.Add(new PickResult(machineNode as MachineNodeShapeBase, fm, rayLength, rid.Point + (SPoint3)rid.Direction * rayLength, rid.Point, rid.Direction));
                    }
                }
                return new PickResultCollection(lst);
            }
        }

        /// <summary>
        /// Unprojects the pixel at window depth 0 and depth 1, the near and far ends of the depth
        /// range, and normalizes their difference into the ray direction. The ray starts at the
        /// camera position, not at the near-plane point.
        /// </summary>
        void GetPickData(int x, int y, RayIntersectionDescription rid)
        {
            Camera cam = Camera;
            var ptWindow = new SPoint2(x, y);
            SPoint3 p1 = FastConvert2Dto3D(ptWindow, 0);
            SPoint3 p2 = FastConvert2Dto3D(ptWindow, 1);

            rid.Direction = new SVector3(p1, p2).Normalized;
            rid.Point = cam.Position;
        }

        /// <summary>
        /// Same ray as the overload above, returned through out parameters instead of written into
        /// a RayIntersectionDescription.
        /// </summary>
        void GetPickData(int x, int y, out BinarySpaces.SimNCApiBasics.SPoint3 position,
            out BinarySpaces.SimNCApiBasics.SVector3 direction)
        {
            Camera cam = Camera;
            var ptWindow = new SPoint2(x, y);
            SPoint3 p1 = FastConvert2Dto3D(ptWindow, 0);
            SPoint3 p2 = FastConvert2Dto3D(ptWindow, 1);

            direction = new SVector3(p1, p2).Normalized;
            EResult res = cam.GetPosition(out position);
        }

        /// <summary>
        /// Shapes skipped by the pick on mouse press; null skips nothing.
        /// </summary>
        ICollection<MachineNodeShapeBase> _hiddenShapes;

        /// <summary>
        /// Hidden shapes don't get dected by pick/move events. They are visible, but cannot be selected by the user.
        /// </summary>
        public ICollection<MachineNodeShapeBase> HiddenShapes { get { return _hiddenShapes; } set { _hiddenShapes = value; } }

        #region MovePlaneData
        /// <summary>
        /// Plane used while dragging axes: point P with directions A and B, where (a, b) are the
        /// plane coordinates of the last cursor hit, so Position = P + a·A + b·B. xA and xB are the
        /// linear axes driven by changes of a and b, xR a rotation axis driven by vertical mouse
        /// movement. The limit fields are filled at press time, while MoveAxis reads the limits
        /// again from the axis.
        /// </summary>
        public class MovePlaneData
        {
            // Plane in cartesian space , P,.., constant
            public SPoint3 P;
            public SVector3 A;
            public SVector3 B;

            // current point in plane A,B coordinates
            public double a;
            public double b;
            public double u; // distance between camera position and plane: only for debug purposes

            // moving with mouse down: what is moved
            public MachineNodeLinearAxis xA;
            public MachineNodeLinearAxis xB;
            public MachineNodeRotationAxis xR;

            public bool useLimitsA;
            public double lowerLimitA;
            public double upperLimitA;
            public bool useLimitsB;
            public double lowerLimitB;
            public double upperLimitB;
            public bool useLimitsR;
            public double lowerLimitR;
            public double upperLimitR;

            public MovePlaneData()
            {
            }

            /// <summary>
            /// Example: P at the origin, A = (1,0,0), B = (0,1,0), a = 2 and b = 3 give (2,3,0).
            /// </summary>
            public SPoint3 Position { get { return P + (SPoint3)(a * A + b * B); } }
            public SPoint3 GetPosition(double a, double b)
            {
                return P + (SPoint3)(a * A + b * B);
            }
        }

        /// <summary>
        /// Non-null only between a press that set up an axis drag and the next button release.
        /// </summary>
        MovePlaneData mp = null;
        public MovePlaneData MovePlane { get { return mp; } set { mp = value; } }
        #endregion
        /// <summary>
        /// Records the pressed button and cursor, picks under the cursor and, for MoveAxes or
        /// MoveOneAxis with a hit, builds the move plane before raising MouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus(); // without focus there are no keyboard events

            if (_gfx == null || !mouseEnabled)
                return;

            // The second click of a double click goes to OnMouseDoubleClick only: no button is
            // recorded, no pick is made and MouseDown is not raised.
            if (e.Clicks > 1)
            {
                OnMouseDoubleClick(e);
                return;
            }
            _pressedButtons |= e.Button;
            // This position is the reference for the pick and for the first drag delta.
            EResult res = _gfx.GetCursorPosition(out _ptMouseOld);
            // Capture keeps mouse messages coming while any button is held, even outside the
            // control.
            Capture = _pressedButtons != 0;
            if (IsSuppressInternalPicking)
            {
                base.OnMouseDown(e);
                return;
            }

            // Rounds the cursor to the nearest pixel, so 10.5 becomes 11 and 10.4 becomes 10; only
            // front faces count, no face mesh is made, and HiddenShapes are skipped.
            _pickResult = PickSingle((int)Math.Floor(_ptMouseOld.X + 0.5), (int)Math.Floor(_ptMouseOld.Y + 0.5), true, false, _hiddenShapes);

            NavActions navAction = GetNavAction(e);
            // Any move plane from a previous press is dropped on each press.
            mp = null;
            if (navAction == NavActions.MoveAxes || navAction == NavActions.MoveOneAxis)
            {
                if (_pickResult != null)
                {
                    MachineNodeBase machineNode = _pickResult.MachineNode;
                    mp = new MovePlaneData();
                    // C is the unit view direction from the far point toward the near point,
                    // pointing at the viewer.
                    SPoint3 p1 = FastConvert2Dto3D(_ptMouseOld, 0);
                    SPoint3 p2 = FastConvert2Dto3D(_ptMouseOld, 1);

                    SVector3 C = (SVector3)(p1 - p2);
                    C.Normalize();
                    // Walks up the parents of the picked node. The first enabled linear axis
                    // becomes xA; with MoveAxes a second one becomes xB. A rotation axis is used
                    // only if no linear axis was found, and ends the walk. Axes with UseAxis false
                    // are passed over, and the walk ends when a parent is null.
                    do
                    {
                        MachineNodeParentBase mnp;
                        machineNode.GetParent(out mnp);
                        machineNode = mnp;
                        if (machineNode is MachineNodeLinearAxis axisA)
                        {
                            if (axisA.UseAxis)
                            {
                                #region moving axis A
                                if (mp.xR == null && mp.xA == null)
                                {
                                    mp.xA = axisA;
                                    axisA.GetLimits(out mp.useLimitsA, out mp.lowerLimitA, out mp.upperLimitA);
                                    mp.A = axisA.XGetAxisDirectionAbsolute().Normalized;
                                    // B is derived from C and A with the % operator and
                                    // normalized, and P is the origin; a and b count from there,
                                    // which matters only as differences between moves.
                                    mp.B = (C % mp.A).Normalized;
                                    mp.P = SPoint3.ORIGIN;
                                    continue;
                                }

                                if (mp.xR != null)
                                    break;

                                // MoveOneAxis stops after the first linear axis, and a third
                                // enabled linear axis ends the walk unused.
                                if (mp.xB != null || navAction != NavActions.MoveAxes)
                                    break;

                                mp.xB = axisA;
                                EResult access = axisA.GetLimits(out mp.useLimitsB, out mp.lowerLimitB, out mp.upperLimitB);
                                // The second axis direction replaces B, so the plane is spanned by
                                // the two axis directions.
                                mp.B = axisA.XGetAxisDirectionAbsolute().Normalized;
                                continue;

                                #endregion
                            }
                        }
                        if (machineNode is MachineNodeRotationAxis axisR)
                        {
                            if (axisR.UseAxis)
                            {
                                #region using axisR
                                // A rotation axis above a linear one ends the walk unused.
                                if (mp.xA != null)
                                    break;
                                if (mp.xB != null)
                                    break;
                                mp.xR = axisR;
                                EResult access = axisR.GetLimits(out mp.useLimitsR, out mp.lowerLimitR, out mp.upperLimitR);

                                var axisDirection = axisR.AxisDirection;
                                STransformation3 transWCS;

                                // World transform of the axis node, combined with its own
                                // transformation and a shift to its rotation center; the
                                // transformed origin becomes P and the transformed AxisDirection
                                // becomes normal.
                                EResult gat = MachineNodeBase.GetAccumulatedTransformation(null, true, machineNode, false, null, null, out transWCS);
                                transWCS = STransformation3Extensions.Mult(transWCS, axisR.Transformation);
                                transWCS = STransformation3Extensions.Mult(transWCS, new STransformation3((SVector3)(axisR.RotationCenter)));
                                SPoint3 point;
                                SVector3 normal, tangent;

                                EResult newApp = BinarySpaces.SimNCApiBasics.Global.ApplyTransformation(transWCS, SPoint3.ORIGIN, axisDirection, SVector3.ZERO, out point, out normal, out tangent);

                                mp.P = point;
                                // The plane passes through the rotation center; B comes from C and
                                // the normal through %, and if that has zero length B falls back
                                // to +Y so the plane still has two directions.
                                mp.B = C % normal;
                                if (BS.IsZero(mp.B.NormQ))
                                    mp.B = SVector3.Y_AXIS_POS;
                                mp.A = (normal % mp.B).Normalized;
                                break;
                                #endregion
                            }
                        }
                    } while (machineNode != null);
                    // Stores the press point's plane coordinates as the reference for the first
                    // move; when the view ray and the plane give no single solution, no drag is
                    // set up.
                    if (!CalcMovePlaneIntersection(_ptMouseOld, out mp.a, out mp.b, out mp.u))
                        mp = null;
                    // Redraws whether or not a move plane resulted.
                    Redraw();
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Intersects the view ray through pt with the move plane by solving P + a·A + b·B = x0 +
        /// u·s, i.e. a·A + b·B − u·s = x0 − P, with Cramer's rule: each unknown is the determinant
        /// with its column replaced by x0 − P, divided by D. x0 is the camera position and s the
        /// unit near-to-far direction, so u is the distance from the camera to the hit.
        /// </summary>
        bool CalcMovePlaneIntersection(SPoint2 pt, out double a, out double b, out double u)
        {
            // The outputs stay NaN when the method returns false.
            a = b = u = double.NaN;
            SVector3 n = (SVector3)mp.P;
            SVector3 A = mp.A; // base of move plane
            SVector3 B = mp.B; // base of move plane
            // The camera position is read from Gfx at call time, while T and s come from the
            // cached matrices.
            SVector3 x0 = (SVector3)_gfx.XGetCamera().XGetPosition(); // point on view line
            SVector3 T = (SVector3)FastConvert2Dto3D(pt, 0);
            SVector3 s = (((SVector3)FastConvert2Dto3D(pt, 1)) - T).Normalized; // tangent on view line

            // system of linear equations with three equations and three unknowns a,b,u

            double D = Det3x3(
                new double[][] {
                       new double[] { A.X, B.X, -s.X },
                       new double[] { A.Y, B.Y, -s.Y },
                       new double[] { A.Z, B.Z, -s.Z } });
            // A zero determinant means A, B and s are linearly dependent, e.g. the view line runs
            // parallel to the plane, so there is no single intersection.
            if (BS.IsZero(D))
                return false;
            double Da = Det3x3(
                new double[][] {
                       new double[] { x0.X - n.X,  B.X,  -s.X },
                       new double[] { x0.Y - n.Y,  B.Y,  -s.Y },
                       new double[] { x0.Z - n.Z,  B.Z,  -s.Z } });
            a = Da / D; // ok

            double Db = Det3x3(
                new double[][] {
                       new double[] { A.X,  x0.X - n.X,  -s.X },
                       new double[] { A.Y,  x0.Y - n.Y,  -s.Y },
                       new double[] { A.Z,  x0.Z - n.Z,  -s.Z } });
            b = Db / D; // ok

            double Du = Det3x3(
                new double[][] {
                       new double[] { A.X,  B.X,  x0.X - n.X },
                       new double[] { A.Y,  B.Y,  x0.Y - n.Y },
                       new double[] { A.Z,  B.Z,  x0.Z - n.Z } });
            u = Du / D;
            return true;
        }

        /// <summary>
        /// Rule of Sarrus on a 3×3 matrix given as rows; the identity gives 1 and any matrix with a
        /// zero column gives 0.
        /// </summary>
        double Det3x3(double[][] M)
        {
            // M = [x, x, x][y, y, y][z, z, z]
            return M[0][0] * M[1][1] * M[2][2] + M[1][0] * M[2][1] * M[0][2] + M[2][0] * M[0][1] * M[1][2]
                - M[0][0] * M[2][1] * M[1][2] - M[1][0] * M[0][1] * M[2][2] - M[2][0] * M[1][1] * M[0][2];
        }

        /// <summary>
        /// Clears only the released button's bit, so Capture ends when no button remains; any axis
        /// drag ends with the release of any button.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_gfx == null || !mouseEnabled)
                return;
            _pressedButtons &= ~e.Button;
            Point pt = GetCursorPosition();
            // Reference for the next move, truncated to whole pixels by GetCursorPosition.
            _ptMouseOld = new SPoint2(pt.X, pt.Y);
            Capture = _pressedButtons != 0;
            if (mp != null)
            {
                mp = null;
                Redraw();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Computes the pixel delta from _ptMouseOld, picks the action from the buttons and
        /// modifiers held, applies it to the live camera or raises AxisMoved, and makes the new
        /// cursor position the reference. A move without pixel change returns before
        /// base.OnMouseMove, so MouseMove subscribers do not see it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (_gfx == null || !mouseEnabled)
                return;
            SPoint2 ptNew;
            EResult res = _gfx.GetCursorPosition(out ptNew);
            Camera cam;
            _gfx.GetCamera(out cam);

            SPoint2 diff = ptNew - _ptMouseOld;
            // nothing changed
            if (diff.X == 0 && diff.Y == 0)
                return;
            SPoint3 pos;
            SVector3 rot;
            double winkel;
            // Save yields the camera position and its orientation as an axis and an angle;
            // rotating the world X, Y or Z axis by it gives the camera's own axes used below.
            cam.Save(out pos, out rot, out winkel);
            // Camera position and orientation.
            double viewHeight;
            res = cam.GetViewHeight(out viewHeight);
            // World units per pixel at the view height: e.g. view height 300 in a 600-pixel-high
            // client gives 0.5.
            double unit = viewHeight / ClientSize.Height;
            NavActions navAction = GetNavAction(e);
            switch (navAction)
            {
                case NavActions.Rotate:
                    // Movements larger than 50 pixels on the larger of the two components are
                    // ignored, in either direction. A jump right after the cursor is set would
                    // otherwise spin the view.
                    if (Math.Max(Math.Abs(diff.X), Math.Abs(diff.Y)) <= 50)  // Circumvents problem with jumping mouse cursor right after SetCursorPosition
                    {
                        // One pixel turns the view by one degree, the same unit RotateZ converts
                        // its radians into; vertical motion turns about the camera X axis,
                        // horizontal about its Y axis, both with flipped sign.
                        double rotX = -diff.Y;
                        double rotY = -diff.X;
                        SVector3 axisX = SVector3.X_AXIS_POS;
                        axisX.Rotate(rot, winkel);
                        SVector3 axisY = SVector3.Y_AXIS_POS;
                        axisY.Rotate(rot, winkel);
                        EResult er1 = cam.RotateAroundRotationCenter(axisX, rotX);
                        EResult er2 = cam.RotateAroundRotationCenter(axisY, rotY);
                        Redraw();
                    }
                    break;

                case NavActions.RotateZ:
                    // Angle change of the cursor around the client center, in degrees; e.g. moving
                    // from right of center (0 rad) to straight below it (screen Y grows downward,
                    // π/2 rad) gives 90.
                    SPoint2 ptOrigin = new SPoint2(ClientSize.Width / 2, ClientSize.Height / 2);
                    double angleOld = Math.Atan2(_ptMouseOld.Y - ptOrigin.Y, _ptMouseOld.X - ptOrigin.X);
                    double rotZ = (Math.Atan2(ptNew.Y - ptOrigin.Y, ptNew.X - ptOrigin.X) - angleOld) * 180 / Math.PI;
                    SVector3 axisZ = SVector3.Z_AXIS_POS;
                    axisZ.Rotate(rot, winkel);
                    EResult er3 = cam.RotateAroundRotationCenter(axisZ, rotZ);
                    Redraw();
                    break;

                case NavActions.Pan:
                    // With a pick the camera is translated by the world difference of old and new
                    // cursor points unprojected at the picked point's depth; without one it shifts
                    // by the pixel delta times unit, with X negated.
                    if (_pickResult != null)
                    {
                        double distance;
                        SPoint2 pt2d = FastConvert3Dto2D(_pickResult.Position, out distance);
                        // move object instead of viewing direction
                        SPoint3 p1 = FastConvert2Dto3D(_ptMouseOld, distance);
                        SPoint3 p2 = FastConvert2Dto3D(ptNew, distance);
                        SPoint3 delta = p1 - p2;
                        cam.Translate((SVector3)delta);
                    }
                    else
                    {
                        diff *= unit;
                        EResult er4 = cam.Shift(-diff.X, diff.Y);
                    }
                    Redraw();
                    break;

                case NavActions.Zoom:
                    // Only vertical drag counts: e.g. 20 pixels down with unit 0.5 gives 20 × 0.5
                    // × −0.01 = −0.1, so ZoomByFactor applies 1/1.1; 20 pixels up gives 1.1.
                    double zoomDelta = diff.Y;
                    zoomDelta *= unit * -0.01;
                    ZoomByFactor(zoomDelta);
                    Redraw();
                    break;

                case NavActions.MoveAxes:
                case NavActions.MoveOneAxis:
                    // Without a move plane (nothing picked, no usable axis or no intersection at
                    // press) the drag only updates the reference point.
                    if (mp != null)
                    {
                        double a, b, u;
                        if (CalcMovePlaneIntersection(ptNew, out a, out b, out u))
                        {
                            // a and b are plane coordinates; the linear axes move by their change
                            // since the last point (the press point at first), so the picked point
                            // stays under the cursor.
                            if (mp.xA != null)
                                MoveAxis(mp.xA, mp.xA.AxisValue + a - mp.a);
                            if (mp.xB != null)
                                MoveAxis(mp.xB, mp.xB.AxisValue + b - mp.b);
                            mp.a = a;
                            mp.b = b;
                            // The rotation axis moves by the vertical pixel delta, one axis unit
                            // per pixel, whatever the plane hit, but only when the hit succeeded.
                            if (mp.xR != null)
                                MoveAxis(mp.xR, mp.xR.AxisValue + diff.Y);
                        }
                        Redraw();
                    }
                    break;
            }
            // Stored truncated to whole pixels.
            _ptMouseOld.X = (int)ptNew.X;
            _ptMouseOld.Y = (int)ptNew.Y;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// The only output of axis dragging: handlers get the axis and its clamped absolute target
        /// value and must apply it themselves.
        /// </summary>
        public event EventHandler<AxisMovedEventArgs> AxisMoved;
        protected void FireAxisMoved(MachineNodeAxisBase axis, double newValue)
        {
            AxisMoved?.Invoke(this, new AxisMovedEventArgs(axis, newValue));
        }
        void MoveAxis(MachineNodeAxisBase axis, double value)
        {
            // We don`t care about the values of axis, we only fire an event.
            // The main app has to handle the application of value to the axis.
            // value is absolute and has to be limited to the limits of axis.
            bool useLimits; double lowerLimit, upperLimit;
            EResult res = axis.GetLimits(out useLimits, out lowerLimit, out upperLimit);
            if (useLimits)
                value = Math.Max(lowerLimit, Math.Min(value, upperLimit));
            FireAxisMoved(axis, value);
        }


        /// <summary>
        /// Builds the lookup key from Shift and Control, Alt being masked out, plus the Keys flag
        /// of each button in e.Button; e.g. left with Control gives Control|LButton. For MouseMove,
        /// e.Button holds every button currently down, so left and right together give Cancel, the
        /// default Pan entry. Combinations without an entry give None.
        /// </summary>
        NavActions GetNavAction(MouseEventArgs e)
        {
            // get key flags from keys, which are pressed
            Keys keys = ModifierKeys & (Keys.Shift | Keys.Control);
            if (e.Button.HasFlag(MouseButtons.Left))
                keys |= Keys.LButton;
            if (e.Button.HasFlag(MouseButtons.Middle))
                keys |= Keys.MButton;
            if (e.Button.HasFlag(MouseButtons.Right))
                keys |= Keys.RButton;
            NavActions navAction = NavActions.None;
            if (!_navActionMap.TryGetValue(keys, out navAction))
                // no registered NavAction
                return NavActions.None;
            return navAction;
        }

        /// <summary>
        /// Zooms by Delta × 0.001, so one standard notch of 120 gives 0.12, and marks a
        /// HandledMouseEventArgs as handled so WinForms treats the wheel event as consumed.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!mouseEnabled)
                return;

            if (_gfx != null)
            {
                var hme = e as HandledMouseEventArgs;
                ZoomByFactor(e.Delta * 0.001);
                Redraw();
                if (hme != null)
                    hme.Handled = true;
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// A positive delta zooms by 1 + delta, others by 1 / (1 + |delta|), so +0.12 and −0.12
        /// cancel out and zero gives factor 1. The focal length is then set to the resulting view
        /// distance.
        /// </summary>
        private void ZoomByFactor(double delta)
        {
            if (delta > 0)
            {
                EResult res = this.Camera.Zoom(1 + Math.Abs(delta));
            }
            else
            {
                EResult res = this.Camera.Zoom(1 / (1 + Math.Abs(delta)));
            }
            double viewDistance = 0;
            EResult em = this.Camera.GetViewDistance(out viewDistance);
            this.Camera.SetFocalLength(viewDistance);
        }
        #endregion

        #region KeyEvents
        /// <summary>
        /// Gates for all keyboard and mouse navigation; with mouseEnabled false, presses, releases,
        /// moves and wheel turns are all ignored.
        /// </summary>
        bool keysEnabled = true;
        bool mouseEnabled = true;
        public bool KeysEnabled { get { return keysEnabled; } set { keysEnabled = value;  } }
        public bool MouseEnabled { get { return mouseEnabled; } set { mouseEnabled = value; } }

        /// <summary>
        /// Lower bound on what ViewBoundingBox frames: when not Empty it is merged into every box
        /// passed there.
        /// </summary>
        public BoundingBox MinBoundingBox { get; set; } = BoundingBox.Empty;

        /// <summary>
        /// Marks every key as an input key, even while disabled, so arrows, Tab and Page keys reach
        /// the control instead of dialog navigation. Arrows rotate about the camera's Y or X axis,
        /// or shift with Control; PageUp and PageDown move along the look direction, or rotate
        /// about Z with Control; H fits the model. Shift raises the step from 5 to 30.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = true;
            if (_gfx == null || !keysEnabled)
                return;

            // Tab needs handling here because IsInputKey is set: focus moves to the next (Shift:
            // previous) visible, selectable control with non-empty bounds in the top-level
            // control's order. Processing then goes on into the switch, which has no Tab case.
            if (e.KeyCode == Keys.Tab)
            {
                // the actual entry of TopLevelControl.SelectNextControl:
                // (assuming this is a top level control)

                // we do not want to select controls that are outside bounds of our parent
                // since this will cause an exception in the forms designer
                Control ctl = this;
                // For Shift+Tab the search starts from the ancestor directly below the top-level
                // control.
                while ((e.Shift) && (ctl.Parent != TopLevelControl))
                    ctl = ctl.Parent;
                while (true)
                {
                    ctl = TopLevelControl.GetNextControl(ctl, !e.Shift);
                    if (ctl == null)
                        continue;
                    if (!ctl.Visible || !ctl.CanSelect)
                        continue;
                    var b = ctl.Bounds;
                    if (b.IsEmpty)
                        continue;
                    break;
                }
                ctl.Select();
            }

            Camera cam;
            EResult res = _gfx.GetCamera(out cam);
            // Step size: degrees for rotations, pixels times unit for shifts, and part of the
            // divisor 35 − angle for the Page keys.
            double angle = e.Shift ? 30 : 5;
            SPoint3 pos;
            SVector3 dir;
            double winkel;
            res = cam.Save(out pos, out dir, out winkel);
            SVector3 axisX = SVector3.X_AXIS_POS;
            axisX.Rotate(dir, winkel);
            SVector3 axisY = SVector3.Y_AXIS_POS;
            axisY.Rotate(dir, winkel);
            SVector3 axisZ = SVector3.Z_AXIS_POS;
            axisZ.Rotate(dir, winkel);
            double viewHeight;
            res = cam.GetViewHeight(out viewHeight);
            double unit = viewHeight / ClientSize.Height;

            switch (e.KeyCode)
            {
                case Keys.H:
                    e.IsInputKey = true;
                    if (_renderTree == null)
                        return;
                    MachineNodeBase rootNode;
                    _renderTree.GetRootNode(out rootNode);
                    if (rootNode == null)
                        return;
                    SPoint3 ptMin, ptMax;
                    res = rootNode.GetBoundingBox(out ptMin, out ptMax);
                    // A flat extent is padded by 5 on each side, e.g. X from 2 to 2 becomes −3 to
                    // 7, so the fitted box never has zero size along an axis.
                    if (BS.IsZero(ptMax.X - ptMin.X))
                    {
                        ptMin.X -= 5;
                        ptMax.X += 5;
                    }
                    if (BS.IsZero(ptMax.Y - ptMin.Y))
                    {
                        ptMin.Y -= 5;
                        ptMax.Y += 5;
                    }
                    if (BS.IsZero(ptMax.Z - ptMin.Z))
                    {
                        ptMin.Z -= 5;
                        ptMax.Z += 5;
                    }
                    if (e.Control)
                    {
                        // this is different from ViewAll: it does not adjust the view distance:
                        AdjustView(ptMin, ptMax);
                    }
                    else if (e.Shift)
                    {
                        // view perpendicular to screen, allowing a better overlook
                        cam.SetLookAt(SVector3.Z_AXIS_NEG, SVector3.Y_AXIS_POS, 1);
                        EResult e1 = cam.SetPosition(new SPoint3(0, 0, 1));
                        EResult e2 = cam.SetRotationCenter(SPoint3.ORIGIN);
                        SPoint3 center = (ptMin + ptMax) / 2;
                        EResult e3 = cam.SetPosition(center - new SPoint3(0, 0, 1));
                        ViewBoundingBox(ptMin, ptMax);
                    }
                    else
                    {
                        // Keeps the current look direction and look-at distance and moves the
                        // camera relative to the box center along that direction before framing
                        // the box.
                        SPoint3 center = (ptMin + ptMax) / 2;
                        SVector3 direct;
                        SVector3 up;
                        double lookAtDist;
                        cam.GetLookAt(out direct, out up, out lookAtDist);
                        EResult e4 = cam.SetPosition(center - (SPoint3)(direct * -lookAtDist));
                        ViewBoundingBox(ptMin, ptMax);
                    }
                    Redraw();
                    break;
                case Keys.Left:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        EResult er1 = cam.Shift(angle * unit, 0);
                        Redraw();
                        break;
                    }
                    EResult er2 = cam.RotateAroundRotationCenter(axisY, angle);
                    Redraw();
                    break;

                case Keys.Right:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        cam.Shift(-angle * unit, 0);
                        Redraw();
                        break;
                    }
                    cam.RotateAroundRotationCenter(axisY, -angle);
                    Redraw();
                    break;

                case Keys.Up:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        cam.Shift(0, -angle * unit);
                        Redraw();
                        break;
                    }
                    EResult er3 = cam.RotateAroundRotationCenter(axisX, angle);
                    Redraw();
                    break;

                case Keys.Down:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        EResult er1 = cam.Shift(0, angle * unit);
                        Redraw();
                        break;
                    }
                    cam.RotateAroundRotationCenter(axisX, -angle);
                    Redraw();
                    break;

                case Keys.PageUp:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        EResult er1 = cam.RotateAroundRotationCenter(axisZ, -angle);
                        Redraw();
                        break;
                    }
                    SPoint3 pos1;
                    EResult er9 = cam.GetPosition(out pos1);
                    SVector3 z1, s1;
                    double dist;
                    EResult er10 = cam.GetLookAt(out z1, out s1, out dist);
                    SPoint3 center1;
                    EResult er4 = cam.GetRotationCenter(out center1);
                    double distAxis = (pos1 - center1).Norm;
                    // Moves the camera along its look direction by its distance to the rotation
                    // center divided by 35 − angle: at distance 60 that is 60/30 = 2 units, or
                    // 60/5 = 12 with Shift. PageDown moves the same amount the other way.
                    double correct = distAxis / (35 - angle);
                    pos1 += (SPoint3)(z1 * correct);
                    cam.SetPosition(pos1);
                    Redraw();
                    break;

                case Keys.PageDown:
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        EResult er1 = cam.RotateAroundRotationCenter(axisZ, angle);
                        Redraw();
                        break;
                    }
                    SPoint3 pos2;
                    EResult er5 = cam.GetPosition(out pos2);
                    SVector3 z, s;
                    double dist2;
                    EResult er6 = cam.GetLookAt(out z, out s, out dist2);
                    SPoint3 center2;
                    EResult er7 = cam.GetRotationCenter(out center2);
                    double distAxis2 = (pos2 - center2).Norm;
                    double correct2 = distAxis2 / (35 - angle);
                    pos2 -= (SPoint3)(z * correct2);
                    EResult er8 = cam.SetPosition(pos2);
                    Redraw();
                    break;
            }
            // Reached only when no case returned early; the H case returns without a tree or root,
            // as does the whole method without Gfx or with keys disabled.
            base.OnPreviewKeyDown(e);
        }
        #endregion

        // Method to view all objects
        public void ViewAll()
        {
            // Same framing as the plain H key, but without padding flat extents and without a
            // redraw.
            if (_renderTree == null)
                return;
            SPoint3 ptMin, ptMax;
            MachineNodeBase rootNode;
            _renderTree.GetRootNode(out rootNode);

            if (rootNode == null)
                return;
            EResult er = rootNode.GetBoundingBox(out ptMin, out ptMax);
            SPoint3 center = (ptMin + ptMax) / 2;

            SVector3 dir;
            SVector3 up;
            double look;
            Camera cam;
            er = _gfx.GetCamera(out cam);
            er = cam.GetLookAt(out dir, out up, out look);
            cam.SetPosition(center - (SPoint3)(dir * -look));
            ViewBoundingBox(ptMin, ptMax);
        }

        // Method to view a bounding box with rectangular coordinates
        public void ViewBoundingBox(BoundingBox bb)
        {
            ViewBoundingBox(bb.PtMin, bb.PtMax);
        }

        // Method to view a bounding box with rectangular coordinates
        public void ViewBoundingBox(SPoint3 ptMin, SPoint3 ptMax)
        {
            // Merges MinBoundingBox into the box, hands it to the camera and adjusts the view
            // distance so it fits; ThrowOnError turns a failing call into an exception. Example:
            // MinBoundingBox (−10,−10,−10)–(10,10,10) and box (0,0,0)–(5,5,50) become
            // (−10,−10,−10)–(10,10,50).
            Camera cam;
            _gfx.GetCamera(out cam);
            if (!MinBoundingBox.IsEmpty)
            {
                ptMin.X = Math.Min(MinBoundingBox.PtMin.X, ptMin.X);
                ptMin.Y = Math.Min(MinBoundingBox.PtMin.Y, ptMin.Y);
                ptMin.Z = Math.Min(MinBoundingBox.PtMin.Z, ptMin.Z);

                ptMax.X = Math.Max(MinBoundingBox.PtMax.X, ptMax.X);
                ptMax.Y = Math.Max(MinBoundingBox.PtMax.Y, ptMax.Y);
                ptMax.Z = Math.Max(MinBoundingBox.PtMax.Z, ptMax.Z);

            }

            BSInfo.ThrowOnError(cam.SetBoundingBox(ptMin, ptMax));
            BSInfo.ThrowOnError(cam.AdjustViewDistanceToBox(ptMin, ptMax));
        }

        public void SetBoundingBox(BoundingBox bb)
        {
            SetBoundingBox(bb.PtMin, bb.PtMax);
        }

        /// <summary>
        /// Only sets the camera's box: no MinBoundingBox merge, no view-distance change, and the
        /// result is ignored.
        /// </summary>
        public void SetBoundingBox(SPoint3 ptMin, SPoint3 ptMax)
        {
            Camera cam;
            EResult er = _gfx.GetCamera(out cam);
            EResult er1 = cam.SetBoundingBox(ptMin, ptMax);
        }

        // Method to get cursor position
        public Point GetCursorPosition()
        {
            // Before Gfx exists the system cursor is mapped into client coordinates; otherwise
            // Gfx's position is truncated to whole pixels.
            if (_gfx == null)
                return PointToClient(MousePosition);
            SPoint2 pt;
            EResult er = _gfx.GetCursorPosition(out pt);
            return new Point((int)pt.X, (int)pt.Y);
        }

        /// <summary>
        /// Refits the view only when the root's box differs from the one seen at the previous call;
        /// the first comparison is against the default values of g_ptMin and g_ptMax.
        /// </summary>
        public void CheckBB()
        {
            if (_renderTree != null)
            {
                SPoint3 ptMin, ptMax;
                MachineNodeBase rootNode;
                _renderTree.GetRootNode(out rootNode);

                if (rootNode == null)
                    return;
                EResult er = rootNode.GetBoundingBox(out ptMin, out ptMax);
                if (ptMin != g_ptMin || ptMax != g_ptMax)
                {
                    AdjustView(ptMin, ptMax);
                    g_ptMin = ptMin;
                    g_ptMax = ptMax;
                }
            }
        }

        /// <summary>
        /// Box remembered by CheckBB between calls.
        /// </summary>
        private SPoint3 g_ptMin;
        private SPoint3 g_ptMax;

        /// <summary>
        /// When true, DeleteRenderTree disposes a replaced tree and destroys its nodes, also in
        /// Dispose; when false the assigner keeps ownership.
        /// </summary>
        private bool ownRenderTree = true;
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool OwnRenderTree { get { return ownRenderTree; } set { ownRenderTree = value; } }

        // Method to set the RenderTree
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RenderTree RenderTree
        {
            get { return _renderTree; }
            // Ignored before the handle exists. The old tree is deleted first if owned, then the
            // new one is placed alone into object container 0, which is created and registered if
            // Gfx has none. Assigning null just empties the container.
            set
            {
                if (_gfx == null)
                    return;
                DeleteRenderTree();
                _renderTree = value;
                uint id;
                bool addedObjectContainer = false;
                // Case: ObjectContainer with ID 0 does not exist. No specific exception for this case.
                if (_gfx.GetObjectContainer(0, out _objectContainer) != EResult.Ok)
                {
                    EResult er = ObjectContainer.Create(out _objectContainer);
                    _gfx.AddObjectContainer(_objectContainer, false, out id);
                    addedObjectContainer = true;
                }
                EResult res = _objectContainer.Clear();
                if (_renderTree != null)
                {
                    EResult er2 = _objectContainer.Add(_renderTree, null, true, out id);
                    MachineNodeBase rootNode;
                    _renderTree.GetRootNode(out rootNode);
                    // A tree without a root node has no box to fit the view to.
                    if (rootNode != null)
                    {
                        SPoint3 ptMin, ptMax;
                        rootNode.GetBoundingBox(out ptMin, out ptMax);
                        // Only when the container was created by this call: the camera from
                        // Gfx.Create looks along −Z with +Y up from one unit above the box center
                        // and rotates about that center, then the box is framed. Otherwise
                        // AdjustView refits the box and keeps the current view.
                        if (addedObjectContainer)
                        {
                            SPoint3 center = (ptMin + ptMax) / 2;
                            _dummyCamera.SetLookAt(SVector3.Z_AXIS_NEG, SVector3.Y_AXIS_POS, 1);
                            EResult e1 = _dummyCamera.SetPosition(center + new SPoint3(0, 0, 1));
                            EResult e2 = _dummyCamera.SetRotationCenter(center);
                            ViewBoundingBox(ptMin, ptMax);
                        }
                        else AdjustView(ptMin, ptMax);
                    }

                    // Skipped while internal picking is suppressed.
                    if (!IsSuppressInternalPicking)
                        ForceRedraw();
                }
            }
        }
        // Method to adjust the view
        public void AdjustView(SPoint3 ptMin, SPoint3 ptMax)
        {
            // Saves look direction, up vector, look-at distance, position and rotation center,
            // lets ViewBoundingBox set the box, then restores the saved values and redraws, so the
            // user's viewpoint survives a change of model size.
            Camera cam;
            EResult er1 = _gfx.GetCamera(out cam);

            SVector3 direction;
            SVector3 up;
            double dist;
            EResult er4 = cam.GetLookAt(out direction, out up, out dist);
            SPoint3 point;
            EResult er2 = cam.GetPosition(out point);
            SPoint3 rotationCenter;
            EResult er3 = cam.GetRotationCenter(out rotationCenter);

            ViewBoundingBox(ptMin, ptMax);
            cam.SetLookAt(direction, up, dist);
            cam.SetPosition(point);
            EResult er5 = cam.SetRotationCenter(rotationCenter);
            Redraw();
        }

        // Method to set view mode
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Perspective
        {
            get
            {
                // Reports perspective when there is no Gfx or camera to ask.
                if (_gfx == null)
                    return true;
                Camera cam;
                EResult er = _gfx.GetCamera(out cam);
                if (cam == null)
                    return true;
                bool perspective;
                cam.GetView(out perspective);
                return perspective;
            }
            set
            {
                // Dropped, not stored, while there is no Gfx or camera.
                if (_gfx == null)
                    return;
                Camera cam;
                EResult er = _gfx.GetCamera(out cam);
                if (cam == null)
                    return;
                EResult er2 = cam.SetView(value);
            }
        }

        // Method to check user lighting
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UserLighting
        {
            get
            {
                // Reports false without Gfx; the setter likewise does nothing then.
                if (_gfx == null)
                    return false;
                bool lightingEnabled;
                EResult er = _gfx.GetUserLighting(out lightingEnabled);
                return lightingEnabled;
            }
            set
            {
                if (_gfx == null)
                    return;
                EResult er = _gfx.SetUserLighting(value);
            }
        }

        // Method to create an invisible window
        public void CreateInvisible()
        {
            // Creates the handle, and with it Gfx through OnHandleCreated, while the control stays
            // hidden; does nothing if the handle already exists.
            if (IsHandleCreated)
                return;
            Visible = false;
            CreateHandle();
        }

        #region OpenGL methods
        // Method to convert 2D to 3D using glUnProject
        public SPoint3 FastConvert2Dto3D(SPoint2 ptWin, double distance)
        {
            double x, y, z;
            // Window Y grows downward but OpenGL's grows upward, so Y is flipped with the viewport
            // height: at height 600, window Y 100 becomes 500. distance is the window depth, 0 at
            // the near plane and 1 at the far plane; the result matches the view only as long as
            // the cached matrices do.
            glu.UnProject(ptWin.X, _glViewport[3] - ptWin.Y, distance, _glModelMatrix, _glProjMatrix, _glViewport, out x, out y, out z);

            return new SPoint3(x, y, z);
        }

        // Method to convert 3D to 2D using glProject
        public SPoint2 FastConvert3Dto2D(SPoint3 ptObj, out double distance)
        {
            double x, y, z;
            glu.Project(ptObj.X, ptObj.Y, ptObj.Z, _glModelMatrix, _glProjMatrix, _glViewport, out x, out y, out z);
            distance = z;
            // Flips Y back the same way; the returned depth can be passed to FastConvert2Dto3D to
            // unproject at the same depth.
            return new SPoint2(x, _glViewport[3] - y);
        }

        // Method to get the unit at a specific 3D point and pixel
        public double GetUnit(SPoint3 ptObj, int pixel)
        {
            // World length covered by pixel horizontal pixels at the depth of ptObj: project, step
            // right, unproject at the same depth and measure; e.g. if 10 pixels span 2.5 world
            // units there, the result is 2.5.
            double distance;
            SPoint2 p = FastConvert3Dto2D(ptObj, out distance);
            p.X = p.X + pixel;
            SPoint3 n = FastConvert2Dto3D(p, distance);

            return SPoint3.Distance(ptObj, n);
        }
        #endregion

        // Method to get graphics information
        public string GetGfxInformation()
        {
            string info;
            // Driver and renderer text reported by Gfx.
            EResult er = _gfx.GetOpenGLInformation(out info);
            return info;
        }

        #region Private Methods
        /// <summary>
        /// Releases in order the designer components, the render tree (only if owned), container 0,
        /// Gfx and the creation camera.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            if (disposing)
            {
                DeleteRenderTree();
                if (_objectContainer != null)
                {
                    _objectContainer.Clear();
                    _objectContainer.Dispose();
                }
                if (_gfx != null) { _gfx.Dispose(); _gfx = null; }
                if (_dummyCamera != null) { _dummyCamera.Dispose(); _dummyCamera = null; }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Does nothing for a tree the panel does not own. The root node is fetched before the tree
        /// is disposed, then the node graph is destroyed recursively from the root's parent when
        /// there is one, otherwise from the root; _renderTree itself is not reset here.
        /// </summary>
        void DeleteRenderTree()
        {
            if (_renderTree != null)
            {
                if (ownRenderTree)
                {
                    MachineNodeBase rootNode;
                    EResult er = _renderTree.GetRootNode(out rootNode);
                    _renderTree.Dispose();
                    if (rootNode != null)
                    {
                        BaseClass parentNode;
                        EResult gp = rootNode.GetAnyParent(out parentNode);
                        if (parentNode != null)
                        {
                            BinarySpaces.SimNCMachineApi.Global.DestroyRecursive(parentNode);
                        }
                        else
                        {
                            EResult d = BinarySpaces.SimNCMachineApi.Global.DestroyRecursive(rootNode);
                        }
                    }
                }
            }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Designer code; the LightSkyBlue default BackColor is what OnHandleCreated passes to Gfx
        /// as background unless it is changed before the handle exists.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // GdmlPanel
            // 
            BackColor = System.Drawing.Color.LightSkyBlue;
            ResumeLayout(false);
        }
    }
}
