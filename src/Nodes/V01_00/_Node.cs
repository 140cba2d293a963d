using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.IO;
using gdml.Attributes;
using gdml.Properties;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
	/// <summary>
	/// Represents the GDML base element <c>node</c>.
	/// </summary>
	/// <remarks>
	/// This abstract base class is also providing a dictionary interface for the children of type
	/// <see cref="Annotation"/>.
	/// </remarks>
	[Serializable]
	public abstract class _Node
		: __Node, IDictionary<string, string>, IEnumerable<Annotation>
	{
		#region Members

		[GDMLAttribute(Use = Use.Optional)]
		protected string nodeName;

		[GDMLAttribute(Use = Use.Optional)]
		protected byte? detailLevel;

		[GDMLElement(0U, uint.MaxValue)]
		protected ObservableCollection<Annotation> annotations;

		#endregion


		#region Constructors

		/// <summary>
		/// Default constructor with initialisation of the <c>Annotations</c> property.
		/// </summary>
		protected _Node()
			: base()
		{
			this.nodeName = null;
			this.detailLevel = null;
			this.Annotations = new ObservableCollection<Annotation>();
		}

		#endregion


		#region Cloning

		/// <summary>
		/// Cloning method.
		/// </summary>
		/// <returns>A cloned instance of the <see cref="_Node"/> object.</returns>
		public override object Clone()
		{
			 // nodeName and detailLevel are copied as values. Annotations get a new collection
			 // built from ListClone.
			 _Node nd = base.Clone() as _Node;
			 
			 nd.nodeName = nodeName;
			 nd.detailLevel = this.detailLevel;
			 nd.Annotations = new ObservableCollection<Annotation>(ListClone(this.annotations));

			return nd;
		}

		internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			// node must be a _Node. Own members are filled before the base members.
			_Node nd = node as _Node;

			this.nodeName = nd.nodeName;
			this.detailLevel = nd.detailLevel;
			this.Annotations = ConvertList(useVersion, nd.Annotations);

			base.FillMembersFrom(node, useVersion);
		}
		
		#endregion


		#region Accept support

		/// <inheritdoc/>
		public override void Accept(VisitorBase v)
		{
			v.Visit_Node(this);
		}

		/// <inheritdoc/>
		public override void VisitChildren(VisitorBase v)
		{
			base.VisitChildren(v);

			// Annotations are visited after the base children.
			foreach (Annotation a in this.annotations)
				a.Accept(v);
		}

		#endregion


		#region Base element attributes

		/// <summary>
		/// Holds the unique name of the node.
		/// </summary>
		public override string NodeName
		{
			get { return this.nodeName; }
			set
			{
				// Names containing '<' are rejected. Null is accepted and clears the name.
				if ((value != null) && value.Contains("<"))
					throw new InvalidOperationException(Resources.MSG_CONTENT_NOT_VIEWABLE);

				this.nodeName = value;
			}
		}


		/// <summary>
		/// A measure for level of detail of the object.
		/// </summary>
		/// <remarks>
		/// The value is used when computing the subset of segments of a triangle mesh created from
		/// curved sourface types.<br/>
		/// The value range is 0-255, a default value is not defined.<br/>
		/// An empty value implies that the application may choose a number of segments that is
		/// considered adequate for the application's purpose.
		/// </remarks>
		public byte? DetailLevel
		{
			get { return this.detailLevel; }
			set
			{
				if (value != null)
					this.CheckArgumentRange<int>(value.Value, 0, true, 255, true);

				this.detailLevel = value;
			}
		}

		#endregion


		#region Created child node access
		/// <summary>
		/// Holds the collection of nodes of type <see cref="Annotation"/>.
		/// </summary>
		public ObservableCollection<Annotation> Annotations
		{
			get
			{
				return this.annotations;
			}
			internal set
			{
				this.SetElementCollection<Annotation>(ref this.annotations, value);
			}
		}


		/// <summary>
		/// Returns the string value of the <see cref="Annotation"/> with the specified
		/// annotation name, if the element exists.
		/// </summary>
		/// <param name="annotationName">
		/// The <c>annotationName</c> to look for as a key.
		/// </param>
		/// <param name="text">
		/// Contains the <c>Text</c> value of the annotation that was found,
		/// or <see langword="null"/>.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the element was found, <see langword="false"/> otherwise.
		/// </returns>
		public bool TryGetAnnotation(string annotationName, out string text)
		{
			// Linear scan with ordinal, case-sensitive string ==. The first annotation with a
			// matching name wins.
			foreach (Annotation child in this.Annotations)
			{
				if (child.AnnotationName == annotationName)
				{
					text = child.Text;

					return true;
				}
			}
			
			text = null;

			return false;
		}
		#endregion


		#region IDictionary<string, string> members

		/// <summary>
		/// Adds a new element, identified by the <c>annotationName</c>, to the <see cref="Annotations"/>
		/// collection.
		/// </summary>
		/// <param name="key">
		/// The annotation name of the element to add.
		/// </param>
		/// <param name="value">
		/// The phrase of the <c>Annotation</c> element to add.
		/// </param>
		public void Add(string key, string value)
		{
			// Null keys and names already present are rejected, so annotations added here have
			// unique names. Items put into Annotations directly are not checked, and lookups then
			// see only the first of equal names.
			if (key == null)
				throw new ArgumentNullException();

			if (this.ContainsKey(key))
				throw new ArgumentException();

			Annotation elem = new Annotation();

			elem.AnnotationName = key;
			elem.Text = value;

			this.annotations.Add(elem);
		}


		/// <summary>
		/// Determines whether the <see cref="Annotations"/> contains an <see cref="Annotation"/>
		/// with the specified <c>annotationName</c>.
		/// </summary>
		/// <param name="key">
		/// The annotation name (identifier) to be searched for.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the element was found,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public bool ContainsKey(string key)
		{
			foreach (Annotation elem in this.annotations)
			{
				if (elem.AnnotationName == key)
					return true;
			}

			return false;
		}


		/// <summary>
		/// Returns the list of the <c>annotationName</c> values of all <see cref="Annotation"/> within
		/// the <see cref="Annotations"/> collection.
		/// </summary>
		public ICollection<string> Keys
		{
			get
			{
				// Snapshot in collection order. Editing the returned list does not change the
				// annotations.
				List<string> list = new List<string>();

				foreach (Annotation e in this.annotations)
					list.Add(e.AnnotationName);

				return list;
			}
		}


		/// <summary>
		/// Removes the element with the specified <c>annotationName</c>, if it exists.
		/// </summary>
		/// <param name="key">The <c>annotationName</c> to be removed.</param>
		/// <returns>
		/// <see langword="true"/> if the element exists and could be removed,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public bool Remove(string key)
		{
			// Only the first match is removed. Returning right after Remove keeps the foreach from
			// stepping on through a changed collection.
			foreach (Annotation child in this.Annotations)
			{
				if (child.AnnotationName == key)
				{
					this.annotations.Remove(child);
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Returns the string value of the <see cref="Annotation"/> with the specified
		/// annotation name, if the element exists.
		/// </summary>
		/// <param name="key">
		/// The <c>annotationName</c> to look for as a key.
		/// </param>
		/// <param name="value">
		/// Contains the <c>Text</c> value of the annotation that was found,
		/// or <see langword="null"/>.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the element was found, <see langword="false"/> otherwise.
		/// </returns>
		public bool TryGetValue(string key, out string value)
		{
			Annotation val;

			// The out argument's type (Annotation) selects the private overload, not this method
			// again.
			if (this.TryGetValue(key, out val))
			{
				value = val.Text;

				return true;
			}

			value = null;

			return false;
		}


		/// <summary>
		/// Returns the list of the <c>Text</c> values of all <see cref="Annotation"/> within
		/// the <see cref="Annotations"/> collection.
		/// </summary>
		public ICollection<string> Values
		{
			get
			{
				List<string> list = new List<string>();

				foreach (Annotation e in this.annotations)
					list.Add(e.Text);

				return list;
			}
		}


		/// <summary>
		/// Returns the <see cref="Annotation"/> object with the specified
		/// annotation name, if the element exists.
		/// </summary>
		/// <param name="key">
		/// The <c>annotationName</c> to look for as a key.
		/// </param>
		/// <param name="value">
		/// Contains the <see cref="Annotation"/> object that was found,
		/// or <see langword="null"/>.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the element was found, <see langword="false"/> otherwise.
		/// </returns>
		private bool TryGetValue(string key, out Annotation value)
		{
			foreach (Annotation child in this.Annotations)
			{
				if (child.AnnotationName == key)
				{
					value = child;

					return true;
				}
			}
			value = null;

			return false;
		}


		/// <summary>
		/// Returns or assigns the value of a defined annotition.
		/// </summary>
		/// <param name="key">The annotation name of data to be recalled or exchanged.</param>
		/// <returns>
		/// The content of the annotation.
		/// </returns>
		/// <exception cref="KeyNotFoundException">
		/// If the named annotation does not exist.
		/// </exception>
		public string this[string key]
		{
			get
			{
				Annotation val;

				if (this.TryGetValue(key, out val))
					return val.Text;

				// Reading a name that is missing throws.
				throw new KeyNotFoundException(key);
			}
			set
			{
				Annotation val;

				// Writing a name that is missing adds a new annotation through Add.
				if (this.TryGetValue(key, out val))
					val.Text = value;
				else
					this.Add(key, value);
			}
		}
		#endregion


		#region ICollection members
		/// <summary>
		/// Adds a new element, identified by the <c>annotationName</c> of the
		/// supplied key-value pair, to the <see cref="Annotations"/> collection.
		/// </summary>
		/// <param name="item">
		/// A <see cref="KeyValuePair{TKey, TValue}"/> that is representing a supplied key-value pair,
		/// specifying the <c>annotationName</c> that is assigned to the annotation and the text of the
		/// annotation.
		/// </param>
		public void Add(KeyValuePair<string, string> item)
		{
			this.Add(item.Key, item.Value);
		}


		/// <summary>
		/// Clears the <see cref="Annotations"/> collection.
		/// </summary>
		public void Clear()
		{
			this.annotations.Clear();
		}


		/// <summary>
		/// Determines whether the <see cref="Annotations"/> collection contains an element that is
		/// identified by the supplied key-value pair, specifying the <c>annotationName</c> and the
		/// annotation's text.
		/// </summary>
		/// <param name="item">
		/// A key-value pair specifying the <c>annotationName</c> and the text of an annotation.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if found, <see langword="false"/> otherwise.
		/// </returns>
		public bool Contains(KeyValuePair<string, string> item)
		{
			// If the key is not in the dictionary, return false.

			Annotation val;

			// Both name and text must match. Text is compared with ==, so two null texts count as
			// equal.
			if (this.TryGetValue(item.Key, out val))
				return (val.Text == item.Value);

			return false;
		}

		/// <summary>
		/// Copies all elements in the <see cref="Annotations"/> collection to a one-dimensional
		/// zero-based array of key-value pairs.
		/// </summary>
		/// <param name="array">
		/// The zero-based target array of key-value pairs to copy
		/// the elements to.
		/// </param>
		/// <param name="arrayIndex">The index where copying is to be started in the target array.</param>
		public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
		{
			// There is no length check. The array needs Count free slots from arrayIndex,
			// otherwise the array access throws after part of the entries were written.
			foreach (Annotation elem in this.annotations)
				array[arrayIndex++] = new KeyValuePair<string, string>(elem.AnnotationName, elem.Text);
		}


		/// <summary>
		/// Returns the number of <see cref="Annotation"/> elements in the
		/// <see cref="Annotations"/> collection.
		/// </summary>
		public int Count
		{
			get { return this.annotations.Count; }
		}


		/// <summary>
		/// Returns <see langword="false"/>, because the <see cref="Annotations"/> collection can
		/// be modified.
		/// </summary>
		public bool IsReadOnly
		{
			get { return false; }
		}


		/// <summary>
		/// Removes the element that is identified by the supplied key-value pair, specifying the
		/// <c>annotationName</c> and the annotation's text, from the <see cref="Annotations"/> collection.
		/// </summary>
		/// <param name="item">
		/// A key-value pair specifying the <c>annotationName</c> and text of the 
		/// element to be removed from the collection.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the collection contained an element specified
		/// with the key-value pair and the element could be removed,
		/// <see langword="false"/> otherwise.
		/// </returns>
		public bool Remove(KeyValuePair<string, string> item)
		{
			// If the key is not in the dictionary, return false.

			Annotation val;

			// Both name and text must match, as in Contains.
			if (this.TryGetValue(item.Key, out val) && (val.Text == item.Value))
				return this.annotations.Remove(val);

			return false;
		}

		#endregion

		
		#region IEnumerable members

		/// <summary>
		/// Returns an enumerator that iterates through all elements in the
		/// <see cref="Annotations"/> collection.
		/// </summary>
		/// <returns>
		/// An enumerator for all elements in the collection.
		/// </returns>
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			// Pairs are created lazily from the live collection while the caller enumerates.
			foreach (Annotation elem in this.annotations)
				yield return new KeyValuePair<string, string>(elem.AnnotationName, elem.Text);
		}

		/// <inheritdoc/>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator yields Annotation objects, not key-value pairs.
			return annotations.GetEnumerator();
		}

		/// <inheritdoc/>
		System.Collections.Generic.IEnumerator<Annotation>
			System.Collections.Generic.IEnumerable<Annotation>.GetEnumerator()
		{
			// _Node is enumerable both as KeyValuePair<string, string> and as Annotation, so
			// generic LINQ calls cannot infer the element type. Callers must name it, for example
			// through a typed IEnumerable variable.
			return this.annotations.GetEnumerator();
		}
		#endregion


		#region Controller API

		/// <inheritdoc/>
		public override string[] AlwaysVisible
		{
			get
			{
				return base.AlwaysVisible.Concat(new string[] {
					"DetailLevel",
					"NodeName" }).ToArray();
			}
		}

		/// <inheritdoc/>
		public override string[] AlwaysEditable
		{
			get
			{
				// This adds nothing, so NodeName and DetailLevel are visible but not listed as
				// editable.
				return base.AlwaysEditable.Concat(new string[] { }).ToArray();
			}
		}

		#endregion
	}
}
