/*
 * An abstract version 2.0 base node holding two optional string attributes, name and organization,
 * which are null by default. Clone copies both onto the base clone and throws InvalidCastException
 * when base cloning does not yield a _By. FillMembersFrom lets the base class fill first and then
 * copies both strings as they are, without any version conversion.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;


namespace gdml.Nodes.V02_00
{
    [Serializable]
    public abstract class _By : __Node
    {

        [GDMLAttribute(Use = Use.Optional)] private string name;

        [GDMLAttribute(Use = Use.Optional)] private string organization;


        protected _By()
        {
            name = null;
            organization = null;
        }

        public override object Clone()
        {
            var that = base.Clone() as _By;
            if (that == null)
                throw new InvalidCastException();
            that.name = name;
            that.organization = organization;
            return that;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);

            // The source must be a _By; any other node type makes that null and the next line
            // throws NullReferenceException.
            var that = node as _By;
            name = that.name;
            organization = that.organization;
        }

        public override void Accept(VisitorBase v)
        {
            v.Visit_By(this);
        }

        public string Name
        {
            get { return name; }
            // Both setters accept any value, including null and empty strings, and do no
            // validation.
            set { name = value; }
        }

        public string Organization
        {
            get { return organization; }
            set { organization = value; }
        }
    }
}
