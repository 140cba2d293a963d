/*
 * Overrides a node property with an SVector3 value from BinarySpaces.SimNCApiBasics, as a
 * _PropertyChange subclass. Unlike the bool, int and double variants, its value attribute is
 * required. Value and ValueAsObject share one field, and Clone copies it onto the base clone.
 * OriginalValue is a separate auto-property with no GDML attribute.
 */
namespace gdml.Nodes.V02_00
{
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class VectorPropertyChange : _PropertyChange
    {
        /// <summary>
        /// Required in the GDML mapping, whereas the scalar variants mark their value optional.
        /// </summary>
        [GDMLAttribute(Use=Use.Required)]
        private BinarySpaces.SimNCApiBasics.SVector3 value;

        public VectorPropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitVectorPropertyChange(this);
        }

        public override object Clone()
        {
            VectorPropertyChange change = base.Clone() as VectorPropertyChange;
            if (change == null)
            {
                throw new InvalidCastException();
            }
            // Assigns the vector after the base clone has copied the node and property names.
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
                // An object that is not an SVector3 throws InvalidCastException.
                this.Value = (SVector3) value;
            }
        }

        public BinarySpaces.SimNCApiBasics.SVector3 Value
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

        public BinarySpaces.SimNCApiBasics.SVector3 OriginalValue { get; set; }
    }
}
