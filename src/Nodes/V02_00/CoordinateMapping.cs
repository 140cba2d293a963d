namespace gdml.Nodes.V02_00
{
    using System;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    /// <summary>
    /// Maps a component name to a coordinate name. Both attributes are required and start as empty
    /// strings.
    /// </summary>
    [Serializable]
    public class CoordinateMapping: __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private string componentName;

        [GDMLAttribute(Use = Use.Required)]
        private string coordinateName;

        public CoordinateMapping()
        {
            this.componentName = "";
            this.coordinateName = "";
        }

        public override object Clone()
        {
            var res = base.Clone() as CoordinateMapping;
            res.componentName = this.componentName;
            res.coordinateName = this.coordinateName;

            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        /// <summary>
        /// The source must be a CoordinateMapping; any other node type throws a null reference
        /// exception instead of being skipped.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            var other = node as CoordinateMapping;
            this.componentName = other.componentName;
            this.coordinateName = other.coordinateName;
            base.FillMembersFrom(node, newVersion);
        }

        public override void Accept(VisitorBase v) => v.Kin_VisitCoordinateMapping(this);

        public string ComponentName
        {
            get => this.componentName;
            set => this.componentName = value;
        }

        public string CoordinateName
        {
            get => this.coordinateName;
            set => this.coordinateName = value;
        }
    }
}
