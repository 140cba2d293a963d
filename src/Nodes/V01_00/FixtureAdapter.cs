using System;
using System.Linq;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// An auto generated Fixture from an LGP file.
	/// </summary>
	/// <remarks>
	/// This section describes the GDML object <see cref="gdml.FixtureAdapter">FixtureAdapter</see>.
	/// </remarks>
	[Serializable]
	public class FixtureAdapter : _Node, _ChildNode, ITransformable
	{
		/// <summary>
		/// A list of possible mountings of this adapter.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="Mounting" minOccurs="0" maxOccurs="unbounded"&gt;</b><br />
		/// </remarks>
		[GDMLElement(0, uint.MaxValue)]
		private ObservableCollection<Mounting> mountings;

		/// <summary>
		/// A list of possible Fixtures that may be mounted onto it.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="Fixture" minOccurs="0" maxOccurs="unbounded"&gt;</b><br />
		/// </remarks>
		[GDMLElement(0, uint.MaxValue)]
		private ObservableCollection<_Fixture> fixtures;

		/// <summary>
		/// Optional transformation, automatically calculated from Offset xyz and Ai Aj Ak alignment vectors of a
		/// Mounting instance. Note that the attributes "aiX" etc. in Offset are deprecated.
		/// </summary>
		[GDMLElement(0, 1)]
		protected Transformation transformation;

		/// <summary>
		/// default constructor
		/// </summary>
		public FixtureAdapter()
		{
			// Collections are created empty so callers can add without null checks.
			Mountings = new ObservableCollection<Mounting>();
			Fixtures = new ObservableCollection<_Fixture>();
            this.Transformation = null;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public override object Clone()
		{
			FixtureAdapter copy = base.Clone() as FixtureAdapter;
			if (copy == null) throw new InvalidCastException();
			// Items are cloned into new collections so the copy shares no mountings or fixtures.
			copy.Mountings = new ObservableCollection<Mounting>(ListClone<Mounting>(mountings));
			copy.Fixtures = new ObservableCollection<_Fixture>(ListClone<_Fixture>(fixtures));
		        copy.transformation = SafeClone(transformation);
			return copy;
		}

		/// <summary>
		/// Get the GDML version this class refers to.
		/// </summary>
		public override GdmlVersion GdmlVersion
		{
			get { return GdmlVersion.V01_00; }
		}

		/// <summary>
		/// assignment operator.
		/// </summary>
		/// <param name="node">node</param>
		/// <param name="useVersion">gdml version</param>
		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			FixtureAdapter source = node as FixtureAdapter;
			if (source == null) throw new InvalidCastException();
			Mountings = ConvertList(useVersion, source.Mountings);
			// Fixtures are abstract, so the abstract-list conversion keeps each concrete type.
			Fixtures = ConvertAbstractList(useVersion, source.Fixtures);
		        Transformation = Convert(useVersion, source.Transformation);
			base.FillMembersFrom(node, useVersion);
		}

		/// <summary>
		/// accept operation.
		/// </summary>
		/// <param name="v">Visitor that knows how to interact with this node</param>
		public override void Accept(Visitors.VisitorBase v)
		{
			v.VisitFixtureAdapter(this);
		}

		/// <summary>
		/// child operation.
		/// </summary>
		/// <param name="v">Our child's Visitor that knows how to interact with our child node</param>
		public override void VisitChildren(Visitors.VisitorBase v)
		{
			base.VisitChildren(v);
			// Mountings are visited before fixtures, then the transformation if present.
			foreach (Mounting m in mountings) m.Accept(v);
			foreach (_Fixture f in fixtures) f.Accept(v);
                        transformation?.Accept(v);
		}

		/// <summary>
		/// A list of possible mountings of this adapter.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="Mounting" minOccurs="0" maxOccurs="unbounded"&gt;</b><br />
		/// </remarks>
		public ObservableCollection<Mounting> Mountings
		{
			get { return mountings; }
			internal set { SetElementCollection(ref mountings, value); }
		}

		/// <summary>
		/// Try to find mounting text by mounting name
		/// </summary>
		public bool TryGetMounting(string mountingName, out String text)
		{
			// Returns the first mounting with an exactly matching name; null text means not found
			// only when the result is false.
			foreach (Mounting m in mountings)
			{
				if (m.MountingName == mountingName)
				{
					text = m.Text;
					return true;
				}
			}
			text = null;
			return false;
		}

		/// <summary>
		/// A list of possible Fixtures that may be mounted onto it.
		/// </summary>
		/// <remarks>
		/// XSD element <b>&lt;xs:element ref="Fixture" minOccurs="0" maxOccurs="unbounded"&gt;</b><br />
		/// </remarks>
		public ObservableCollection<_Fixture> Fixtures
		{
			get { return fixtures; }
			set { SetAbstractElementCollection(ref fixtures, value); }
		}

		///<summary>
		/// Optional transformation, automatically calculated from Offset xyz and Ai Aj Ak alignment vectors of a
		/// Mounting instance. Note that the attributes "aiX" etc. in Offset are deprecated.
		/// </summary>
		public Transformation Transformation
		{
			get { return transformation; }
			set { SetElement(ref transformation, value); }
		}

		/// <summary>
		/// Make children always visible
		/// </summary>
		public override string[] AlwaysVisible
		{
			// Adds the three child properties to the base list so they are always shown.
			get { return base.AlwaysVisible.Concat(new string[] { "Mountings", "Fixtures", "Transformation" }).ToArray(); }
		}

		/// <summary>
		/// Make children always visible
		/// </summary>
		public override string[] AlwaysEditable
		{
			get { return base.AlwaysEditable.Concat(new string[] { "Mountings", "Fixtures", "Transformation" }).ToArray(); }
		}

	}
}
