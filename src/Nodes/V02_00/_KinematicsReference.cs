/*
 * An abstract version 2.0 transformation that places an assembly origin on a named node. It adds a
 * required nodeName attribute to the translation and rotation inherited from _Transformation. The
 * constructors set the name and can also build a Translation from a vector, a Rotation from an
 * axis and an angle, or both. Clone and FillMembersFrom copy the name after the base class has
 * handled its own members. Visitors are dispatched to Kin_Visit_KinematicsReference.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;
using BinarySpaces.SimNCApiBasics;
using gdml.Nodes.V01_00;
using System.ComponentModel;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public abstract class _KinematicsReference : _Transformation
    {
        [GDMLAttribute(Use = Use.Required)]
        private string nodeName;

        public _KinematicsReference()
        {
            // Only the parameterless constructor defaults the name to an empty string; the other
            // constructors store whatever is passed, including null.
            nodeName = "";
        }

        public _KinematicsReference(string nodeName)
        {
            this.nodeName = nodeName;
        }

        public _KinematicsReference(string nodeName, SVector3 translation)
        {
            this.nodeName = nodeName;
            // Each constructor sets only the parts it is given; translation or rotation left out
            // keeps the value set by _Transformation's constructor.
            this.translation = new Translation(translation);
        }

        public _KinematicsReference(string nodeName, SVector3 rotationAxis, double rotationAngle)
        {
            this.nodeName = nodeName;
            this.rotation = new Rotation(rotationAxis, rotationAngle);
        }

        public _KinematicsReference(string nodeName, SVector3 translation, SVector3 rotationAxis, double rotationAngle)
        {
            this.nodeName = nodeName;
            this.translation = new Translation(translation);
            this.rotation = new Rotation(rotationAxis, rotationAngle);
        }


        public override object Clone()
        {
            var that = base.Clone() as _KinematicsReference;
            that.nodeName = nodeName;
            return that;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);

            // The source must be a _KinematicsReference, because that is dereferenced without a
            // check.
            var that = node as _KinematicsReference;
            nodeName = that.nodeName;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        public override void Accept(VisitorBase v)
        {
            v.Kin_Visit_KinematicsReference(this);
        }

        /// <summary>
        /// Name des Verbindungsglieds auf dem der Baugruppenursprung verortet wird. Die Lage des Baugruppenursprungs bezüglich des Verbindungsglieds wird in der Gruppe Transformation beschrieben.
        /// </summary>
        [Browsable(false)]
        public string NodeName
        {
            // The property is hidden from property grids by Browsable(false), and its setter does
            // no validation of the name.
            get { return nodeName; }
            set { nodeName = value; }
        }
    }
}
