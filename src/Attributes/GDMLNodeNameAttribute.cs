/*
 * A class-level attribute holding an XML node name that is set once through its constructor.
 */
using System;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class GDMLNodeNameAttribute : Attribute
	{
		public GDMLNodeNameAttribute(string nodeName)
		{
			NodeName = nodeName;
		}

		public string NodeName { get; }
	}
}
