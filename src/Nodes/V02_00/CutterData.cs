/*
 * Describes a cutter by tool type and technology type, plus two lists of version 1.0 child nodes:
 * correction data and technology data. The enum fields are copied directly. The lists go through
 * internal setters, so SetElementCollection handles them. Clone rebuilds both lists from item
 * clones. FillMembersFrom copies the enums from another node and converts its list items to the
 * requested version. VisitChildren visits all correction entries before any technology entries.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Nodes.V01_00;
    using gdml.Visitors;
    using System;
    using System.Collections.ObjectModel;

    [Serializable]
    public class CutterData : __Node
    {
        /// <summary>
        /// The attribute default is MILLTOOL, the same value the constructor assigns.
        /// </summary>
        [GDMLAttribute(ToolType.MILLTOOL)]
        private ToolType cutterType;
        /// <summary>
        /// The attribute default is UNKNOWN, while the constructor starts new instances at MILLING.
        /// </summary>
        [GDMLAttribute(TechnologyType.UNKNOWN)]
        private TechnologyType technologyType;
        /// <summary>
        /// The element types are fully qualified because inside this class the bare names CorrData
        /// and TechnologyData refer to the properties.
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<gdml.Nodes.V01_00.CorrData> corrData;
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<gdml.Nodes.V01_00.TechnologyData> technologyData;

        public CutterData()
        {
            this.cutterType = ToolType.MILLTOOL;
            this.technologyType = TechnologyType.MILLING;
            this.CorrData = new ObservableCollection<gdml.Nodes.V01_00.CorrData>();
            this.TechnologyData = new ObservableCollection<gdml.Nodes.V01_00.TechnologyData>();
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCutterData(this);
        }

        public override object Clone()
        {
            CutterData data = base.Clone() as CutterData;
            data.cutterType = this.cutterType;
            data.technologyType = this.technologyType;
            // Each list becomes a new collection of cloned items, so editing the copy's lists or
            // entries leaves this node unchanged.
            data.CorrData = new ObservableCollection<gdml.Nodes.V01_00.CorrData>(__Node.ListClone<gdml.Nodes.V01_00.CorrData>(this.corrData));
            data.TechnologyData = new ObservableCollection<gdml.Nodes.V01_00.TechnologyData>(__Node.ListClone<gdml.Nodes.V01_00.TechnologyData>(this.technologyData));
            return data;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            CutterData other = node as CutterData;
            this.cutterType = other.cutterType;
            this.technologyType = other.technologyType;
            // Only the lists need converting for the requested version. The enum values are copied
            // as they are.
            this.CorrData = __Node.ConvertList<gdml.Nodes.V01_00.CorrData>(useVersion, other.CorrData);
            this.TechnologyData = __Node.ConvertList<gdml.Nodes.V01_00.TechnologyData>(useVersion, other.TechnologyData);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            // All corrections are visited before any technology data, so a visitor sees the two
            // groups in that fixed order.
            foreach (gdml.Nodes.V01_00.CorrData correction in this.corrData)
            {
                correction.Accept(v);
            }
            foreach (gdml.Nodes.V01_00.TechnologyData technology in this.technologyData)
            {
                technology.Accept(v);
            }
        }

        public ToolType CutterType
        {
            get
            {
                return this.cutterType;
            }
            set
            {
                this.cutterType = value;
            }
        }

        public TechnologyType TechnologyType
        {
            get
            {
                return this.technologyType;
            }
            set
            {
                this.technologyType = value;
            }
        }

        public ObservableCollection<gdml.Nodes.V01_00.CorrData> CorrData
        {
            get
            {
                return this.corrData;
            }
            // The setter is internal, so outside code edits the list contents but cannot replace
            // the list reference.
            internal set
            {
                base.SetElementCollection<gdml.Nodes.V01_00.CorrData>(ref this.corrData, value);
            }
        }

        public ObservableCollection<gdml.Nodes.V01_00.TechnologyData> TechnologyData
        {
            get
            {
                return this.technologyData;
            }
            internal set
            {
                base.SetElementCollection<gdml.Nodes.V01_00.TechnologyData>(ref this.technologyData, value);
            }
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V02_00;
            }
        }
    }
}
