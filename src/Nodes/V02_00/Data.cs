/*
 * Holds one base64-encoded string as the inner text of a V02_00 element. The constructors, Clone,
 * FillMembersFrom and the Base64data property all read or write that single field, and Accept
 * dispatches to the visitor's data hook.
 */
using System;

using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

namespace gdml.Nodes.V02_00
{
    /// <summary>
    /// XML Element node holding base64 encoded data as inner text.
    /// </summary>
    [Serializable]
    public class Data : __Node
    {
        #region Private Members
        [GDMLInnerText()]
        private string base64data;
        #endregion


        #region Constructors, IDispose and Factories
        /// <summary>
        /// The string is stored as given, with no base64 check; null is accepted and is what the
        /// parameterless constructor passes.
        /// </summary>
        public Data(string base64data) : base()
        {
            this.base64data = base64data;
        }

        public Data() : this(null) { }
        #endregion

        // Overrides
        #region Node Overrides
        public override object Clone()
        {
            // The base clone comes first, then the field is copied onto it.
            Data item = base.Clone() as Data;
            item.base64data = this.base64data;
            return item;
        }
        #endregion

        #region AcceptsBase Overrides

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        /// <summary>
        /// The field is copied before the base call.
        /// </summary>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Data other = node as Data;
            this.base64data = other.base64data;
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitData(this);
        }
        #endregion


        #region Classical Properties
        public string Base64data
        {
            get { return this.base64data; }
            set { this.base64data = value; }
        }
        #endregion
    }
}
