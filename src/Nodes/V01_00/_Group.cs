/*
 * Defines the shared base for group nodes that carry at most one optional Transformation element
 * alongside whatever the parent base holds. Cloning, version conversion and visiting each handle
 * the inherited members first through the base and then the transformation. The AlwaysVisible and
 * AlwaysEditable lists extend the base lists with the transformation-related element names.
 */
namespace gdml.Nodes.V01_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System.Linq;
    using System;
    [Serializable]
    public abstract class _Group : _Parent, ITransformable
    {
        [GDMLElement(0, 1)]
        protected Transformation transformation;

        protected _Group() : base()
        {
            // Assigning through the property rather than the field sends the null through
            // SetElement.
            this.Transformation = null;
        }

        public override object Clone()
        {
            // The cast guards against base.Clone producing a node that is not a _Group.
            var g = base.Clone() as _Group; if (g == null) throw new InvalidCastException();
            // Gives the clone the result of SafeClone instead of leaving whatever transformation
            // reference base.Clone produced.
            g.transformation = __Node.SafeClone(transformation);

            return g;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var g = node as _Group; if (g == null) throw new InvalidCastException();
            // The source transformation is converted to the requested version before being stored,
            // not taken over as is.
            this.Transformation = __Node.Convert<Transformation>(useVersion, g.Transformation);

            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            // The transformation is visited after the inherited children and skipped when absent.
            transformation?.Accept(v);
        }

        public Transformation Transformation
        {
            get { return transformation; }
            set { SetElement(ref transformation, value); }
        }


#region AlwaysVisible, AlwaysEditable

        public override string[] AlwaysVisible
        {
            get
            {
                // Appends the four names after the base names, so a base list of two entries
                // yields six.
                return base.AlwaysVisible.Concat(new[] {
                    "transformation", "rotation", "scale", "auxiliary"
                }).ToArray();
            }
        }

        public override string[] AlwaysEditable
        {
            get
            {
                return base.AlwaysEditable.Concat(new[] {
                    "transformation", "rotation", "scale", "auxiliary"
                }).ToArray();
            }
        }

#endregion AlwaysVisible, AlwaysEditable

    }
}
