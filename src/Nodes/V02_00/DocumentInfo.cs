/*
 * Holds document-level metadata: plain text fields, three timestamps with a fixed text format,
 * optional child elements (application, creator, modifier, encryptor, default view), a keyword
 * list and a list of annotations. The annotation list also backs an IDictionary<string, string>
 * view in which each annotation's name is the key and its text the value. Every dictionary member
 * works by a linear scan for the first annotation whose name matches, so cost grows with the
 * annotation count, and changes made through either side show up in the other. Child elements are
 * set through the properties rather than the fields, and VisitChildren walks them and then every
 * annotation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

using V01_00 = gdml.Nodes.V01_00;

namespace gdml.Nodes.V02_00
{
    /// <summary>
    /// Only exists as node for information tags (like author name, group name, etc.).
    /// </summary>
    [Serializable]
    public class DocumentInfo : __Node,
                                IDictionary<string, string>
    {

        // Private members
        #region Private Members

        [GDMLTextElement(0, 1)]
        private string fileId;

        [GDMLTextElement(0, 1)]
        private string fileVersion;

        [GDMLTextElement(0, 1)]
        private string fileRevision;

        /// <summary>
        /// Declared with bounds (1, 1), where the other single text elements use (0, 1).
        /// </summary>
        [GDMLTextElement(1, 1)]
        private string keyNode;

        [GDMLElement(0, 1)]
        private Application application;

        [GDMLTextElement(0, 1)]
        private string title;

        [GDMLTextElement(0, 1)]
        private string summary;

        [GDMLTextElement(0, 1)]
        private string publisher;

        [GDMLTextElement(0, 1)]
        private string copyright;

        /// <summary>
        /// The format writes date, a literal 'T', time to the second and the UTC offset such as
        /// +01:00; the same format is used for modified and encrypted.
        /// </summary>
        [GDMLTextElement(0, 1, Format = "yyyy-MM-dd'T'HH:mm:sszzz")]
        private DateTime? created;

        [GDMLElement(0, 1)]
        private CreatedBy createdBy;

        [GDMLTextElement(0, 1, Format = "yyyy-MM-dd'T'HH:mm:sszzz")]
        private DateTime? modified;

        [GDMLElement(0, 1)]
        private ModifiedBy modifiedBy;

        [GDMLTextElement(0, 1, Format = "yyyy-MM-dd'T'HH:mm:sszzz")]
        private DateTime? encrypted;

        [GDMLElement(0, 1)]
        private EncryptedBy encryptedBy;

        [GDMLTextElement(0, 1)]
        private string thumbnail;

        [GDMLElement(0, 1)]
        private DefaultView defaultView;

        /// <summary>
        /// Unbounded list of plain strings; they are not nodes, so VisitChildren does not visit
        /// them.
        /// </summary>
        [GDMLTextElement(0, UInt32.MaxValue)]
        private ObservableCollection<string> keyword;

        /// <summary>
        /// Backing store for every IDictionary and ICollection member below.
        /// </summary>
        [GDMLElement(0, UInt32.MaxValue)]
        private ObservableCollection<V01_00.Annotation> annotations;

        #endregion


        // Constructors, IDispose etc...
        #region Constructors, IDispose and Factories

        public DocumentInfo() : base()
        {
            this.fileId = null;
            this.fileVersion = null;
            this.keyNode = null;
            // Element-typed children are assigned through their properties so the assignment goes
            // through SetElement rather than writing the field directly.
            this.Application = null;
            this.title = null;
            this.summary = null;
            this.publisher = null;
            this.copyright = null;
            this.created = null;
            this.CreatedBy = null;
            this.modified = null;
            this.ModifiedBy = null;
            this.encrypted = null;
            this.EncryptedBy = null;
            this.thumbnail = null;
            this.DefaultView = null;
            // Both collections start empty rather than null; the dictionary members and
            // VisitChildren dereference annotations with no null check.
            this.Keyword = new ObservableCollection<string>();
            this.Annotations = new ObservableCollection<V01_00.Annotation>();
        }

        #endregion


        // Node overrides
        #region Node Overrides

        public override object Clone()
        {
            DocumentInfo info = base.Clone() as DocumentInfo;
            // A base clone that is not a DocumentInfo is turned into an exception here instead of
            // failing on the first assignment below.
            if (info == null)
                throw new NullReferenceException();
            info.fileId = this.fileId;
            info.fileVersion = this.fileVersion;
            info.fileRevision = this.fileRevision;
            info.keyNode = keyNode;
            // Child elements are copied with SafeClone and assigned through the properties, as in
            // the constructor.
            info.Application = SafeClone(this.application);
            info.title = this.title;
            info.summary = this.summary;
            info.publisher = this.publisher;
            info.copyright = this.copyright;
            info.created = this.created;
            info.CreatedBy = SafeClone(this.createdBy);
            info.modified = this.modified;
            info.ModifiedBy = SafeClone(this.modifiedBy);
            info.EncryptedBy = SafeClone(this.encryptedBy);
            info.thumbnail = this.thumbnail;
            info.DefaultView = SafeClone(this.defaultView);
            // New ObservableCollection instances are built from ListClone results, so the clone
            // never shares a collection object with the source.
            info.Keyword = new ObservableCollection<string>(ListClone(this.keyword));
            info.Annotations = new ObservableCollection<V01_00.Annotation>(ListClone(this.annotations));
            return info;
        }

        #endregion


        // __AcceptBase overrides
        #region __AcceptsBase Overrides

        public override GdmlVersion GdmlVersion
        {
            get 
            { 
                return IO.GdmlVersion.V02_00; 
            }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitDocumentInfo(this);
        }

        /// <summary>
        /// Order: base children first, then each non-null element child, then every annotation in
        /// list order.
        /// </summary>
        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            this.Application?.Accept(v);
            this.CreatedBy?.Accept(v);
            this.ModifiedBy?.Accept(v);
            this.EncryptedBy?.Accept(v);
            this.DefaultView?.Accept(v);
            foreach (V01_00.Annotation a in this.annotations)
                a.Accept(v);
        }

        #endregion


        // Properties
        #region Classical Properties

        public string FileId
        {
            get { return this.fileId; }
            set { this.fileId = value; }
        }

        public string FileVersion
        {
            get { return this.fileVersion; }
            set { this.fileVersion = value; }
        }

        public string FileRevision
        {
            get { return this.fileRevision; }
            set { this.fileRevision = value; }
        }

        public string KeyNode
        {
            get { return this.keyNode; }
            set { this.keyNode = value; }
        }

        public Application Application
        {
            get { return this.application; }
            set { this.SetElement(ref this.application, value); }
        }
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string Summary
        {
            get { return this.summary; }
            set { this.summary = value; }
        }

        public string Publisher
        {
            get { return this.publisher; }
            set { this.publisher = value; }
        }

        public string Copyright
        {
            get { return this.copyright; }
            set { this.copyright = value; }
        }

        public DateTime? Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        public CreatedBy CreatedBy
        {
            get { return this.createdBy; }
            set { this.SetElement(ref this.createdBy, value); }
        }

        public DateTime? Modified
        {
            get { return this.modified; }
            set { this.modified = value; }
        }

        public ModifiedBy ModifiedBy
        {
            get { return this.modifiedBy; }
            set { this.SetElement(ref this.modifiedBy, value); }
        }

        public DateTime? Encrypted
        {
            get { return this.encrypted; }
            set { this.encrypted = value; }
        }

        public EncryptedBy EncryptedBy
        {
            get { return this.encryptedBy; }
            set { this.SetElement(ref this.encryptedBy, value); }
        }

        public string Thumbnail
        {
            get { return this.thumbnail; }
            set { this.thumbnail = value; }
        }

        public DefaultView DefaultView
        {
            get { return this.defaultView; }
            set { this.SetElement(ref this.defaultView, value); }
        }

        public ObservableCollection<string> Keyword
        {
            get { return this.keyword; }
            set { this.keyword = value; }
        }

        public ObservableCollection<V01_00.Annotation> Annotations
        {
            get { return this.annotations; }
            // The setter is internal and goes through SetElementCollection; outside code changes
            // annotations through the collection or the dictionary members.
            internal set { this.SetElementCollection(ref this.annotations, value); }
        }
        #endregion


        // IDictionary members
        #region IDictionary<string, string> members

        public string this[string key]
        {
            get
            {
                // A missing key throws KeyNotFoundException, as IDictionary requires; with several
                // annotations of the same name, the first one wins.
                V01_00.Annotation ann = annotations.FirstOrDefault(_ann => _ann.AnnotationName == key);
                if (ann == null)
                    throw new KeyNotFoundException();
                else
                    return ann.Text;
            }

            // A null value removes the matching annotation, if there is one. Otherwise the text of
            // an existing annotation is overwritten or a new annotation is appended. For example,
            // this["a"] = "x" adds ("a", "x") when none exists, and a later this["a"] = null
            // removes it.
            set
            {
                V01_00.Annotation ann = annotations.FirstOrDefault(_ann => _ann.AnnotationName == key);
                if (value == null)
                {
                    if (ann != null)
                        annotations.Remove(ann);
                }
                else
                {
                    if (ann == null)
                        annotations.Add(new V01_00.Annotation(key, value));
                    else
                        ann.Text = value;
                }
            }
        }

        /// <summary>
        /// Rejects a null key and a name that is already present, so annotations added here never
        /// duplicate a name; the new annotation goes to the end of the list.
        /// </summary>
        public void Add(string key, string value)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            if (ContainsKey(key))
                throw new ArgumentException("Key already existing in dictionary!", "key");
            annotations.Add(new V01_00.Annotation(key, value));
        }

        public bool ContainsKey(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            return annotations.FirstOrDefault(ann => ann.AnnotationName == key) != null;
        }

        /// <summary>
        /// Returns a new list built at call time in annotation order, so later changes to
        /// annotations are not reflected in it; Values does the same.
        /// </summary>
        public ICollection<string> Keys
        {
            get { return (from ann in annotations select ann.AnnotationName).ToList(); }
        }

        /// <summary>
        /// Removes only the first annotation with that name and reports whether one was found.
        /// </summary>
        public bool Remove(string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            V01_00.Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
            if (ann == null)
                return false;
            annotations.Remove(ann);
            return true;
        }

        /// <summary>
        /// A miss sets value to null and returns false instead of throwing.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            V01_00.Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
            if (ann == null)
            {
                value = null;
                return false;
            }
            else
            {
                value = ann.Text;
                return true;
            }
        }

        public ICollection<string> Values
        {
            get { return (from ann in annotations select ann.Text).ToList(); }
        }

        #endregion


        // ICollection<KVP<string, string>> members
        #region ICollection<KeyValuePair<string, string>> members

        void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> item)
        {
            // Same uniqueness rule as Add(key, value), but the error names the parameter "item".
            if (ContainsKey(item.Key))
                throw new ArgumentException("Key already existing in dictionary!", "item");
            annotations.Add(new V01_00.Annotation(item.Key, item.Value));
        }

        public void Clear()
        {
            annotations.Clear();
        }

        /// <summary>
        /// True only when an annotation with that name exists and its text equals the pair's value
        /// by string ==; a matching name with different text gives false.
        /// </summary>
        bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item)
        {
            var ann = annotations.FirstOrDefault(_ann => _ann.AnnotationName == item.Key);
            return ann == null ? false : ann.Text == item.Value;
        }

        /// <summary>
        /// Writes one pair per annotation at arrayIndex, arrayIndex + 1, and so on; an array too
        /// short for Count entries throws from the array access after the earlier slots are filled.
        /// </summary>
        void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            for (int i = 0; i < annotations.Count; i++)
                array[arrayIndex + i] = new KeyValuePair<string, string>(annotations[i].AnnotationName, annotations[i].Text);
        }

        public int Count
        {
            get { return annotations.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes the annotation only when both name and text match; a name match with a different
        /// text leaves the list unchanged.
        /// </summary>
        bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> item)
        {
            V01_00.Annotation ann = annotations.FirstOrDefault(_ann => _ann.AnnotationName == item.Key);
            if (ann == null)
                return false;
            if (ann.Text == item.Value)
                return annotations.Remove(ann);
            return false;
        }

        #endregion


        // IEnumerable<KVP<string, string>> members
        #region IEnumerable<KeyValuePair<string, string>> members

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Pairs are produced lazily while iterating annotations, so changing the annotations
            // during enumeration makes the underlying enumerator throw.
            foreach (V01_00.Annotation ann in annotations)
                yield return new KeyValuePair<string, string>(ann.AnnotationName, ann.Text);
            yield break;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion

    }
}
