/*
 * Version 2.0 interchangeable component that prohibits the componentName attribute and folds the
 * component name into the component file path instead. After the base conversion copies the 1.0
 * data, FillMembersFrom rebuilds ComponentFile as a shared-library path.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.IO;
    using BinarySpaces.SimNCApiBasics;
    using BinarySpaces.SimNCControllerApi;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    [GDMLAttributeOverride("componentName", Use = Use.Prohibited)]
    public class InterchangeableComponent: V01_00.InterchangeableComponent
    {
        public InterchangeableComponent()
        {
        }

        public override object Clone() => base.Clone() as InterchangeableComponent;

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            base.FillMembersFrom(node, useVersion);
            // Read through base because this class's ComponentName override returns null.
            var componentName = base.ComponentName;
            var componentFile = this.ComponentFile ?? "";
            // With no component name, ComponentFile is set to null and nothing else is built.
            if (String.IsNullOrEmpty(componentName))
            {
                this.ComponentFile = null;
                return;
            }
            if (String.IsNullOrEmpty(componentFile))
            {
                this.ComponentFile = "";
            }
            else
            {
                // A non-empty file gets the "%(BS_NC_EXTENSION_PATH)/" prefix. Example: name "X"
                // and file "dir/c.xml" give "%(BS_NC_EXTENSION_PATH)/dir/c", and then ".../dir/c",
                // the platform separator and "libComponentX.so". An empty file gives just
                // "libComponentX.so".
                this.ComponentFile = "%" + "(BS_NC_EXTENSION_PATH)" + "/";
            }
            this.ComponentFile = Path.Combine(this.ComponentFile, Path.ChangeExtension(componentFile, null));
            this.ComponentFile = Path.Combine(this.ComponentFile, "libComponent" + componentName) + ".so";
        }

        /// <summary>
        /// Adds itself to a visitor.
        /// </summary>
        /// <param name="v">The visitor.</param>
        public override void Accept(VisitorBase v) => v.VisitInterchangeableComponent(this);

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);
        }

        /// <summary>
        /// Deleted in newer version of gdml.
        /// </summary>
        [Obsolete]
        public override string ComponentName
        {
            // The getter returns null and the setter ignores its value.
            get => null;
            set
            {
            }
        }
    }
}
