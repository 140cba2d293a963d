/*
 * Base for property overrides. Each override names a target node and one of its properties, and
 * subclasses supply the new value through ValueAsObject. Clone copies both names onto the base
 * clone. Each subclass Clone shown here calls this one first and then adds its own value.
 * Subclasses override Accept to call their own visit method instead of Visit_PropertyChange.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;

    [Serializable]
    public abstract class _PropertyChange : __Node
    {
        [GDMLAttribute(Use=Use.Required)]
        private string nodeName;
        [GDMLAttribute(Use=Use.Required)]
        private string propertyName;
        /// <summary>
        /// Gives untyped access to the subclass value. The shown subclass setters cast the object
        /// and throw InvalidCastException on a mismatched type.
        /// </summary>
        public abstract object ValueAsObject { get; set; }

        /// <summary>
        /// Protected because the class is abstract and only subclasses construct it.
        /// </summary>
        protected _PropertyChange()
        {
        }

        public override void Accept(VisitorBase v)
        {
            v.Visit_PropertyChange(this);
        }

        public override object Clone()
        {
            _PropertyChange change = base.Clone() as _PropertyChange;
            if (change == null)
            {
                throw new InvalidCastException();
            }
            // Copies the names through the properties, which store values unchanged.
            change.NodeName = this.NodeName;
            change.PropertyName = this.PropertyName;
            return change;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }

        public string NodeName
        {
            get
            {
                return this.nodeName;
            }
            set
            {
                this.nodeName = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return this.propertyName;
            }
            set
            {
                this.propertyName = value;
            }
        }
    }
}
