/*
 * A class-level attribute that can be repeated, each instance holding one field name given at
 * construction.
 */
using System;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	class GDMLElementOverrideAttribute : Attribute
	{
		public GDMLElementOverrideAttribute(string fieldName)
		{
			this.FieldName = fieldName;
		}

		public string FieldName { get; }
	}
}
