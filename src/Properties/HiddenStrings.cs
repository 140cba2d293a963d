// Stand-in for the library's hidden string table. The real table keeps the code's own strings
// and resource names out of sight of a reader; it is not decoded here, so every id answers "".
// Resources named through it are therefore not found.

/// <summary>
/// Hidden string table: every id answers an empty string.
/// </summary>
internal static class A
{
	internal static class g
	{
		internal static string bn(int id)
		{
			return "";
		}
	}
}

namespace gdml.Properties
{
	/// <summary>
	/// Hidden constants of the build: every key answers an empty string.
	/// </summary>
	internal static class Constants
	{
		internal const int Build = 0;

		internal static string GetString(int key)
		{
			return "";
		}
	}
}
