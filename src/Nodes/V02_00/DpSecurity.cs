/*
 * Groups a security block made of an optional customer code and required OEM, product and feature
 * id elements. The constructor fills the three required elements with -1 ids and an empty feature
 * array. As a result, VisitChildren can call Accept on each of them on a fresh node without
 * meeting null.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class DpSecurity : __Node
    {
        public DpSecurity()
        {
            this.OemId = new OemId() { Value = -1 };
            this.ProductId = new ProductId() { Value = -1 };
            this.FeatureId = new FeatureId { Value = new int[] { } };
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitDpSecurity(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // The visit order is OEM id, product id, then feature id; CustomerCode is not visited
            // here.
            this.OemId.Accept(v);
            this.ProductId.Accept(v);
            this.FeatureId.Accept(v);
        }

        #region members

        #region CustomerCode
        /// <summary>
        /// Occurs zero or one time, and the constructor leaves it null.
        /// </summary>
        [GDMLElement(0, 1)]
        private CustomerCode customerCode;
        public CustomerCode CustomerCode
        {
            get { return this.customerCode; }
            set { this.SetElement<CustomerCode>(ref this.customerCode, value); }
        }
        #endregion
        #region OemId
        /// <summary>
        /// Exactly one element, assigned through SetElement like the other elements.
        /// </summary>
        [GDMLElement(1, 1)]
        private OemId oemId;
        public OemId OemId
        {
            get { return this.oemId; }
            set { this.SetElement<OemId>(ref this.oemId, value); }
        }
        #endregion
        #region ProductId
        [GDMLElement(1, 1)]
        private ProductId productId;
        public ProductId ProductId
        {
            get { return this.productId; }
            set { this.SetElement<ProductId>(ref this.productId, value); }
        }
        #endregion
        #region FeatureId
        [GDMLElement(1, 1)]
        private FeatureId featureId;
        public FeatureId FeatureId
        {
            get { return this.featureId; }
            set { this.SetElement<FeatureId>(ref this.featureId, value); }
        }
        #endregion

        #endregion
    }
}
