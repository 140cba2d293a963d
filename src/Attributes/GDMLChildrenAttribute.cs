/*
 * A property attribute that can be repeated, carrying a Priority and an Ignore flag. It compares
 * by Priority alone, so sorting puts lower priorities first.
 */
using System;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
	public class GDMLChildrenAttribute : Attribute, IComparable<GDMLChildrenAttribute>
	{
		int priority = 0;
		bool ignore = false;

		public GDMLChildrenAttribute()
		{
		}

		public int Priority
		{
			get { return this.priority; }
			set { this.priority = value; }
		}

		public bool Ignore
		{
			get { return this.ignore; }
			set { this.ignore = value; }
		}

		/// <summary>
		/// Ascending by Priority. Equal priorities compare as 0, so their relative order after
		/// sorting is not fixed by this method.
		/// </summary>
		public int CompareTo(GDMLChildrenAttribute other)
		{
			return this.priority.CompareTo(other.priority);
		}
	}
}
