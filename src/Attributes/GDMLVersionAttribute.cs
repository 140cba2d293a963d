/*
 * A class attribute, one per class and not inherited, holding a double version number. The only
 * constructor always replaces the field's initial 1.
 */
using System;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class GDMLVersionAttribute : Attribute
	{
		private double version = 1;

		public GDMLVersionAttribute(double version)
		{
			this.version = version;
		}

		public double Version
		{
			get { return version; }
		}
	}
}
