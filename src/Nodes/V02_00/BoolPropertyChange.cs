/*
 * Holds one boolean override for a named property of a named node, as a _PropertyChange subclass.
 * Typed callers use Value and untyped callers use ValueAsObject, and both read and write the same
 * field. Clone adds that field to the copy the base class produces. OriginalValue sits beside it
 * and carries no GDML attribute.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class BoolPropertyChange : _PropertyChange
    {
        /// <summary>
        /// Marked optional for the GDML attribute mapping, unlike the node and property names in
        /// the base class, which are required.
        /// </summary>
        [GDMLAttribute(Use=Use.Optional)]
        private bool value;

        public BoolPropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitBoolPropertyChange(this);
        }

        public override object Clone()
        {
            BoolPropertyChange change = base.Clone() as BoolPropertyChange;
            if (change == null)
            {
                throw new InvalidCastException();
            }
            // Sets the typed value on the copy after the base clone has copied the node and
            // property names.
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
                // This is an unboxing cast, so a non-bool object throws InvalidCastException and
                // null throws NullReferenceException.
                this.Value = (bool) value;
            }
        }

        public bool Value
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

        public bool OriginalValue { get; set; }
    }
}
