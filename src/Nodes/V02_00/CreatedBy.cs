using System;

using gdml.Attributes;
using gdml.Visitors;
using gdml.IO;

namespace gdml.Nodes.V02_00
{
    /// <summary>
    /// XML Element node for tag "CreatedBy" (optional, inner elements are strings) in a project's document info.
    /// Describes the application that created this project file.
    /// </summary>
    [System.Serializable]
    public class CreatedBy : _By
    {
        
        #region Constructors, IDispose and Factories

        /// <summary>
        /// All fields and behaviour come from _By; this class only fixes the visitor callback and
        /// the version.
        /// </summary>
        public CreatedBy() : base(){}

        #endregion


        #region Node overrides

        public override object Clone()
        {
            // Relies on _By.Clone returning a CreatedBy instance.
            return base.Clone() as CreatedBy;
        }
        #endregion


        #region AcceptsBase overrides
        public override GdmlVersion GdmlVersion
        {
            get { return GdmlVersion.V02_00; }
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCreatedBy(this);
        }
        #endregion

    }
}
