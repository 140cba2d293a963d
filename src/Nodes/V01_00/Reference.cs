/*
 * Points at a component, optionally in another file, together with a location string. The file is
 * an optional attribute, while the component and the location are required, and all three start as
 * empty strings. Only the component name is validated, in its setter. The constructor, Clone and
 * FillMembersFrom write the raw fields, so values that arrive those ways skip that check.
 */
using System;
using System.Xml.Serialization;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;
using A=BinarySpaces.SimNCApiBasics;

using gdml;
using S=System;

namespace gdml.Nodes.V01_00
{
	[Serializable]
	public class Reference : _Node
	{
		[GDMLAttribute( "", Use=Attributes.Use.Optional)]
		private string referencedFile;

		[GDMLAttribute( "", Use=Attributes.Use.Required)]
		private string referencedComponent;

		[GDMLAttribute( "", Use=Attributes.Use.Required)]
		private string location;
		
		public Reference()
			: base()
		{
			this.location = "";
			this.referencedComponent = "";
			this.referencedFile = "";
		}

		public override object Clone()
		{
			var clone = base.Clone() as Reference;
			
			clone.location = this.location;
			clone.referencedComponent = this.referencedComponent;
			clone.referencedFile = this.referencedFile;
			
			return clone;
		}

		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		override internal void FillMembersFrom( __Node node, GdmlVersion useVersion)
		{
			var typedNode = node as Reference;

			location = typedNode.location;
			referencedComponent = typedNode.referencedComponent;
			referencedFile = typedNode.referencedFile;

			base.FillMembersFrom( node, useVersion); 
		}

		public override void Accept( VisitorBase v) 
		{ 
			v.VisitReference( this); 
		}

		public string ReferencedFile
		{
			get { return this.referencedFile; }
			set { this.referencedFile = value; }
		}

		/// <summary>
		/// Throws ArgumentException, with no message, when MatchNCName rejects the value, and in
		/// that case the stored name stays unchanged. The property is virtual, so a subclass can
		/// replace this rule.
		/// </summary>
		public virtual string ReferencedComponent
		{
			get { return this.referencedComponent; }
			set { 
				
				if(!MatchNCName( value, true))
					throw new ArgumentException();
				
				this.referencedComponent = value;	
			}
		}

		public string Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

	}
}
