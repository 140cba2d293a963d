using System;

namespace gdml.IO
{
	/// <summary>
	/// A document that can not be read or written as GDML.
	/// </summary>
	[Serializable]
	public class GdmlException : Exception
	{
		public GdmlException()
		{ }

		public GdmlException(string message)
			: base(message)
		{ }

		public GdmlException(string message, Exception innerException)
			: base(message, innerException)
		{ }
	}
}
