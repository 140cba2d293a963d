namespace gdml.Nodes.V02_00
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    [LicenseProvider(typeof(LicenseProviderEnterprise))]
    public class GDML: __Node, IDisposable
    {
        /// <summary>
        /// Written with the format ##0.0, so the value 2.0 appears as "2.0".
        /// </summary>
        [GDMLAttribute(2.0, Format = "##0.0", Fixed = true, Use = Use.Required)]
        private double version;

        [GDMLElement(1, 1)]
        private Content content;

        [GDMLElement(0, 1)]
        private Signature signature;

        /// <summary>
        /// Marked NonSerialized, so the license object takes no part in binary serialization.
        /// </summary>
        [NonSerialized]
        private System.ComponentModel.License license = null;

        public GDML()
        {
            // Validate throws a LicenseException when no valid license is granted, so construction
            // stops before any field is set.
            this.license = System.ComponentModel.LicenseManager.Validate(typeof(GDML), this);
            this.version = 2.0;
            this.Content = new Content();
            this.Signature = null;
        }

        public override object Clone()
        {
            var res = base.Clone() as GDML;

            // Guards against base.Clone returning another type, which would make the as-cast yield
            // null.
            if (res == null)
            {
                throw new InvalidOperationException();
            }
            res.version = this.version;
            res.content = SafeClone(this.content);
            return res;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var gdml = node as GDML;
            if (gdml != null)
            {
                this.version = gdml.version;
                // Content passes through Convert with the target version instead of being assigned
                // as it is.
                this.Content = Convert<Content>(useVersion, gdml.Content);
            }
            base.FillMembersFrom(node, useVersion);
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitGDML(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            this.content?.Accept(v);
        }

        public double Version => this.version;

        [GDMLChildren(Ignore = true)]
        public Content Content
        {
            get
            {
                // Creates an empty Content through SetElement when the field is null, before
                // returning it.
                if (this.content == null)
                {
                    this.SetElement(ref this.content, new Content());
                }
                return this.content;
            }
            set => this.SetElement(ref this.content, value);
        }

        public Signature Signature
        {
            get => this.signature;
            set => this.SetElement(ref this.signature, value);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call does nothing, because the license is set to null after its first disposal.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (this.license != null)
            {
                this.license.Dispose();
                this.license = null;
            }
        }
    }
}
