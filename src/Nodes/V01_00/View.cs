/*
 * Represents a GDML 1.0 view, a camera given by name, position, orientation, angle, zoom and field
 * of view, with cloning, copying from another node and visitor dispatch. Zoom and field of view
 * are linked: setting Zoom recomputes the field of view, and copying from a view that kept the 45°
 * default but has another zoom derives the angle from that zoom. The angle comes from dividing tan
 * of half the 45° default by the zoom.
 */
using System;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;
using gdml.Attributes;
using gdml.IO;
#pragma warning disable 1591

namespace gdml.Nodes.V01_00
{
    [System.Serializable]
    public class View: __Node
    {
        #region static members

        protected const double defaultFov  = 45.0;
        protected const double defaultZoom = 1.0;

        /// <summary>
        /// Multiplying degrees by this gives radians; _deg converts back.
        /// </summary>
        protected const double _rad = 2.0 * Math.PI / 360.0;
        protected const double _deg = 360.0 / ( 2.0 * Math.PI );

        #endregion

        [GDMLAttribute(Use = Use.Required)] private string viewName;
        [GDMLAttribute(Use = Use.Required)] private SVector3 position;
        [GDMLAttribute(Use = Use.Required)] private SVector3 orientation;
        [GDMLAttribute(Use = Use.Required)] private double angle;
        /// <summary>
        /// Optional attributes left out of the document fall back to the given default.
        /// </summary>
        [GDMLAttribute(defaultZoom, Use = Use.Optional)] protected double? zoom;
        [GDMLAttribute(defaultFov, Use = Use.Optional)] protected double? fieldOfView;


        public View()
        {
            viewName    = "";
            position    = SVector3.Z_AXIS_POS;
            orientation = SVector3.Z_AXIS_POS;
            angle       = 0.0;
            zoom        = defaultZoom;    
            fieldOfView = defaultFov;
        }

        #region Clone, FillMembersFrom

        public override object Clone()
        {
            // Copies this class's fields onto the object the base clone returns.
            View clone  = base.Clone() as View;
            clone.viewName    = this.viewName;
            clone.position    = this.position;
            clone.orientation = this.orientation;
            clone.angle       = this.angle;
            clone.zoom        = this.zoom;
            clone.fieldOfView = this.fieldOfView;

            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // The node must be a View; the copy reads its fields directly.
            View srcView  = node as View;

            this.viewName    = srcView.viewName;
            this.position    = srcView.position;
            this.orientation = srcView.orientation;
            this.angle       = srcView.angle;
            this.zoom        = srcView.zoom;
            this.fieldOfView = srcView.fieldOfView;

            // If zoom is 2 and the field of view is still 45, the angle becomes about 23.4°. A
            // null zoom also counts as differing from 1, but it converts as zoom 1 and gives 45°
            // again.
            if ( fieldOfView == defaultFov && zoom != defaultZoom )
            {
                fieldOfView = ConvertZoomToFieldOfViewAngle();
            }

            // The base members are copied after this view's own fields.
            base.FillMembersFrom(node, useVersion);
        }

        #endregion

        public override void Accept(VisitorBase v)
        {
            v.VisitView(this);
        }

        public string ViewName
        {
            get { return viewName; }
            set { viewName = value; }
        }

        public SVector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public SVector3 Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public virtual double Zoom
        {
            get
            {
                if (!zoom.HasValue) return defaultZoom;
                return zoom.Value;
            }

            set
            {
                zoom        = value;
                // This replaces any field of view set before, and throws ArgumentException if the
                // zoom is not positive or the angle falls outside range.
                fieldOfView = ConvertZoomToFieldOfViewAngle();
            }

        }

        public double FieldOfView
        {
            get 
            { 
                // A missing value is derived from the zoom and stored, so later reads return it
                // directly.
                if ( !fieldOfView.HasValue) 
                    fieldOfView = ConvertZoomToFieldOfViewAngle();
                return fieldOfView.Value; 
            }

            set { fieldOfView = value; }
        }

        #region convert between zoom and field of view angle

        private double ConvertZoomToFieldOfViewAngle()
        {
            // A null zoom passes this check, because the lifted comparison is false, and is then
            // treated as 1.
            if ( zoom <= 0.0 ) throw new ArgumentException();

            // current tan(x/2) related to applied SimNC-default tan(45°/2)
            double tanRel = Math.Tan( defaultFov / 2.0 * _rad ) / ( zoom ?? defaultZoom );

            // and hence the current fov angle
            double fov = 2.0 * Math.Atan(tanRel) * _deg;

            // Only angles from 0.01° to 179° are accepted, so a very large zoom that shrinks the
            // angle below 0.01° throws.
            if ( fov >= 0.01 && fov <= 179.0 ) return fov;

            throw new ArgumentException();
        }

        #endregion
    }
}
