/*
 * The header block of a version 2.00 document, holding an optional id, security entries, four
 * optional info sections and a list of annotations. Clone copies every section and rebuilds both
 * lists. Visitors see the security entries, then the document, machine, controller and component
 * sections, then the annotations. The class also acts as a string dictionary over the annotations,
 * where each key is an annotation name and each value its text. Every dictionary operation
 * searches the annotation list linearly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V01_00;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class GdmlInfo : __Node, IDictionary<string, string>
    {
        // ctors ...

        public GdmlInfo()
        {
            id = null;
            // Both collections start empty rather than null, because VisitChildren and the
            // dictionary members enumerate them without null checks.
            DpSecurity = new ObservableCollection<DpSecurity>();
            DocumentInfo = null;
            MachineInfo = null;
            ControllerInfo = null;
            ComponentInfo = null;
            Annotations = new ObservableCollection<Annotation>();
        }

        // overrides

        public override object Clone()
        {
            GdmlInfo n = base.Clone() as GdmlInfo;
            if (n == null) throw new InvalidCastException();
            n.Id = Id;
            // Each collection in the clone is a new ObservableCollection filled from ListClone, so
            // the clone never shares a collection object with the source.
            n.DpSecurity = new ObservableCollection<DpSecurity>(ListClone(dpSecurity));
            n.DocumentInfo = SafeClone(documentInfo);
            n.MachineInfo = SafeClone(machineInfo);
            n.ControllerInfo = SafeClone(controllerInfo);
            n.ComponentInfo = SafeClone(componentInfo);
            n.Annotations = new ObservableCollection<Annotation>(ListClone(annotations));
            return n;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v) => v.VisitGdmlInfo(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            foreach (DpSecurity dp in dpSecurity) dp.Accept(v);
            documentInfo?.Accept(v);
            machineInfo?.Accept(v);
            controllerInfo?.Accept(v);
            componentInfo?.Accept(v);
            foreach (Annotation an in annotations) an.Accept(v);
        }

        // properties ...

        [GDMLAttribute(Use = Use.Optional)]
        private string id;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<DpSecurity> dpSecurity;

        [GDMLElement(0, 1)]
        private DocumentInfo documentInfo;

        [GDMLElement(0, 1)]
        private MachineInfo machineInfo;

        [GDMLElement(0, 1)]
        private ControllerInfo controllerInfo;

        [GDMLElement(0, 1)]
        private ComponentInfo componentInfo;

        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<Annotation> annotations;

        /// <summary>The identifier of the software that created this document.</summary>
        public string Id { get => id; set => id = value; }

        /// <summary>Other security settings.</summary>
        [GDMLChildren]
        public ObservableCollection<DpSecurity> DpSecurity
        {
            get => dpSecurity;
            internal set => SetAbstractElementCollection(ref dpSecurity, value);
        }

        /// <summary>Information about this document.</summary>
        public DocumentInfo DocumentInfo { get => documentInfo; set => SetElement(ref documentInfo, value); }
        /// <summary>
        /// Each Make method returns the existing section, or creates, attaches and returns a new
        /// empty one, using the node that SetElement returns.
        /// </summary>
        public DocumentInfo MakeDocumentInfo() => documentInfo ?? SetElement(ref documentInfo, new DocumentInfo());

        /// <summary>Information about the controller that created this document.</summary>
        public MachineInfo MachineInfo { get => machineInfo; set => SetElement(ref machineInfo, value); }
        public MachineInfo MakeMachineInfo() => machineInfo ?? SetElement(ref machineInfo, new MachineInfo());

        /// <summary>Internal information about the controller that created this document.</summary>
        public ControllerInfo ControllerInfo { get => controllerInfo; set => SetElement(ref controllerInfo, value); }
        public ControllerInfo MakeControllerInfo() => controllerInfo ?? SetElement(ref controllerInfo, new ControllerInfo());

        /// <summary>Information about the components inside the document.</summary>
        public ComponentInfo ComponentInfo { get => componentInfo; set => SetElement(ref componentInfo, value); }
        public ComponentInfo MakeComponentInfo() => componentInfo ?? SetElement(ref componentInfo, new ComponentInfo());

        /// <summary>Additional data stored in the document.</summary>
        public ObservableCollection<Annotation> Annotations { get => annotations; internal set => SetElementCollection(ref annotations, value); }

        // IDictionary implementation ...

        public string this[string key]
        {
            get
            {
                // Only the first annotation with a matching name is used, so any later annotation
                // with the same name is invisible to lookups. A missing key throws
                // KeyNotFoundException, as a Dictionary would.
                Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
                return ann == null ? throw new KeyNotFoundException() : ann.Text;
            }
            set
            {
                Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
                // Assigning null removes the first matching annotation instead of storing null
                // text. Assigning a value updates that annotation or appends a new one. For
                // example, this["a"] = "1" on an empty list adds one annotation, and this["a"] =
                // null removes it again.
                if (value == null)
                {
                    if (ann != null) annotations.Remove(ann);
                }
                else
                {
                    if (ann == null) annotations.Add(new Annotation(key, value));
                    else ann.Text = value;
                }
            }
        }
        public void Add(string key, string value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            // Duplicate names are rejected here, although the Annotations collection itself can
            // still receive repeated names directly.
            if (ContainsKey(key)) throw new ArgumentException($"An element with the key \"{key}\" already exists in the dictionary.", nameof(key));
            annotations.Add(new Annotation(key, value));
        }
        public bool ContainsKey(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            return annotations.FirstOrDefault(ann => ann.AnnotationName == key) != null;
        }
        /// <summary>
        /// Keys and Values build new lists on each call, so later changes to the annotations do not
        /// show up in a list already returned.
        /// </summary>
        public ICollection<string> Keys => annotations.Select(ann => ann.AnnotationName).ToList();
        public bool Remove(string key)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
            if (ann == null) return false;
            _ = annotations.Remove(ann);
            return true;
        }
        public bool TryGetValue(string key, out string value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == key);
            if (ann == null) { value = null; return false; }
            value = ann.Text;
            return true;
        }
        public ICollection<string> Values => annotations.Select(ann => ann.Text).ToList();
        void ICollection<KeyValuePair<string, string>>.Add(KeyValuePair<string, string> item)
        {
            // There is no separate null check on this path, but ContainsKey throws
            // ArgumentNullException for a null key before anything is added.
            if (ContainsKey(item.Key)) throw new ArgumentException($"An element with the key \"{item.Key}\" already exists in the dictionary.", nameof(item.Key));
            annotations.Add(new Annotation(item.Key, item.Value));
        }
        public void Clear() => annotations.Clear();
        bool ICollection<KeyValuePair<string, string>>.Contains(KeyValuePair<string, string> item)
        {
            Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == item.Key);
            // A pair matches only when the first annotation with that name has exactly the same
            // text.
            return ann == null ? false : ann.Text == item.Value;
        }
        void ICollection<KeyValuePair<string, string>>.CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
        {
            // The array must have room for Count entries starting at arrayIndex, otherwise the
            // array indexing throws partway through the copy.
            for (int i = 0; i < annotations.Count; i++)
                array[arrayIndex + i] = new KeyValuePair<string, string>(annotations[i].AnnotationName, annotations[i].Text);
        }
        public int Count => annotations.Count;
        public bool IsReadOnly => false;
        bool ICollection<KeyValuePair<string, string>>.Remove(KeyValuePair<string, string> item)
        {
            Annotation ann = annotations.FirstOrDefault(a => a.AnnotationName == item.Key);
            if (ann != null && ann.Text == item.Value)
            {
                annotations.Remove(ann);
                return true;
            }
            return false;
        }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            // Pairs are produced lazily in list order, so changing the annotations during
            // enumeration makes the underlying collection enumerator throw.
            foreach (Annotation ann in annotations) yield return new KeyValuePair<string, string>(ann.AnnotationName, ann.Text);
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
