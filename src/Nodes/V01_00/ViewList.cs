/*
 * Holds a list of View child nodes and the name of a default view. The default view is a free
 * string, null until set, and nothing here checks it against the views in the list. Views are
 * cloned, converted and visited like the other child lists: a new collection from ListClone,
 * ConvertList for useVersion, and base children first in VisitChildren.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using gdml;
using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
	[Serializable]
	public class ViewList
		: __Node
	{
        [GDMLAttribute]
		private string defaultView;

        [GDMLElement(0, uint.MaxValue)]
		private ObservableCollection<View> views;
		
        public ViewList()
			: base()
		{
			defaultView = null;
            Views = new ObservableCollection<View>();
		}

		public override object Clone()
		{
			var clone =  base.Clone() as ViewList;

			clone.defaultView = this.defaultView;
            clone.Views = new ObservableCollection<View>( ListClone( views));
			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		override internal void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			var typedNode = node as ViewList;

			defaultView = typedNode.defaultView;
            // The default view string is copied as it is, while every view is converted for
            // useVersion.
            Views = ConvertList<View>( useVersion, typedNode.Views);

			base.FillMembersFrom(node, useVersion);
		}
		
		public override void Accept( VisitorBase v) 
		{ 
			v.VisitViewList( this); 
		}

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            foreach( var c in views)
            {
                c.Accept(v);
            }
        }

        public string DefaultView
		{
			get { return this.defaultView; }
			set { this.defaultView = value; }
        }

        public ObservableCollection<View> Views
		{
			get { return this.views; }
            internal set { this.SetElementCollection<View>( ref views, value); }
		}
	}
}
