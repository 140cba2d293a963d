// Stand-in for the outside SimNC machine API's iterator over a document's info block, written
// for gdml from its callers: sections hold properties, properties hold named attribute values.
// Nothing in gdml fills it, so it starts empty.
using System.Collections.Generic;
using BinarySpaces.SimNCApiBasics;

namespace BinarySpaces.SimNCMachineApi
{
	public class GdmlInfoIterator
	{
		private readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> sections = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		private Dictionary<string, Dictionary<string, string>> section;
		private Dictionary<string, string> property;

		public EResult FindSection(string name)
		{
			property = null;
			return sections.TryGetValue(name, out section) ? EResult.Success : EResult.Error;
		}

		public EResult FindProperty(string name)
		{
			if (section == null)
				return EResult.Error;
			return section.TryGetValue(name, out property) ? EResult.Success : EResult.Error;
		}

		public EResult GetAttributeValueByName(string name, out string value)
		{
			value = null;
			return property != null && property.TryGetValue(name, out value) ? EResult.Success : EResult.Error;
		}
	}
}
