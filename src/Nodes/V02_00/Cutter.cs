/*
 * A GDML version 2.0 group node that holds one cutter-data element and a list of mountings, each
 * carrying a name and a text. Clone copies the cutter data with AlwaysClone and the mountings with
 * ListClone. FillMembersFrom converts both from another Cutter to a requested version and then
 * lets the base class fill its own members. Visitors reach the node through VisitCutter and its
 * children through VisitChildren. TryGetMounting searches the list by name.
 */
using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;
using gdml.Nodes.V01_00;
using gdml.Visitors;


namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class Cutter : _Group, _ChildNode, ICloneable, IAccepting, _Cutter
    {

        [GDMLElement(1, 1)]
        protected CutterData cutterData;



        [GDMLElement(0, uint.MaxValue)] private ObservableCollection<Mounting> mountings;



        /// <summary>
        /// Both members are assigned through their property setters, so they pass through
        /// SetElement and SetElementCollection rather than being written directly to the fields.
        /// </summary>
        public Cutter()
        {

            CutterData = new CutterData();
            Mountings = new ObservableCollection<Mounting>();
        }

       

        public override object Clone()
        {
            var that = base.Clone() as Cutter;
            that.CutterData = AlwaysClone(cutterData);
            // The copy gets its own ObservableCollection, so adding or removing mountings on the
            // clone leaves this node's list unchanged.
            that.Mountings = new ObservableCollection<Mounting>(ListClone(mountings));
            return that;
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // The source must be a Cutter because that is dereferenced unchecked; members are
            // converted to useVersion before the base fill runs.
            var that = node as Cutter;
            this.CutterData = Convert(useVersion, that.CutterData);
            this.Mountings = ConvertList<Mounting>(useVersion, that.Mountings);

            base.FillMembersFrom(node, useVersion);
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCutter(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
            if (cutterData != null) cutterData.Accept(v);

            // Each mounting is visited without a null check, so no item may be null; the
            // cutter data is visited first.
            foreach (var mounting in mountings)
                mounting.Accept(v);
        }

        public CutterData CutterData
        {
            get { return cutterData; }
            set { SetElement(ref cutterData, value); }
        }

     

        public ObservableCollection<Mounting> Mountings
        {
            get { return mountings; }
            // The setter is internal, so code outside the assembly can change the list's contents
            // but cannot replace the collection.
            internal set { SetElementCollection(ref mountings, value); }
        }


        /// <summary>
        /// The search is linear and uses string ==, which is ordinal and case-sensitive. With
        /// mountings named "A", "B", "A", looking up "A" returns the first one's text. When nothing
        /// matches, text is null and the result is false.
        /// </summary>
        public bool TryGetMounting(string mountingName, out string text)
        {
            foreach (var item in mountings)
            {
                if (item.MountingName == mountingName)
                {
                    text = item.Text;
                    return true;
                }
            }

            text = null;
            return false;
        }


    }
}
