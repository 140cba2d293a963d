using gdml.IO;
using gdml.Attributes;
using gdml.Visitors;
using System;
using System.Linq;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// v01_00 version of a InterchangeableComponent.
	/// </summary>
	[Serializable]
	public class InterchangeableComponent : __Node
					,ITransformable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public InterchangeableComponent() : base()
		{
			// Gives the required targetNodeName a value; for example NodeID 7 gives "_7".
			this.targetNodeName = $"_{NodeID}";
			this.componentName = null;
			this.componentFile = null;
			this.newNodeName = null;
			// True matches the attribute default, so omitting cleanTargetNode in the file keeps
			// the same behaviour.
			this.cleanTargetNode = true;
			this.transformation = null;
		} // InterchangeableComponent

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as InterchangeableComponent;
			if (result == null)
				throw new InvalidCastException();

			result.targetNodeName = this.targetNodeName;
			result.componentName = this.componentName;
			result.componentFile = this.componentFile;
			result.newNodeName = this.newNodeName;
			result.cleanTargetNode = this.cleanTargetNode;
			// Only the transformation is deep-copied; the string fields are shared.
			result.transformation = SafeClone(this.transformation);

			return result;
		}

		/// <summary>
		/// Get the GDML version of this class for version checking. - Redirects to GdmlVersion enum
		/// </summary>
		public override IO.GdmlVersion GdmlVersion { get { return IO.GdmlVersion.V01_00; } }

		/// <summary>
		/// Takes all values from another object.
		/// </summary>
		/// <param name="node">The source.</param>
		/// <param name="useVersion">The target version.</param>
		internal override void FillMembersFrom(__Node node, IO.GdmlVersion useVersion)
		{
			var source = node as InterchangeableComponent;
			if (source == null)
				throw new InvalidCastException();

			this.targetNodeName = source.targetNodeName;
			this.componentName = source.componentName;
			this.componentFile = source.componentFile;
			this.newNodeName = source.newNodeName;
			this.cleanTargetNode = source.cleanTargetNode;
			// Goes through the setter so the converted transformation is attached with SetElement.
			this.Transformation = __Node.Convert<Transformation>(useVersion, source.Transformation);

			// Base members are filled after this class's own fields.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			v.VisitInterchangeableComponent(this);
		} // Accept

		/// <summary>
		/// Visit the children before this.
		/// </summary>
		/// <param name="v"></param>
		public override void VisitChildren(VisitorBase v)
		{
			// Only the transformation is a child; the base VisitChildren is not called here.
			if (this.transformation == null)
				return;
			this.transformation.Accept(v);
		} // VisitChildren

		#region property TargetNodeName

		/// <summary>
		/// Member of the TargetNodeName attribute which names the instance of the component by the new name link
		/// </summary>
		[GDMLAttribute(Use = gdml.Attributes.Use.Required)]
		string targetNodeName;

		/// <summary>
		/// Property for the targetNodeName attribute.
		/// </summary>
		public string TargetNodeName
		{
			get { return targetNodeName; }
			// No name check is made here, unlike ControllerDefinition.Id, so any string including
			// null is stored.
			set { targetNodeName = value; }
		} // TargetNodeName
		#endregion // property TargetNodeName

		#region property ComponentName

		/// <summary>
		/// Member of the ComponentName attribute which names the instance of the component by the new name link

		/// </summary>
		[GDMLAttribute(Use = gdml.Attributes.Use.Optional)]
		string componentName;

		/// <summary>
		/// Property for the member attribute.
		/// </summary>
		public virtual string ComponentName
		{
			get { return componentName; }
			set { componentName = value; }
		} // ComponentName
		#endregion // property ComponentName

		#region property ComponentFile

		/// <summary>
		/// Member for the componentFile attribute.
		/// </summary>
		[GDMLAttribute(Use = gdml.Attributes.Use.Optional)]
		string componentFile;

		/// <summary>
		/// Property for the member attribute.
		/// </summary>
		public string ComponentFile
		{
			get { return componentFile; }
			set { componentFile = value; }
		} // ComponentFile

		#endregion // property ComponentFile

		#region property NewNodeName

		/// <summary>
		/// Member of the NewNodeName attribute which names the instance of the component by the new name link

		/// </summary>
		[GDMLAttribute(Use = gdml.Attributes.Use.Optional)]
		string newNodeName;

		/// <summary>
		/// Property for the member attribute.
		/// </summary>
		public string NewNodeName
		{
			get { return newNodeName; }
			set { newNodeName = value; }
		} // NewNodeName
		#endregion // property NewNodeName

		#region property CleanTargetNode

		/// <summary>
		/// Member of the cleanTargetNode attribute

		/// </summary>
		[GDMLAttribute(true,Use = gdml.Attributes.Use.Optional)]
		bool cleanTargetNode;

		/// <summary>
		/// Property for the member attribute.
		/// </summary>
		public bool CleanTargetNode
		{
			get { return cleanTargetNode; }
			set { cleanTargetNode = value; }
		} // CleanTargetNode

		#endregion // property CleanTargetNode

		#region property Transformation

		/// <summary>
		/// Member for the Transformation element.
		/// </summary>
		[GDMLElement(0, 1)]
		Transformation transformation;

		/// <summary>
		/// Access to the position of the InterchangeableComponent.
		/// </summary>
		public Transformation Transformation
		{
			get { return transformation; }
			set { SetElement(ref transformation, value); }
		} // Transformation

		#endregion // property Transformation

		#region property AlwaysVisible, Editable

		/// <summary>
		/// The array of nodes attributes the user has to see for that node.
		/// </summary>
		public override string[] AlwaysVisible
		{
			get
			{
				return base.AlwaysVisible.Concat(new string[]
					{
						nameof(Transformation),
						_CommonMembers.NodeID,
						_CommonMembers.Annotations,
						_CommonMembers.Name
					}).ToArray();
			} // get
		} // AlwaysVisible

		/// <summary>
		/// The array of nodes attributes the user allowed to edit.
		/// </summary>
		public override string[] AlwaysEditable
		{
			get
			{
				return base.AlwaysEditable.Concat(new string[]
					{
						nameof(Transformation),
						_CommonMembers.NodeID,
						_CommonMembers.Annotations,
						_CommonMembers.Name
					}).ToArray();
			} // get
		} // AlwaysEditable

		#endregion // property AlwaysVisible
	} // class InterchangeableComponent
} // namespace
