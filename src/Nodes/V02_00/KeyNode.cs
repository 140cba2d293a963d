/*
 * A read-only view of a cloneable node's protection state: encrypted, signed, protected and
 * read-only flags, plus an OriginalXml byte array.
 */
using System;
using gdml.IO;

namespace gdml.Nodes.V02_00
{
	public interface KeyNode : ICloneable
	{
		bool WasEncrypted { get; }

		bool WasSigned { get; }

		bool IsProtected { get; }

		bool IsReadOnly { get; }

		byte[] OriginalXml { get; }
	}
}
