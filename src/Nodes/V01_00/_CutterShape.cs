/*
 * Base for cutter shapes that may carry one render solid and one cut material, each an optional
 * single child that starts as null. Clone and FillMembersFrom handle both children. VisitChildren
 * visits the render solid before the material and skips whichever one is null, and Solids exposes
 * the render solid alongside the base's collision solid and solid.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Serialization;

using gdml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public abstract class _CutterShape
        : _Shape
    {
        [GDMLElement(0, 1)]
        protected RenderSolid renderSolid;

        [GDMLElement(0, 1)]
        protected CutMaterial cutMaterial;

        public _CutterShape()
            : base()
        {
            this.CutMaterial = null;
            this.RenderSolid = null;
        }

        public override object Clone()
        {
            var clone = base.Clone() as _CutterShape;
            // The material is written to the field directly, while the render solid goes through
            // its setter and SetElement.
            clone.cutMaterial = SafeClone( this.cutMaterial);
            clone.RenderSolid = SafeClone( this.renderSolid);
            return clone;
        }
        
        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as _CutterShape;

            // Each child is converted to useVersion through Convert before the base members are
            // filled.
            this.CutMaterial = Convert<CutMaterial>( useVersion, typedNode.CutMaterial);
            this.RenderSolid = Convert<RenderSolid>( useVersion, typedNode.RenderSolid);
            
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren( VisitorBase v)
        {
            base.VisitChildren(v);

            if( renderSolid != null) renderSolid.Accept( v); 
            if( cutMaterial != null) cutMaterial.Accept( v); 
        }
        
        public RenderSolid RenderSolid
        {
            get { return this.renderSolid; }
            set { this.SetElement( ref this.renderSolid, value); }
        }

        public CutMaterial CutMaterial
        {
            get { return this.cutMaterial; }
            set { this.SetElement( ref this.cutMaterial, value); }
        }

        public override _Solid[] Solids 
        {
            // Always returns a three-entry array in this order. The RenderSolid entry is null when
            // no render solid is set, so callers must allow null entries.
            get { return new _Solid[] { RenderSolid, CollisionSolid, Solid}; }
        }
    }
}
