/*
 * Holds V01_00 kinematic settings: one solution selection rules element, any number of V02_00 axis
 * usage and coordinate mapping elements, and optional V02_00 start and end kinematics references.
 * Clone, FillMembersFrom and VisitChildren walk these five members in the same order. Writing is
 * custom: WriteNode drops a rules element that holds no rules and then raises WriteDefault with
 * the writer and saver, and this class itself writes no XML.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using System.Xml;
using gdml.Nodes.V02_00;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class AdditionalSettings : __Node, ICustomXMLWrite
    {
        [GDMLElement(MinOccurrence = 1, MaxOccurrence = 8)]
        private SolutionSelectionRules solutionSelectionRules = default(SolutionSelectionRules);

        [GDMLElement(MinOccurrence = 0, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<gdml.Nodes.V02_00.AxisUsage> axisUsage = default(ObservableCollection<gdml.Nodes.V02_00.AxisUsage>);

        [GDMLElement(MinOccurrence = 0, MaxOccurrence = uint.MaxValue)]
        private ObservableCollection<gdml.Nodes.V02_00.CoordinateMapping> coordinateMapping = default(ObservableCollection<gdml.Nodes.V02_00.CoordinateMapping>);

        [GDMLElement(MinOccurrence = 0, MaxOccurrence = 1)]
        private gdml.Nodes.V02_00.KinematicsStartReference kinematicsStartReference = default(gdml.Nodes.V02_00.KinematicsStartReference);

        [GDMLElement(MinOccurrence = 0, MaxOccurrence = 1)]
        private gdml.Nodes.V02_00.KinematicsEndReference kinematicsEndReference = default(gdml.Nodes.V02_00.KinematicsEndReference);

        public AdditionalSettings () : base()
        {
            // The single elements start as null and the two collections as empty lists; the
            // collections must not be null because VisitChildren and Clone iterate them directly.
            SolutionSelectionRules = null;
            AxisUsage = new ObservableCollection<gdml.Nodes.V02_00.AxisUsage>();
            CoordinateMapping = new ObservableCollection<gdml.Nodes.V02_00.CoordinateMapping>();
            SetElement<gdml.Nodes.V02_00.KinematicsStartReference>(ref kinematicsStartReference, null);
            SetElement<gdml.Nodes.V02_00.KinematicsEndReference>(ref kinematicsEndReference, null);
        }

        public override object Clone()
        {
            var c = (AdditionalSettings)base.Clone();
            {
                // Single elements can be null and go through SafeClone, while each collection is
                // rebuilt as a new ObservableCollection filled from ListClone, so adding to or
                // removing from the copy's lists leaves this node's lists unchanged.
                c.solutionSelectionRules = SafeClone<SolutionSelectionRules>(solutionSelectionRules);
                c.AxisUsage = new ObservableCollection<gdml.Nodes.V02_00.AxisUsage>(ListClone<gdml.Nodes.V02_00.AxisUsage>(axisUsage));
                c.CoordinateMapping = new ObservableCollection<gdml.Nodes.V02_00.CoordinateMapping>(ListClone<gdml.Nodes.V02_00.CoordinateMapping>(coordinateMapping));
                c.KinematicsStartReference = SafeClone<gdml.Nodes.V02_00.KinematicsStartReference>(kinematicsStartReference);
                c.KinematicsEndReference = SafeClone<gdml.Nodes.V02_00.KinematicsEndReference>(kinematicsEndReference);
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be an AdditionalSettings, otherwise source is null and the first member
            // access throws. The first three members are converted to useVersion; the two
            // kinematics references are already V02_00 types and are copied with SafeClone instead
            // of being converted.
            var source = node as AdditionalSettings;
            {
                SolutionSelectionRules = Convert<SolutionSelectionRules>(useVersion, source.SolutionSelectionRules);
                AxisUsage = ConvertList<gdml.Nodes.V02_00.AxisUsage>(useVersion, source.AxisUsage);
                CoordinateMapping = ConvertList<gdml.Nodes.V02_00.CoordinateMapping>(useVersion, source.CoordinateMapping);
                KinematicsStartReference = SafeClone<gdml.Nodes.V02_00.KinematicsStartReference>(source.kinematicsStartReference);
                KinematicsEndReference = SafeClone<gdml.Nodes.V02_00.KinematicsEndReference>(source.kinematicsEndReference);
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.Kin_VisitAdditionalSettings(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Children are visited after the base children in declaration order: rules, axis
            // usages, coordinate mappings, then start and end references, skipping single elements
            // that are null.
            base.VisitChildren(v);
            if (solutionSelectionRules != null) solutionSelectionRules.Accept(v);
            foreach (IAccepting e in axisUsage) e.Accept(v);
            foreach (IAccepting e in coordinateMapping) e.Accept(v);
            if (kinematicsStartReference != null) kinematicsStartReference.Accept(v);
            if (kinematicsEndReference != null) kinematicsEndReference.Accept(v);
        }

        public SolutionSelectionRules SolutionSelectionRules
        {
            get { return solutionSelectionRules; }
            set { SetElement<SolutionSelectionRules>(ref solutionSelectionRules, value); }
        }

        public ObservableCollection<gdml.Nodes.V02_00.AxisUsage> AxisUsage
        { get { return axisUsage; } internal set { SetElementCollection<gdml.Nodes.V02_00.AxisUsage>(ref axisUsage, value); } }

        public ObservableCollection<gdml.Nodes.V02_00.CoordinateMapping> CoordinateMapping
        { get { return coordinateMapping; } internal set { SetElementCollection<gdml.Nodes.V02_00.CoordinateMapping>(ref coordinateMapping, value); } }

        public gdml.Nodes.V02_00.KinematicsStartReference KinematicsStartReference
        {
            get { return kinematicsStartReference; }
            set { SetElement<gdml.Nodes.V02_00.KinematicsStartReference>(ref kinematicsStartReference, value); }
        }

        public gdml.Nodes.V02_00.KinematicsEndReference KinematicsEndReference
        {
            get { return kinematicsEndReference; }
            set { SetElement<gdml.Nodes.V02_00.KinematicsEndReference>(ref kinematicsEndReference, value); }
        }

        public void WriteNode(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            // An element that exists but holds no rules is removed before writing, for example
            // Rules.Count of 0 sets solutionSelectionRules to null; this change stays on the node
            // after saving, and a null element is left as it is.
            if (solutionSelectionRules != null)
            {
                if (solutionSelectionRules.Rules.Count == 0) solutionSelectionRules = null;
            }
            // Output depends entirely on the WriteDefault subscribers; with none subscribed
            // nothing is written.
            OnWriteDefault(xmlWriter, gdmlSaver);
        }

        private EventHandler<WriteDefaultEventArgs> WriteDefaultListeners;
        public event EventHandler<WriteDefaultEventArgs> WriteDefault
        {
            add { WriteDefaultListeners += value; }
            remove { WriteDefaultListeners -= value; }
        }

        protected void OnWriteDefault(XmlWriter xmlWriter, GdmlSaver gdmlSaver)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot turn the call into a null
            // invocation.
            EventHandler<WriteDefaultEventArgs> handler = WriteDefaultListeners;
            if (handler != null) handler(this, new WriteDefaultEventArgs(xmlWriter, gdmlSaver));
        }
    }
}
