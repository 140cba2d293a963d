/*
 * Describes a named coordinate system as a _Transformation node, along with an optional node name
 * and an include flag. Each new instance gets an upper-cased GUID string as its required name, so
 * fresh instances get distinct names. Clone and FillMembersFrom both copy the three fields
 * directly. FillMembersFrom reads them from another node of the same type and then hands the rest
 * to the base class.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Nodes.V01_00;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class CoordinateSystem : _Transformation
    {
        [GDMLAttribute(Use=Use.Required)]
        private string coordinateSystemName;
        [GDMLAttribute("", Use=Use.Optional)]
        private string nodeName;
        [GDMLAttribute(true, Use=Use.Optional)]
        private bool includeNode;

        public CoordinateSystem()
        {
            // The format argument to Guid.ToString comes from A.g.bn. The invariant-culture
            // upper-casing keeps the result independent of the current locale.
            this.coordinateSystemName = Guid.NewGuid().ToString(A.g.bn(27458)).ToUpperInvariant();
            this.nodeName = "";
            this.includeNode = true;
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCoordinateSystem(this);
        }

        /// <summary>
        /// Adds nothing to the base traversal, because this class declares no child element fields
        /// of its own.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        public override object Clone()
        {
            CoordinateSystem system = base.Clone() as CoordinateSystem;
            system.coordinateSystemName = this.coordinateSystemName;
            system.nodeName = this.nodeName;
            system.includeNode = this.includeNode;
            return system;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CoordinateSystem system = node as CoordinateSystem;
            // Copies the private fields directly, so the empty-name check in the
            // CoordinateSystemName setter is not applied here.
            this.coordinateSystemName = system.coordinateSystemName;
            this.nodeName = system.nodeName;
            this.includeNode = system.includeNode;
            base.FillMembersFrom(node, useVersion);
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        public string CoordinateSystemName
        {
            get
            {
                return this.coordinateSystemName;
            }
            set
            {
                // Rejects null and empty values, so the required name cannot be cleared through
                // this setter. The exception message comes from A.g.bn.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException(A.g.bn(13949));
                }
                this.coordinateSystemName = value;
            }
        }

        public override string NodeName
        {
            get
            {
                return this.nodeName;
            }
            set
            {
                // Null is stored as an empty string, which matches both the constructor value and
                // the attribute default.
                this.nodeName = value ?? "";
            }
        }

        public bool IncludeNode
        {
            get
            {
                return this.includeNode;
            }
            set
            {
                this.includeNode = value;
            }
        }
    }
}
