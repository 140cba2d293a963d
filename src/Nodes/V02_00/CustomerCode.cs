/*
 * Carries a single text value as the inner text of a GDML element rather than as an attribute, and
 * reports itself as a version 2.0 node. Clone copies that text onto the base clone.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class CustomerCode : __Node
    {
        /// <summary>
        /// Mapped to the element's inner text. No default is assigned, so a new instance holds
        /// null.
        /// </summary>
        [GDMLInnerText]
        private string _value;

        public CustomerCode()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCustomerCode(this);
        }

        public override object Clone()
        {
            CustomerCode code = base.Clone() as CustomerCode;
            if (code == null)
            {
                throw new InvalidCastException();
            }
            // Strings are immutable, so sharing the reference still leaves the two copies
            // independent.
            code.Value = this.Value;
            return code;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }

        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
