using System;
using System.IO;

namespace gdml.IO
{
	/// <summary>
	/// Makes a directory the current directory until it is disposed, then restores the one
	/// before. A null or empty directory leaves the current directory as it is.
	/// </summary>
	public class PushDir : IDisposable
	{
		private readonly string previous;

		public PushDir(string directory)
		{
			previous = Directory.GetCurrentDirectory();
			if (!string.IsNullOrEmpty(directory))
				Directory.SetCurrentDirectory(directory);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(previous);
		}
	}
}
