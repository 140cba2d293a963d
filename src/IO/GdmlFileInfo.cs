using System;
using System.IO;
using System.Linq;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace gdml.IO
{
    /// <summary>
    /// Describes a path that may point to a plain file, to an archive, or to an entry inside a zip
    /// archive, as in "dir\pack.zip\sub\file.gdml".
    /// </summary>
    public class GdmlFileInfo
    {
        private string _originalPath;
        
        /// <summary>
        /// Name of the file, with no embedded parent archives.
        /// </summary>
        private string _name;
        
        private bool _exists;
        
        /// <summary>
        /// Path of the archive containing the loaded file.
        /// </summary>
        private string _archivePath;

        /// <summary>
        /// Path of the loaded file within archive.  If not null, then archive is not null.
        /// </summary>
        private string _pathInArchive;
        
        /// <summary>
        /// Size (in bytes) of original file.  Useful for archived files that are compressed.
        /// </summary>
        private long? _size;
        
        /// <summary>
        /// Date and time of the last modification of the original file.
        /// </summary>
        private DateTime? _date;

        /// <summary>
        /// Existence is taken from the archive file alone; the entry inside it is not checked, and
        /// size and date stay null.
        /// </summary>
        public GdmlFileInfo(string archivePath, string pathInArchive)
        {
            _archivePath = archivePath;
            _pathInArchive = pathInArchive;
            _originalPath = Path.Combine(archivePath, pathInArchive);
            _name = Path.GetFileName(_originalPath);
            _exists = File.Exists(_archivePath);
        }

        public GdmlFileInfo(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            // UNC path
            bool isUNC = fileName.StartsWith(@"\\");
            
            _originalPath = fileName;
            _name = Path.GetFileName(fileName);

            // RemoveEmptyEntries folds doubled separators, so rebuilt prefixes always use single
            // backslashes.
            string[] parts = _originalPath.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            // An absolute path keeps its leading separator, or it would be tested as relative.
            if (!isUNC && parts.Length > 0 && fileName.StartsWith(Path.DirectorySeparatorChar.ToString()))
                parts[0] = Path.DirectorySeparatorChar + parts[0];

            int i = 0;
            if (isUNC)
            {
                parts[0] = @"\\" + parts[0]; //this restores the initial \\ on a UNC filespec
                i = 1;
            }
            // skips \\ for UNC tests
            for (; i < parts.Length; i++)   //For each part
            {
                //Reconstruct the first "i" number of parts of the path
                string test = string.Join(Path.DirectorySeparatorChar.ToString(), parts.Where((s, n) => n <= i));
                //The rest of the path
                string rest = string.Join(Path.DirectorySeparatorChar.ToString(), parts.Where((s, n) => n > i));

                if (Directory.Exists(test))
                    continue; //not file.

                // A missing part ends the walk, and the file is then reported missing; an archive
                // name that fails to resolve is still kept as ArchivePath.
                if (!File.Exists(test))
                {
                    if (Path.GetExtension(test).Equals(".zip", StringComparison.InvariantCultureIgnoreCase))
                        _archivePath = test;
                    break;
                }

                using (FileStream fs = File.OpenRead(test))  //Ok, this is a file.
                {
                    // Even if we know it's an archive, it may not contain a .gdml file
                    // And we still want to know what the date and size are of the given filespec.
                    BinaryReader reader = new BinaryReader(fs);
                    uint magic = 0;
                    try
                    {
                        // A file shorter than 4 bytes throws here and leaves magic at 0, so it
                        // falls through to the XML test below.
                        magic = reader.ReadUInt32(); //If this fails, then we seek back to 0.  File is too short to be an archive!
                    }
                    catch
                    {
                    }
                   XmlReaderSettings set;
                   XmlReader r;
                    switch (magic) //Take a look at the first 4 bytes of the file - but convert it to a uint for case comparison
                    {
                        // These are the zip local file header bytes "PK\x03\x04" read as a
                        // little-endian uint.
                        case ZipConstants.LocalHeaderSignature: //check for zip file location
                            _archivePath = test;
                            // An empty rest means the path names the archive itself, so size and
                            // date come from the archive file.
                            if (rest != "")
                            {
                                _pathInArchive = rest.Replace('\\', '/'); //SharpZipLib uses forward slashes
                                // The zip reader needs the stream rewound after the 4 header bytes
                                // were read.
                                fs.Seek(0, SeekOrigin.Begin);
                                ZipFile zip = new ZipFile(fs);

                                // ignoreCase is true, so entry names match regardless of case.
                                int entry = zip.FindEntry(_pathInArchive, true);
                                _exists = entry != -1;
                                if (_exists)
                                {
                                    ZipEntry zipEntryFromFile = zip[entry];
                                    _size = zipEntryFromFile.Size;
                                    _date = zipEntryFromFile.DateTime;
                                }
                                else
                                {
                                    // A missing entry clears every archive field, so IsFile
                                    // reports true and Exists reports false.
                                    _archivePath = null;
                                    _pathInArchive = null;
                                    _size = null;
                                    _date = null;
                                }
                                zip.Close();
                            }
                            else
                            {
                                FileInfo fileInfo = new FileInfo(test);
                                _size = fileInfo.Length;
                                _date = fileInfo.LastWriteTime;
                                _exists = true;
                            }
                            // Any zip ends the walk, found or not; later parts are never tested as
                            // disk paths.
                            return;
                        default:
                            // Rewinds past the 4 bytes read for the magic test so the XML reader
                            // sees the whole file.
                            fs.Seek(0, SeekOrigin.Begin);
                            //DO NOT dispose reader or it will dispose the fs.
                            set = new XmlReaderSettings();
                            set.IgnoreComments = true;
                            set.IgnoreProcessingInstructions = true;
                            set.IgnoreWhitespace = true;
                            r = XmlReader.Create(fs, set);
                            try
                            {
                                // Skips declaration, DTD and any leading non-element nodes until
                                // the first element, or the end of input.
                                do { } while (r.Read() && r.NodeType != XmlNodeType.Element);
                                if (r.NodeType == XmlNodeType.Element)
                                {
                                    // Only a file whose root element is "gdml" counts; any other
                                    // file, or malformed XML, moves on to the next deeper prefix.
                                    if (r.Name == "gdml")   //Yep, it's a .gdml.
                                    {
                                        FileInfo fileInfo = new FileInfo(test);
                                        _size = fileInfo.Length;
                                        _date = fileInfo.LastWriteTime;
                                        _exists = true;
                                        return;
                                    }
                                }
                                continue; //loop if the XML read was not valid.
                            }
                            catch (XmlException)
                            {
                                continue; //loop if the XML read was not valid.
                            }
                    }
                }
            }

            // Reached when every part is a directory, a part is missing, or no file matched.
            _exists = false;
        }

        public string OriginalPath
        {
            get { return _originalPath; }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool Exists
        {
            get { return _exists; }
        }

        public static bool FileExists(string path)
        {
            return new GdmlFileInfo(path).Exists;
        }

        public string ArchivePath
        {
            get { return _archivePath; }
        }

        public string PathInArchive
        {
            get { return _pathInArchive; }
            set { _pathInArchive = value; }
        }

        /// <summary>
        /// True for a plain file and also for any path that failed to resolve into an archive.
        /// </summary>
        public bool IsFile
        {
            get { return string.IsNullOrEmpty(_archivePath); }
        }

        public bool IsArchive
        {
            get { return !string.IsNullOrEmpty(_archivePath) && string.IsNullOrEmpty(_pathInArchive); }
        }

        public bool IsInArchive
        {
            get { return !(string.IsNullOrEmpty(_archivePath) || string.IsNullOrEmpty(_pathInArchive)); }
        }

        public DateTime LastWriteTime
        {
            // DateTime.MinValue stands for an unknown date, for archives given by constructor or
            // for missing files.
            get { return _date.HasValue ? _date.Value : DateTime.MinValue; }
        }
    }
}
