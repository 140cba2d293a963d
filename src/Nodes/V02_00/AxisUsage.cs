/*
 * Holds one axis-usage entry of a version 2.00 GDML document. The entry has a required component
 * name and a required usage mode, both stored in GDML attribute fields. Clone and FillMembersFrom
 * copy these fields during version conversion, and visitors receive the entry through
 * Kin_VisitAxisUsage.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class AxisUsage : __Node
    {
        [GDMLAttribute(Use = Use.Required)]
        private string componentName;

        [GDMLAttribute(Use = Use.Required)]
        private UsageMode usageMode;

        public AxisUsage() : base()
        {
            // The defaults give a non-null name and the STANDARD mode, so a freshly built node
            // already has a value for both required attributes.
            componentName = "";
            usageMode = UsageMode.STANDARD;
        }

        public override object Clone()
        {
            AxisUsage axisUsage = base.Clone() as AxisUsage;
            // Clone relies on the base clone returning an AxisUsage, and any other result is
            // rejected.
            if (axisUsage == null) throw new InvalidCastException();
            axisUsage.componentName = componentName;
            axisUsage.usageMode = usageMode;
            return axisUsage;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion newVersion)
        {
            AxisUsage axisUsage = node as AxisUsage;
            componentName = axisUsage.componentName;            
            usageMode = axisUsage.usageMode;
            // The node's own two fields are copied from the source first, and then the base class
            // fills its members from the same node.
            base.FillMembersFrom(node, newVersion);
        }

        public override void Accept(VisitorBase v) => v.Kin_VisitAxisUsage(this);

        public string ComponentName { get => componentName; set => componentName = value; }
        public UsageMode UsageMode { get => usageMode; set => usageMode = value; }

    }
}
