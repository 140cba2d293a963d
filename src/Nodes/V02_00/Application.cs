using System;

using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

namespace gdml.Nodes.V02_00
{
    /// <summary>
    /// Application Node of the DocumentInfo node.
    /// </summary>
    [Serializable]
    public class Application : __Node
    {
        
        #region Private Members

        [GDMLInnerText()]
        private string name;

        [GDMLAttribute(Use = Use.Optional)]
        private string version;

        #endregion


        #region Constructors, IDispose and Factories

        public Application() : base()
        {
            // Name and version come from the entry assembly, so they describe the running program,
            // not this library. A host without a managed entry assembly leaves the version null.
            System.Reflection.Assembly entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
            
            object[] attributes = entryAssembly?.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false) ?? new object[0];
            // Product falls back to an empty string when there is no entry assembly or it has no
            // AssemblyProductAttribute.
            if (attributes.Length > 0)
                this.name = (attributes[0] as System.Reflection.AssemblyProductAttribute).Product;
            else
                this.name = "";

            // Full four-part version string, e.g. 1.2.0.0.
            this.version = entryAssembly?.GetName().Version.ToString();
        }

        #endregion

        #region Node overrides

        public override object Clone()
        {
            Application item = base.Clone() as Application;
            item.name = this.name;
            item.version = this.version;
            return item;
        }

        /// <summary>
        /// Copies own fields first, then lets the base copy the shared node state.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Application other = node as Application;
            this.name = other.name;
            this.version = other.version;
            base.FillMembersFrom(node, useVersion);
        }
        #endregion

        #region AcceptsBase Overrides

        public override GdmlVersion GdmlVersion
        {
            get { return IO.GdmlVersion.V02_00; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitApplication(this);
        } 
        #endregion

        #region Classical Properties

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        #endregion
    }
}
