/*
 * Adds no members to _KinematicsReference; only its type sets it apart from
 * KinematicsStartReference.
 */
namespace gdml.Nodes.V02_00
{
    using System;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using BinarySpaces.SimNCApiBasics;
    using gdml.Attributes;
    using gdml.Visitors;
    using gdml.IO;

    [Serializable]
    public class KinematicsEndReference: _KinematicsReference
    {
        public KinematicsEndReference()
        {
        }
    }
}
