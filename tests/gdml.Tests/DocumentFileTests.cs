/*
 * Writes one version 2.0 document to a per-test temporary folder in three forms: a plain file, a
 * BZip2 file behind a text header, and an entry in a zip archive. It then checks that GdmlFile
 * parses each form and that GdmlFileInfo describes where it sits. An entry inside a zip is
 * addressed by a path that continues through the archive file as if it were a folder.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using gdml.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// Documents found and parsed on disk as plain files, packed files and zip entries,
	/// given by absolute paths.
	/// </summary>
	public class DocumentFileTests : IDisposable
	{
		private const string Document = "<?xml version=\"1.0\"?><gdml version=\"2.0\"><Content /></gdml>";
		/// <summary>
		/// A GUID in the folder name keeps concurrent test instances apart, and Dispose deletes the
		/// folder with its contents.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "gdml-files-" + Guid.NewGuid().ToString("N"));

		public DocumentFileTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		private static void AssertVersion2(string path)
		{
			// Parses the file and reports its version as V02_00, then checks the root element and
			// that Exists agrees.
			XmlDocument doc = GdmlFile.GetXmlDocument(path, out XmlNamespaceManager nsmgr, out GdmlVersion version);
			Assert.Equal(GdmlVersion.V02_00, version);
			Assert.Equal("gdml", doc.DocumentElement.Name);
			Assert.True(GdmlFile.Exists(path));
		}

		[Fact]
		public void PlainFile()
		{
			string path = Path.Combine(dir, "m.gdml");
			File.WriteAllText(path, Document);
			AssertVersion2(path);
			var info = new GdmlFileInfo(path);
			Assert.True(info.Exists && info.IsFile && !info.IsInArchive);
			Assert.NotEqual(DateTime.MinValue, info.LastWriteTime);
		}

		[Fact]
		public void PackedFile()
		{
			string path = Path.Combine(dir, "m.pgdml");
			using (var file = File.Create(path))
			{
				// The header line is written uncompressed and only the document body goes through
				// BZip2, so the file is a plain text line followed by a BZip2 stream.
				byte[] header = Encoding.UTF8.GetBytes("* Packed Gdml" + Environment.NewLine);
				file.Write(header, 0, header.Length);
				using (var bz2 = new BZip2OutputStream(file))
				{
					byte[] body = Encoding.UTF8.GetBytes(Document);
					bz2.Write(body, 0, body.Length);
				}
			}
			AssertVersion2(path);
		}

		[Fact]
		public void EntryInsideAZipArchive()
		{
			string archive = Path.Combine(dir, "machines.zip");
			using (var zip = new ZipOutputStream(File.Create(archive)))
			{
				zip.PutNextEntry(new ZipEntry("sub/m.gdml"));
				byte[] body = Encoding.UTF8.GetBytes(Document);
				zip.Write(body, 0, body.Length);
			}
			string path = Path.Combine(archive, "sub", "m.gdml");
			AssertVersion2(path);
			var info = new GdmlFileInfo(path);
			Assert.True(info.Exists && info.IsInArchive && !info.IsFile);
			Assert.Equal(archive, info.ArchivePath);
			// PathInArchive is the zip entry's own name with forward slashes, while ArchivePath is
			// the file on disk.
			Assert.Equal("sub/m.gdml", info.PathInArchive);

			string missing = Path.Combine(archive, "sub", "other.gdml");
			Assert.False(new GdmlFileInfo(missing).Exists);
			Assert.False(GdmlFile.Exists(missing));
			// The archive itself is no document.
			Assert.Null(GdmlFile.LoadXmlFromFile(archive, out GdmlVersion none));
		}

		[Fact]
		public void MissingFilesAndVersionsAreRefused()
		{
			string missing = Path.Combine(dir, "none.gdml");
			Assert.False(new GdmlFileInfo(missing).Exists);
			Assert.False(GdmlFile.Exists(missing));

			// The refusal of a document without a version names it through the hidden messages.
			string path = Path.Combine(dir, "noversion.gdml");
			File.WriteAllText(path, "<gdml><Content /></gdml>");
			// Without a version attribute the root names no version, and GetXmlDocument throws.
			Assert.ThrowsAny<Exception>(() => GdmlFile.GetXmlDocument(path, out XmlNamespaceManager nsmgr, out GdmlVersion version));
		}
	}
}
