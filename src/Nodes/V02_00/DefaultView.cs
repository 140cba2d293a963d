/*
 * Version 2.0 default view: a distinct type that adds nothing to UnnamedView.
 */
using System;
using gdml.Attributes;
using System.Xml.Serialization;
using gdml.IO;
using BinarySpaces.SimNCApiBasics;
using gdml.Nodes.V01_00;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class DefaultView : UnnamedView
    {

    }
}
