/*
 * Models an adapter node that may hold one cutter, any number of named mountings and one
 * transformation, within a _Parent hierarchy. Each element field is changed through its property,
 * and each setter routes through SetElement, SetAbstractElement or SetElementCollection on the
 * base. Clone sets all three members on the base clone. FillMembersFrom converts another adapter's
 * members to the requested version before calling the base. VisitChildren sends the visitor to the
 * cutter, then each mounting, then the transformation, skipping nulls. TryGetMounting looks up a
 * mounting's text by its name.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Nodes.V01_00;
    using gdml.Visitors;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    [Serializable]
    public class CutterAdapter : _Parent, _ChildNode, ICloneable, IAccepting, ITransformable
    {
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<Mounting> mounting;
        [GDMLElement(0, 1)]
        private _Cutter cutter;
        /// <summary>
        /// This field is protected, unlike the other two, so subclasses can reach it directly.
        /// </summary>
        [GDMLElement(0, 1)]
        protected Transformation transformation;

        public CutterAdapter()
        {
            // Even the null values go through the setters, so the base element helpers see the
            // initial state.
            this.Cutter = null;
            this.Mountings = new ObservableCollection<Mounting>();
            this.Transformation = null;
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCutterAdapter(this);
        }

        public override object Clone()
        {
            CutterAdapter adapter = base.Clone() as CutterAdapter;
            if (adapter == null)
            {
                throw new InvalidCastException();
            }
            // The single elements are copied with SafeClone, and the mounting list is rebuilt from
            // clones, so the copy shares no child nodes or list with this adapter.
            adapter.Cutter = __Node.SafeClone<_Cutter>(this.cutter);
            adapter.Mountings = new ObservableCollection<Mounting>(__Node.ListClone<Mounting>(this.mounting));
            adapter.Transformation = __Node.SafeClone<Transformation>(this.transformation);
            return adapter;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CutterAdapter other = node as CutterAdapter;
            if (other == null)
            {
                throw new InvalidCastException();
            }
            // ConvertAbstract is used for the abstract _Cutter field and Convert is used for the
            // concrete Transformation.
            this.Cutter = __Node.ConvertAbstract<_Cutter>(useVersion, other.Cutter);
            this.Mountings = __Node.ConvertList<Mounting>(useVersion, other.Mountings);
            this.Transformation = __Node.Convert<Transformation>(useVersion, other.Transformation);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // Cutter and transformation are optional (zero or one occurrence), so each is
            // null-checked before visiting.
            if (this.cutter != null)
            {
                this.cutter.Accept(v);
            }
            foreach (Mounting mounting in this.mounting)
            {
                mounting.Accept(v);
            }
            if (this.transformation != null)
            {
                this.transformation.Accept(v);
            }
        }

        public ObservableCollection<Mounting> Mountings
        {
            get
            {
                return this.mounting;
            }
            internal set
            {
                base.SetElementCollection<Mounting>(ref this.mounting, value);
            }
        }

        /// <summary>
        /// Uses a linear scan with ordinal, case-sensitive == matching, and the first match wins.
        /// For mountings named A, B, A, a lookup of A returns the text of the first one. With no
        /// match, text is null and the result is false.
        /// </summary>
        public bool TryGetMounting(string mountingName, out string text)
        {
            foreach (Mounting mounting in this.mounting)
            {
                if (mounting.MountingName == mountingName)
                {
                    text = mounting.Text;
                    return true;
                }
            }
            text = null;
            return false;
        }

        public _Cutter Cutter
        {
            get
            {
                return this.cutter;
            }
            set
            {
                base.SetAbstractElement<_Cutter, _Cutter>(ref this.cutter, value);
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

        /// <summary>
        /// Appends five names to the base list, with the base names first. For example, a base list
        /// of two entries yields seven. The names visible and colour are not fields of this class.
        /// </summary>
        public override string[] AlwaysVisible
        {
            get
            {
                return base.AlwaysVisible.Concat(new string[] { "cutter", "mountings", "transformation", "visible", "colour" }).ToArray();
            }
        }

        /// <summary>
        /// Builds a new array on each read in the same way as AlwaysVisible, so changing the
        /// returned array does not affect later reads.
        /// </summary>
        public override string[] AlwaysEditable
        {
            get
            {
                return base.AlwaysEditable.Concat(new string[] { "cutter", "mountings", "transformation", "visible", "colour" }).ToArray();
            }
        }
    }
}
