/*
 * Groups Item child nodes under one technology type, which starts as MILLING through the field
 * initializer, matching the attribute default. The items are owned children. Clone gives the copy
 * a new collection from __Node.ListClone, FillMembersFrom replaces them with versions converted
 * for useVersion, and VisitChildren passes each one to the visitor after the base children. The
 * Items setter is internal, so code outside the assembly can change the collection's contents but
 * cannot replace the collection.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using gdml;
using gdml.Attributes;
using gdml.Design;
using gdml.IO;
using Task = System.Threading.Tasks.Task;
using gdml.Visitors;
using A=BinarySpaces.SimNCApiBasics;
using S=System;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class TechnologyData
        : __Node
    {
        /// <summary>
        /// Protected rather than private, so subclasses can reach the collection directly without
        /// going through SetElementCollection.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        protected ObservableCollection<Item> items;

        [GDMLAttribute(TechnologyType.MILLING)]
        private TechnologyType technology = TechnologyType.MILLING;

        public TechnologyData()
            : base()
        {
            this.Items = new ObservableCollection<Item>();
        }

        public override object Clone()
        {
            var clone = base.Clone() as TechnologyData;
            clone.technology = this.technology;
            clone.Items = new System.Collections.ObjectModel.ObservableCollection<Item>( __Node.ListClone( items));

            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            var typedNode = node as TechnologyData;

            // The technology is copied as it is while the items are converted, so the enum value
            // carries over unchanged between versions.
            technology = typedNode.technology;
            this.Items = __Node.ConvertList<Item>( useVersion, typedNode.Items);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) 
        {
            v.VisitTechnologyData( this); 
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            foreach( var c in items)
            {
                c.Accept(v);
            }
        }

        [Editor(typeof(LocalizedEnumEditorNoFlags<TechnologyType>), typeof(System.Drawing.Design.UITypeEditor))]
        public TechnologyType TechnologyType
        {
            get { return this.technology; }
            set { this.technology = value; } 
        }

        public ObservableCollection<Item> Items
        {
            get { return this.items; }
            internal set { this.SetElementCollection( ref this.items, value); }
        }
    }
}
