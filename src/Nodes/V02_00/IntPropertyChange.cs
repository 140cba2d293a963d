/*
 * Holds an int override for a named property on a named node, as a _PropertyChange subclass. Value
 * and ValueAsObject share one field, and Clone sets it on the copy the base class produces.
 * OriginalValue is a separate auto-property with no GDML attribute.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class IntPropertyChange : _PropertyChange
    {
        [GDMLAttribute(Use=Use.Optional)]
        private int value;

        public IntPropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitIntPropertyChange(this);
        }

        public override object Clone()
        {
            IntPropertyChange change = base.Clone() as IntPropertyChange;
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
                // Unboxing needs a boxed int exactly. A boxed long or the double 2.0 throws
                // InvalidCastException, and null throws NullReferenceException.
                this.Value = (int) value;
            }
        }

        public int Value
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

        public int OriginalValue { get; set; }
    }
}
