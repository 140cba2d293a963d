namespace gdml
{
	/// <summary>
	/// String helpers of the node model.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// The string, or an empty string for null.
		/// </summary>
		public static string EmptyIfNull(this string s)
		{
			return s ?? string.Empty;
		}
	}
}
