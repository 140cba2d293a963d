using System;
using System.Collections.Generic;
using System.Reflection;

namespace gdml
{
	/// <summary>
	/// Settings of the library that a caller sets, and caches shared by the readers and writers.
	/// </summary>
	public static class GdmlLibrary
	{
		/// <summary>
		/// The XML namespace that the "gdml" prefix stands for in queries on version 2.0 documents.
		/// </summary>
		public static string NS_0200 = "urn:gdml:2.0";

		/// <summary>
		/// Property lookups by node type and property name, including the names that no property
		/// has (null).
		/// </summary>
		public static Dictionary<Type, Dictionary<string, PropertyInfo>> piMap = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

		/// <summary>
		/// Name and version of the application that writes documents; written into the document
		/// info when set.
		/// </summary>
		public static string Application { get; set; }

		public static string ApplicationVersion { get; set; }

		/// <summary>
		/// Name and organization of the person who edits documents; written into the document info
		/// when set.
		/// </summary>
		public static string Editor { get; set; }

		public static string Organization { get; set; }
	}
}
