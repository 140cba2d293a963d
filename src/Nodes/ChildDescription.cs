/*
 * Stores a fixed child-field description, set only by the constructor and exposed through
 * read-only properties: the field's type, its name, and whether it holds a list of that type.
 */
using System;

namespace gdml.Nodes
{
	/// <summary>
	/// Describes a child that a node can contain.
	/// </summary>
	class ChildDescription
	{
		public ChildDescription(System.Type type, string fieldName, bool isList)
		{
			this.fieldType = type;
			this.fieldName = fieldName;
			this.isList = isList;
		}

		System.Type fieldType;
		public System.Type FieldType
		{
			get
			{
				return this.fieldType;
			}
		}

		string fieldName;
		public string FieldName
		{
			get
			{
				return this.fieldName;
			}
		}

		bool isList;
		public bool IsList
		{
			get
			{
				return this.isList;
			}
		}

		/// <summary>
		/// Uses the short Type.Name without its namespace, so a list field "items" of Int32 renders
		/// as "items(list of Int32)", and a non-list one as "items(Int32)".
		/// </summary>
		public override string ToString()
		{
			if (this.isList)
			{
				return this.fieldName + "(list of " + this.fieldType.Name + ")";
			}
			else
			{
				return this.fieldName + "(" + this.fieldType.Name + ")";
			}
		}
	}
}
