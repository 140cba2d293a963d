/*
 * Models a transformation node made of one translation element and one rotation element, each
 * allowed to appear zero or one times. A new instance starts with a fresh Translation and a fresh
 * Rotation. Clone copies both children with SafeClone, and FillMembersFrom converts both to the
 * requested GDML version before handing off to the base. VisitChildren walks the base children
 * first, then translation, then rotation, skipping either when null. TranslationVector exposes the
 * translation's Trans vector directly.
 */
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using System.ComponentModel;

namespace gdml.Nodes.V01_00
{
    using System;

    [Serializable]
    public abstract class _Transformation : __Node
    {
        [GDMLElement(0, 1)]
        protected Translation translation;

        [GDMLElement(0, 1)]
        protected Rotation rotation;


        public _Transformation()
            : base()
        {
            // Setting both through the properties routes the new elements through SetElement, the
            // same as later assignments.
            this.Translation = new Translation();
            this.Rotation = new Rotation();
        }


        public override object Clone()
        {
            var t = base.Clone() as _Transformation;

            t.Translation = __Node.SafeClone(this.translation);
            t.Rotation = __Node.SafeClone(this.rotation);

            return t;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var tn = node as _Transformation;
            // Both children go through Convert for the target version, in
            // translation-then-rotation order, before the base fills its own members.
            this.Translation = __Node.Convert<Translation>(useVersion, tn.Translation);
            this.Rotation = __Node.Convert<Rotation>(useVersion, tn.Rotation);

            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            if (this.translation != null) translation.Accept(v);
            if (this.rotation != null) rotation.Accept(v);
        }


        [DefaultValue((string)null)]
        public Translation Translation
        {
            get { return translation; }
            set { SetElement(ref translation, value); }
        }

        [DefaultValue((string)null)]
        public Rotation Rotation
        {
            get { return rotation; }
            set { SetElement(ref rotation, value); }
        }

        /// <summary>
        /// The getter and setter reach through to the current Translation element, so this property
        /// needs a non-null translation and writes into that element rather than replacing it.
        /// </summary>
        [DefaultValue(typeof(SVector3), "0.0 0.0 0.0")]
        public SVector3 TranslationVector
        {
            get { return translation.Trans; }
            set { translation.Trans = value; }
        }



    }
}
