using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Xml;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes
{
	/// <summary>
	/// Root of every GDML node: identity, parent link, cloning, conversion between versions, the
	/// child setters that keep the parent links, and the argument checks of the setters.
	/// </summary>
	[Serializable]
	public abstract class __Node : ICloneable, IAccepting
	{
		#region Members

		/// <summary>
		/// Name of the element that wraps the stored result node of a macro reference.
		/// </summary>
		public const string ElementsName = "Elements";

		private static long lastNodeID;

		private long nodeID;
		private string nodeName;

		[NonSerialized]
		private __Node parent;

		#endregion


		#region Constructors

		/// <summary>
		/// Every node gets the next number as its <see cref="NodeID"/>.
		/// </summary>
		protected __Node()
		{
			this.nodeID = Interlocked.Increment(ref lastNodeID);
		}

		#endregion


		#region Identity and tree

		/// <summary>
		/// A number unique among the nodes of this process; a clone gets a new one.
		/// </summary>
		public long NodeID
		{
			get { return this.nodeID; }
		}

		/// <summary>
		/// The node that holds this node as a child, or null for a root or a loose node.
		/// </summary>
		public __Node Parent
		{
			get { return this.parent; }
			set { this.parent = value; }
		}

		/// <summary>
		/// Name of the node; the node kinds with a name in the document override it.
		/// </summary>
		public virtual string NodeName
		{
			get { return this.nodeName; }
			set { this.nodeName = value; }
		}

		/// <summary>
		/// The names along the parent chain, from the root down to this node, joined by '/';
		/// nodes without a name are left out.
		/// </summary>
		public string FullNodeName
		{
			get
			{
				var names = new List<string>();
				for (__Node n = this; n != null; n = n.Parent)
				{
					if (!string.IsNullOrEmpty(n.NodeName))
						names.Insert(0, n.NodeName);
				}
				return string.Join("/", names);
			}
		}

		/// <summary>
		/// The original XML of a protected key node, as it was read; null for every other node.
		/// </summary>
		public byte[] OriginalXml { get; internal set; }

		/// <summary>
		/// Set on a node whose values were overridden from the document's override list.
		/// </summary>
		public bool EncryptionOverride { get; set; }

		/// <summary>
		/// Names of the properties shown even on a protected node; none at the base.
		/// </summary>
		public virtual string[] AlwaysVisible
		{
			get { return new string[0]; }
		}

		/// <summary>
		/// Names of the properties editable even on a protected node; none at the base.
		/// </summary>
		public virtual string[] AlwaysEditable
		{
			get { return new string[0]; }
		}

		/// <summary>
		/// The GDML version this node kind belongs to.
		/// </summary>
		public abstract GdmlVersion GdmlVersion { get; }

		/// <summary>
		/// The element name of a node class: its <see cref="GDMLNodeNameAttribute"/>, else the
		/// class name, which is the name the loader maps back to the class.
		/// </summary>
		public static string GetXmlElementName(Type t)
		{
			var attribute = t.GetCustomAttributes(typeof(GDMLNodeNameAttribute), false).OfType<GDMLNodeNameAttribute>().FirstOrDefault();
			return attribute != null ? attribute.NodeName : t.Name;
		}

		#endregion


		#region Visitor support

		/// <inheritdoc/>
		public abstract void Accept(VisitorBase v);

		/// <summary>
		/// Walks the children; a node without children has nothing to walk.
		/// </summary>
		public virtual void VisitChildren(VisitorBase v)
		{
		}

		#endregion


		#region Cloning

		/// <summary>
		/// Memberwise copy with a new <see cref="NodeID"/> and no parent; the node kinds copy
		/// their children deeply on top of it.
		/// </summary>
		public virtual object Clone()
		{
			__Node clone = (__Node)this.MemberwiseClone();
			clone.nodeID = Interlocked.Increment(ref lastNodeID);
			clone.parent = null;
			return clone;
		}

		/// <summary>
		/// A clone of the node, or null for null.
		/// </summary>
		public static T SafeClone<T>(T n) where T : class, ICloneable
		{
			return n == null ? null : (T)n.Clone();
		}

		/// <summary>
		/// A clone of a node that is always there.
		/// </summary>
		public static T AlwaysClone<T>(T n) where T : class, ICloneable
		{
			return (T)n.Clone();
		}

		/// <summary>
		/// Clones of every item of the list, or an empty sequence for null.
		/// </summary>
		public static IEnumerable<T> ListClone<T>(IEnumerable<T> l) where T : ICloneable
		{
			return l == null ? Enumerable.Empty<T>() : l.Select(item => (T)item.Clone()).ToList();
		}

		#endregion


		#region Conversion between versions

		/// <summary>
		/// Fills this node's members from a node of the same kind of another version; the node
		/// kinds fill their own members and call the base.
		/// </summary>
		internal virtual void FillMembersFrom(__Node node, GdmlVersion useVersion)
		{
			this.nodeName = node.nodeName;
			this.OriginalXml = node.OriginalXml;
		}

		/// <summary>
		/// The node converted to the given version: a node of the same class name in that
		/// version's namespace, or of the same class where that version has none, filled from n.
		/// Null stays null.
		/// </summary>
		public static T Convert<T>(GdmlVersion v, T n) where T : __Node
		{
			return Convert<T>(v, (__Node)n);
		}

		/// <summary>
		/// Converts n into a node of the given version that is a T.
		/// </summary>
		public static T Convert<T>(GdmlVersion v, __Node n) where T : __Node
		{
			if (n == null)
				return null;
			Type source = n.GetType();
			Type target = source.Assembly.GetType("gdml.Nodes." + v + "." + source.Name, false);
			if (target == null || target.IsAbstract || !typeof(T).IsAssignableFrom(target))
				target = source;
			var result = (T)Activator.CreateInstance(target, true);
			result.FillMembersFrom(n, v);
			return result;
		}

		/// <summary>
		/// Converts a node held through an interface type.
		/// </summary>
		public static T ConvertAbstract<T>(GdmlVersion v, T n) where T : class
		{
			return Convert<__Node>(v, n as __Node) as T;
		}

		/// <summary>
		/// Converts this node and gives it back as T.
		/// </summary>
		public T ConvertAbstract<T>(GdmlVersion v)
		{
			return (T)(object)Convert<__Node>(v, this);
		}

		/// <summary>
		/// A new collection of the converted items; null stays null.
		/// </summary>
		public static ObservableCollection<T> ConvertList<T>(GdmlVersion v, ObservableCollection<T> l) where T : __Node
		{
			return l == null ? null : new ObservableCollection<T>(l.Select(item => Convert(v, item)));
		}

		/// <summary>
		/// A new collection of the converted items held through an interface type; null stays null.
		/// </summary>
		public static ObservableCollection<T> ConvertAbstractList<T>(GdmlVersion v, ObservableCollection<T> l) where T : class
		{
			return l == null ? null : new ObservableCollection<T>(l.Select(item => ConvertAbstract(v, item)));
		}

		#endregion


		#region Child setters

		/// <summary>
		/// Stores a child node and makes this node its parent; returns the value.
		/// </summary>
		protected T SetElement<T>(ref T field, T value) where T : __Node
		{
			field = value;
			if (value != null)
				value.Parent = this;
			return value;
		}

		/// <summary>
		/// Stores a child held through an interface type and makes this node its parent.
		/// </summary>
		protected U SetAbstractElement<T, U>(ref T field, U value) where U : T
		{
			field = value;
			if (value is __Node node)
				node.Parent = this;
			return value;
		}

		/// <summary>
		/// Stores a child collection: its items, and the items added to it later, get this node
		/// as their parent. Returns the value.
		/// </summary>
		protected ObservableCollection<T> SetElementCollection<T>(ref ObservableCollection<T> field, ObservableCollection<T> value) where T : __Node
		{
			return this.SetAbstractElementCollection(ref field, value);
		}

		/// <summary>
		/// Stores a child collection whose items are held through an interface type.
		/// </summary>
		protected ObservableCollection<T> SetAbstractElementCollection<T>(ref ObservableCollection<T> field, ObservableCollection<T> value)
		{
			if (field != null)
				field.CollectionChanged -= this.CollectionChanged;
			field = value;
			if (value != null)
			{
				foreach (var item in value)
					if (item is __Node node)
						node.Parent = this;
				value.CollectionChanged += this.CollectionChanged;
			}
			return value;
		}

		/// <summary>
		/// Makes this node the parent of the items added to one of its child collections.
		/// </summary>
		internal virtual void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
				foreach (var item in e.NewItems)
					if (item is __Node node)
						node.Parent = this;
		}

		#endregion


		#region Argument checks

		/// <summary>
		/// Throws <see cref="ArgumentOutOfRangeException"/> unless value lies above min (or on it,
		/// when minInclusive) and, when maxInclusive is given, below max (or on it, when true).
		/// The values in alsoAllowed pass as well. absolute tells that the value checked is an
		/// absolute value; the message then says so.
		/// </summary>
		protected void CheckArgumentRange<T>(T value, T min, bool minInclusive = true, T max = default(T), bool? maxInclusive = null, string paramName = null, bool absolute = false, string message = null, params T[] alsoAllowed) where T : IComparable<T>
		{
			if (alsoAllowed != null && alsoAllowed.Contains(value))
				return;
			int toMin = value.CompareTo(min);
			bool ok = minInclusive ? toMin >= 0 : toMin > 0;
			if (ok && maxInclusive.HasValue)
			{
				int toMax = value.CompareTo(max);
				ok = maxInclusive.Value ? toMax <= 0 : toMax < 0;
			}
			if (!ok)
			{
				string range = (minInclusive ? "[" : "(") + min + ", " + (maxInclusive.HasValue ? max + (maxInclusive.Value ? "]" : ")") : "...)");
				throw new ArgumentOutOfRangeException(string.IsNullOrEmpty(paramName) ? "value" : paramName, value,
					message ?? ((absolute ? "The absolute value must lie in " : "The value must lie in ") + range));
			}
		}

		/// <summary>
		/// Moves value into the range from min to max.
		/// </summary>
		protected void ClampArgumentRange<T>(ref T value, T min, T max) where T : IComparable<T>
		{
			if (value.CompareTo(min) < 0)
				value = min;
			else if (value.CompareTo(max) > 0)
				value = max;
		}

		/// <summary>
		/// Whether value is an XML NCName; null or empty passes only when allowEmpty.
		/// </summary>
		public static bool MatchNCName(string value, bool allowEmpty = false)
		{
			if (string.IsNullOrEmpty(value))
				return allowEmpty;
			try
			{
				XmlConvert.VerifyNCName(value);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
		}

		#endregion
	}
}
