/*
 * Sets the state of a fixture identified by node name. The state starts at OPEN, both in the
 * constructor and in the attribute declaration. Clone copies the name and state onto the base copy
 * and throws InvalidCastException if that copy is not a SetupFixtureState.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class SetupFixtureState : __Node
    {
        public SetupFixtureState()
        {
            this.state = FixtureState.OPEN;
        }

        public override object Clone()
        {
            var clone = base.Clone() as SetupFixtureState
                ?? throw new InvalidCastException();
            clone.state = state;
            clone.nodeName = nodeName;
            return clone;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        public override void Accept(VisitorBase v)
        {
            v.VisitSetupFixtureState( this );
        }

        #region members

        #region FixtureNodeName
        /// <summary>
        /// Required attribute with no default; nothing here sets it, so a new instance holds null.
        /// </summary>
        [GDMLAttribute(Use = Use.Required)]
        private String nodeName;

        public String FixtureNodeName
        {
            get { return nodeName; }
            set { this.nodeName = value; }
        }
        #endregion

        #region State
        [GDMLAttribute(FixtureState.OPEN)]
        private FixtureState state;
        public FixtureState State
        {
            get { return state; }
            set { this.state = value; }
        }
        #endregion


        #endregion
    }
}
