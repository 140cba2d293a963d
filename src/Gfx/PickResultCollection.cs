/*
 * A read-only view over a PickResult list: indexing, Count and enumeration all forward to the
 * wrapped list, which is stored by reference.
 */
using System.Collections.Generic;

namespace gdml.Gfx
{
	public class PickResultCollection : IReadOnlyList<PickResult>
	{
		IList<PickResult> _list;

		/// <summary>
		/// Internal, so only code in this assembly can create the view.
		/// </summary>
		internal PickResultCollection(IList<PickResult> list)
		{
			_list = list;
		}

		public PickResult this[int index] => _list[index];

		public int Count => _list.Count;

		public IEnumerator<PickResult> GetEnumerator() => _list.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _list.GetEnumerator();
	}
}
