/*
 * Holds collision settings for a node: a default obstacle type and two obstacle lists, one named
 * Obstacles and one for permanent collisions. Only the Obstacles field carries a GDMLElement
 * attribute. Clone and FillMembersFrom build fresh collections, by cloning or by version
 * conversion, and pass them through SetAbstractElementCollection. A visitor that reaches this node
 * sees the base children first, then every obstacle, then every permanent collision.
 */
using System;
using System.Collections.ObjectModel;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V01_00
{
    [Serializable()]
    public class CollisionData : __Node
    {
        #region Constructors

        public CollisionData()
            : base()
        {
            // The field is assigned directly. REMOVE is the same value the GDMLAttribute on
            // obstacleType declares as its default.
            this.obstacleType = ObstacleType.REMOVE;
            // Both lists start empty rather than null, so VisitChildren and Clone can enumerate
            // them without null checks.
            this.Obstacles = new ObservableCollection<_Obstacle>();
            this.PermanentCollisions = new ObservableCollection<_Obstacle>();
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// Default ObstacleType for all the material in collisionset.
        /// </summary>
        [GDMLAttribute(ObstacleType.REMOVE)]
        private ObstacleType obstacleType;

        /// <summary>
        /// Holds the fixture parts which should be checked for collision during simulation.
        /// </summary>
        [GDMLElement(0u, uint.MaxValue)]
        private ObservableCollection<_Obstacle> obstacles;

        /// <summary>
        /// Collection that stores all the fixture parts that will initially be an obstacle till the end of the program execution.
        /// </summary>
        private ObservableCollection<_Obstacle> permanentCollisions;

        #endregion Fields

        public override object Clone()
        {
            // The cast fails if base.Clone returns anything other than a CollisionData, and an
            // InvalidOperationException is thrown.
            if (!(base.Clone() is CollisionData clone))
            {
                throw new System.InvalidOperationException();
            }

            clone.obstacleType = this.obstacleType;
            // Each clone gets its own collection, filled from ListClone, and registers it through
            // the property setter.
            clone.Obstacles = new ObservableCollection<_Obstacle>(ListClone(this.obstacles));
            clone.PermanentCollisions = new ObservableCollection<_Obstacle>(ListClone(this.permanentCollisions));

            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            if (!(node is CollisionData source))
            {
                throw new System.InvalidOperationException();
            }

            // The obstacle type is copied as is. Both lists go through ConvertAbstractList so
            // their elements match useVersion before the base members are filled.
            this.obstacleType = source.obstacleType;
            this.Obstacles = ConvertAbstractList<_Obstacle>(useVersion, source.Obstacles);
            this.PermanentCollisions = ConvertAbstractList<_Obstacle>(useVersion, source.PermanentCollisions);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitCollisionData(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            // Obstacles are visited before permanent collisions, and both come after the base
            // class children.
            foreach (_Obstacle obs in this.obstacles)
            {
                obs.Accept(v);
            }
            foreach (_Obstacle obs in this.permanentCollisions)
            {
                obs.Accept(v);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the collision mode.<br />
        /// See: <see cref="ObstacleType"/>
        /// </summary>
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

        public ObservableCollection<_Obstacle> Obstacles
        {
            get
            {
                return this.obstacles;
            }
            set
            {
                _ = SetAbstractElementCollection(ref this.obstacles, value);
            }
        }

        public ObservableCollection<_Obstacle> PermanentCollisions
        {
            get
            {
                return this.permanentCollisions;
            }
            set
            {
                _ = SetAbstractElementCollection(ref this.permanentCollisions, value);
            }
        }

        #endregion Properties

        #region Other Methods

        public void SetPermanentCollisions(System.Collections.Generic.IEnumerable<_Obstacle> enumerable)
        {
            // The enumerable is read once into a new ObservableCollection, so later changes to the
            // caller's sequence do not reach this node. A null argument makes that constructor
            // throw ArgumentNullException.
            _ = SetAbstractElementCollection(ref this.permanentCollisions, new ObservableCollection<_Obstacle>(enumerable));
        }

        #endregion Other Methods
    }
}
