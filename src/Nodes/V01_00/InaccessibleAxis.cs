/*
 * Models a V01_00 inaccessible-axis entry whose only content is an axis name, held as the
 * element's inner text rather than as an attribute. Clone and FillMembersFrom copy that string,
 * and Accept dispatches to VisitInaccessibleAxis.
 */
using gdml.Attributes;
using gdml.IO;
using System;
using gdml.Nodes.V02_00;
using System.ComponentModel.Design.Serialization;
using gdml.Visitors;
using System.Runtime.CompilerServices;

namespace gdml.Nodes.V01_00
{
    [Serializable]
    public class InaccessibleAxis : __Node
    {
        ///<summary>
        ///<para>Inner Text</para>
        ///</summary>
        [GDMLInnerText()]
        private string axisName;

        public InaccessibleAxis () : base()
        {
            // Starts with no name; the setter accepts null as well.
            axisName = null;
        }

        public override object Clone()
        {
            var c = (InaccessibleAxis)base.Clone();
            {
                c.axisName = axisName;
            }
            return c;
        }

        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V01_00; }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be an InaccessibleAxis; another type leaves c null and reading c.axisName
            // throws NullReferenceException.
            var c = node as InaccessibleAxis;
            {
                axisName = c.axisName;
            }
            base.FillMembersFrom(node, useVersion);
        }
        public override void Accept(VisitorBase v)
        {
            v.VisitInaccessibleAxis(this);
        }

        ///<summary>
        ///<para>Имя оси</para>
        ///</summary>
        public string AxisName
        {
            get { return axisName; }
            set { axisName = value; }
        }
    }
}
