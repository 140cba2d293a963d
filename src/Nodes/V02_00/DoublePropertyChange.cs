/*
 * Holds a double override for a named property on a named node, as a _PropertyChange subclass.
 * ValueAsObject gives untyped callers the same field that Value exposes. Clone copies that field
 * onto the base clone. OriginalValue sits beside it without a GDML attribute.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class DoublePropertyChange : _PropertyChange
    {
        /// <summary>
        /// Optional in the GDML mapping, like the bool and int variants.
        /// </summary>
        [GDMLAttribute(Use=Use.Optional)]
        private double value;

        public DoublePropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitDoublePropertyChange(this);
        }

        public override object Clone()
        {
            DoublePropertyChange change = base.Clone() as DoublePropertyChange;
            if (change == null)
            {
                throw new InvalidCastException();
            }
            // Assigns the value after the base clone has copied the node and property names.
            change.Value = this.value;
            return change;
        }

        public override object ValueAsObject
        {
            get
            {
                return this.Value;
            }
            set
            {
                // Unboxing needs a boxed double exactly. A boxed int such as 3 throws
                // InvalidCastException rather than becoming 3.0, and null throws
                // NullReferenceException.
                this.Value = (double) value;
            }
        }

        public double Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public double OriginalValue { get; set; }
    }
}
