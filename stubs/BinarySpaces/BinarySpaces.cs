// Stand-in for the outside SimNC API (namespace BinarySpaces), written for gdml from its call
// sites. This is not the vendor's code; only the members gdml uses are provided.
using System;
using BinarySpaces.SimNCApiBasics;

namespace BinarySpaces
{
	/// <summary>
	/// Wraps an API result code: below zero is a failure, above zero a success with a warning.
	/// </summary>
	public class BSInfo
	{
		private readonly EResult result;

		public BSInfo(EResult result)
		{
			this.result = result;
		}

		public EResult Result { get { return result; } }
		public bool Failed { get { return (int)result < 0; } }
		public bool Succeeded { get { return !Failed; } }
		public bool WithWarning { get { return (int)result > 0; } }

		/// <summary>
		/// Throws a SimNCException if <paramref name="result"/> is a failure; warnings pass.
		/// </summary>
		public static void Throw(EResult result)
		{
			BSInfo info = new BSInfo(result);
			if (info.Failed) throw new SimNCException(info);
		}

		/// <summary>
		/// Same as <see cref="Throw"/>.
		/// </summary>
		public static void ThrowOnError(EResult result)
		{
			Throw(result);
		}
	}

	public class SimNCException : Exception
	{
		public SimNCException(BSInfo info)
		: base("SimNC API call failed: " + info.Result)
		{
		}
	}
}
