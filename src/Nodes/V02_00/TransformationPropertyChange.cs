/*
 * Overrides a node property with a whole Transformation element rather than a scalar, stored as a
 * child element that occurs zero or one time. Writes through both Transformation and ValueAsObject
 * go through SetElement. Clone gives the copy a cloned element. OriginalTransformation is a plain
 * auto-property beside it and carries no GDML mapping.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.Nodes.V01_00;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class TransformationPropertyChange : _PropertyChange
    {
        /// <summary>
        /// Protected, so subclasses can reach the element directly.
        /// </summary>
        [GDMLElement(0, 1)]
        protected Transformation transformation;

        public TransformationPropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitTransformationPropertyChange(this);
        }

        public override object Clone()
        {
            TransformationPropertyChange change = base.Clone() as TransformationPropertyChange;
            if (change == null)
            {
                throw new InvalidCastException();
            }
            // The element is cloned rather than shared, so the copy can be edited on its own.
            change.Transformation = SafeClone<Transformation>(this.Transformation);
            return change;
        }

        public override object ValueAsObject
        {
            get
            {
                return this.Transformation;
            }
            set
            {
                // A reference cast: a non-Transformation object throws InvalidCastException, while
                // null passes through to SetElement.
                base.SetElement<Transformation>(ref this.transformation, (Transformation) value);
            }
        }

        public Transformation Transformation
        {
            get
            {
                return this.transformation;
            }
            set
            {
                base.SetElement<Transformation>(ref this.transformation, value);
            }
        }

        public Transformation OriginalTransformation { get; set; }
    }
}
