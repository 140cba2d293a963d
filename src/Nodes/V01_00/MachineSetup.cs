using gdml.IO;
using gdml.Attributes;
using gdml.Visitors;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// Setup for a machine which can be used in the simulator.
	/// It replaces some components in a machine for a better visualization.
	/// </summary>
	[Serializable]
	public class MachineSetup : __Node
	{
		/// <summary>
		/// Creates the setup.
		/// </summary>
		public MachineSetup() : base()
		{
			// Sets the required name from NodeID, for example "_5", so a new setup always has a
			// name.
			Name = $"_{NodeID}";
			Annotations = new ObservableCollection<Annotation>();
			InterchangeableComponents = new ObservableCollection<InterchangeableComponent>();
			Axes = new ObservableCollection<SetupAxis>();
		} // MachineSetup

		/// <summary>
		/// Creates a copy of this instance. 
		/// </summary>
		/// <returns>The deep copy.</returns>
		public override object Clone()
		{
			var result = base.Clone() as MachineSetup;
			if (result == null)
				throw new InvalidCastException();


			// The name is copied as is, so a clone shows the same name as its source in a setup
			// list.
			result.Name = this.name;
			result.Annotations = new ObservableCollection<Annotation>(ListClone(this.annotations));
			// Components and axes get new collections of cloned items, so the clone shares no list
			// with the source.
			result.InterchangeableComponents = new ObservableCollection<InterchangeableComponent>(ListClone(this.interchangeableComponents));
			result.Axes = new ObservableCollection<SetupAxis>(ListClone(this.axes));
			return result;
		} // Clone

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
			// An unchecked cast, so a source of another type throws a NullReferenceException at
			// the next line.
			var source = node as MachineSetup;
			this.Name = source.name;
			this.Annotations = ConvertList<Annotation>(useVersion, source.Annotations);
			this.InterchangeableComponents = ConvertList<InterchangeableComponent>(useVersion,source.InterchangeableComponents);
			this.Axes = ConvertList<SetupAxis>(useVersion,source.Axes);
			// Base members are filled last, after all three collections are converted.
			base.FillMembersFrom(node, useVersion);
		} // FillMembersFrom

		/// <summary>
		/// Accept a visitor.
		/// </summary>
		/// <param name="v"></param>
		public override void Accept(VisitorBase v)
		{
			v.VisitMachineSetup(this);
		} // Accept

		/// <summary>
		/// Visit the children before this.
		/// </summary>
		/// <param name="v"></param>
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);
			// Visiting order is annotations, then components, then axes, each in list order.
			foreach (var item in annotations)
			{
				item.Accept(v);
			} // foreach
			foreach (var interchangeable in interchangeableComponents){
				interchangeable.Accept(v);
			}
			foreach (var axis in axes)
			{
				axis.Accept(v);
			}
		} // VisitChildren

		#region property Name

		/// <summary>
		/// Member for the Name attribute.
		/// This is the plain name of the setup, used to identify it in a list of setups to choose from.
		/// </summary>
		[GDMLAttribute(Use = Attributes.Use.Required)]
		private string name;

		/// <summary>
		/// Property for the Name attribute.
		/// </summary>
		public string Name
		{
			get { return name; }
			set {
				// No check is made, so null or duplicate setup names are accepted.
				name =  value; }
		} // Name

		#endregion


		#region property Annotations

		/// <summary>
		/// Member for the Annotations classes..
		/// </summary>
		[GDMLElement]
		ObservableCollection<Annotation> annotations;

		/// <summary>
		/// Access to the <see cref="Annotation"/> classes.
		/// </summary>
		public ObservableCollection<Annotation> Annotations
		{
			get { return annotations; }
			internal set { SetElementCollection(ref annotations, value); }
		} // Annotations

		/// <summary>
		/// Helper method that returns the first Annotation with the given name if there is any.
		/// </summary>
		/// <param name="annotationName"></param>
		/// <param name="text">The Text of the annotation.</param>
		/// <returns>True if there is an annotation with this name.</returns>
		public bool TryGetAnnotation(string annotationName, out string text)
		{
			// First match wins; later annotations with the same name are never returned.
			foreach (var annotation in annotations)
			{
				if (annotation.AnnotationName == annotationName)
				{
					text = annotation.Text;
					return true;
				} // if
			} // foreach

			text = null;
			return false;
		} // TryGetAnnotation

		#endregion // Annotations

		#region property InterchangeableComponents

		/// <summary>
		/// Member for the InterchangeableComponents element.
		/// </summary>
		[GDMLElement]
		private ObservableCollection<InterchangeableComponent> interchangeableComponents;

		/// <summary>
		/// Access to the <see cref="InterchangeableComponent"/> objects
		/// </summary>
		public ObservableCollection<InterchangeableComponent> InterchangeableComponents
		{
			get { return interchangeableComponents; }
			internal set { SetElementCollection(ref interchangeableComponents, value); }
		} // InterchangeableComponents
		#endregion // InterchangeableComponents

		#region property Axes

		/// <summary>
		/// Member for the Axes element.
		/// </summary>
		[GDMLElement]
		private ObservableCollection<SetupAxis> axes;

		/// <summary>
		/// Access to the <see cref="SetupAxis"/> objects
		/// </summary>
		public ObservableCollection<SetupAxis> Axes
		{
			get { return axes; }
			internal set { SetElementCollection(ref axes, value); }
		} // Axes

		#endregion //Axes
	} // class MachineSetup
} // namespace
