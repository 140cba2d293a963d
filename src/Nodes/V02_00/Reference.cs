/*
 * Version 2.0 reference that prohibits the referencedComponent attribute and builds the component
 * name into ReferencedFile instead. FillMembersFrom runs the base copy first, then rewrites the
 * file as a library path in the same way InterchangeableComponent does.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.IO;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    [GDMLAttributeOverride("referencedComponent", "", Use = Use.Prohibited)]
    public class Reference: V01_00.Reference
    {
        public Reference()
        {
        }

        public override object Clone() => base.Clone() as Reference;

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
            // Read through base because the override below returns null.
            var referencedComponent = base.ReferencedComponent;
            var referencedFile = this.ReferencedFile ?? "";
            // With no component name, ReferencedFile is cleared to null and the method stops.
            if (String.IsNullOrEmpty(referencedComponent))
            {
                this.ReferencedFile = null;
                return;
            }
            if (String.IsNullOrEmpty(referencedFile))
            {
                this.ReferencedFile = "";
            }
            else
            {
                this.ReferencedFile = "%" + "(BS_NC_EXTENSION_PATH)" + "/";
            }
            // Example: component "R" and file "a/b.gdml" give "%(BS_NC_EXTENSION_PATH)/a/b", and
            // then that path, the platform separator and "libComponentR.so".
            this.ReferencedFile = Path.Combine(this.ReferencedFile, Path.ChangeExtension(referencedFile, null));
            this.ReferencedFile = Path.Combine(this.ReferencedFile, "libComponent" + referencedComponent) + ".so";
        }

        [Obsolete]
        public override string ReferencedComponent
        {
            get => null;
            set {}
        }
    }
}
