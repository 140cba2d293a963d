/*
 * Settable flags saying whether a node is to be encrypted and whether it was.
 */
using gdml.IO;

namespace gdml.Nodes
{
	public interface IEncryptable
	{
		bool ToBeEncrypted { get; set; }

		bool WasEncrypted { get; set; }
	}
}
