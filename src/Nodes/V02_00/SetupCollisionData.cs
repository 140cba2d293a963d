/*
 * Names two nodes by string and an obstacle type as one collision setup entry, reported as a
 * version 2.0 GDML node. Both names are required attributes but start null in a new instance,
 * since neither the constructor nor the setters assign or check them. The obstacle type starts at
 * REMOVE, matching its attribute default. Clone copies all three values onto the base clone.
 */
namespace gdml.Nodes.V02_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Nodes;
    using gdml.Visitors;
    using System;

    [Serializable]
    public class SetupCollisionData : __Node
    {
        /// <summary>
        /// The attribute default is REMOVE, the same value the constructor assigns.
        /// </summary>
        [GDMLAttribute(ObstacleType.REMOVE)]
        private ObstacleType obstacleType;
        [GDMLAttribute(Use=Use.Required)]
        private string firstNodeName;
        [GDMLAttribute(Use=Use.Required)]
        private string secondNodeName;

        public SetupCollisionData()
        {
            this.obstacleType = ObstacleType.REMOVE;
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitSetupCollisionData(this);
        }

        public override object Clone()
        {
            SetupCollisionData data = base.Clone() as SetupCollisionData;
            if (data == null)
            {
                throw new InvalidCastException();
            }
            // An enum and two immutable strings need only plain assignment for the copy to be
            // independent.
            data.obstacleType = this.obstacleType;
            data.firstNodeName = this.firstNodeName;
            data.secondNodeName = this.secondNodeName;
            return data;
        }

        public ObstacleType ObstacleType
        {
            get
            {
                return this.obstacleType;
            }
            set
            {
                this.obstacleType = value;
            }
        }

        public string FirstNodeName
        {
            get
            {
                return this.firstNodeName;
            }
            // Stores any value unchanged, including null or empty.
            set
            {
                this.firstNodeName = value;
            }
        }

        public string SecondNodeName
        {
            get
            {
                return this.secondNodeName;
            }
            set
            {
                this.secondNodeName = value;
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
