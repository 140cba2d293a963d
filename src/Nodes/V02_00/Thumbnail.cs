/*
 * A preview image for a version 2.00 document. It has a width and height defaulting to 256, plus
 * one required View and one required Data element, with Data built from a base64 string. Clone and
 * conversion copy both sizes and take View and Data through AlwaysClone.
 */
using System;
using gdml.Attributes;
using gdml.IO;
using gdml.Visitors;

namespace gdml.Nodes.V02_00
{
    [Serializable]
    public class Thumbnail : __Node
    {
        [GDMLAttribute(256, Use = Use.Optional)]
        private int width;

        [GDMLAttribute(256, Use = Use.Optional)]
        private int height;

        [GDMLElement(1, 1)]
        private View view;

        [GDMLElement(1, 1)]
        private Data data;

        public Thumbnail(string base64data)
        {
            // These values match the 256 attribute defaults declared on the fields, so a new
            // thumbnail is 256 by 256.
            width = 256;
            height = 256;
            View = new View();
            Data = new Data(base64data);
        }

        /// <summary>
        /// The parameterless constructor passes null, so its Data element is built without base64
        /// content.
        /// </summary>
        public Thumbnail() : this(null)
        { }

        public override object Clone()
        {
            Thumbnail n = base.Clone() as Thumbnail;
            n.width = width;
            n.height = height;
            n.View = AlwaysClone(view);
            n.Data = AlwaysClone(data);
            return n;
        }

        public override GdmlVersion GdmlVersion => GdmlVersion.V02_00;

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            Thumbnail n = node as Thumbnail;
            // Conversion reads the source's sizes through its Width and Height properties, then
            // takes View and Data, before the base class fills its own members.
            width = n.Width;
            height = n.Height;
            View = AlwaysClone(n.View);
            Data = AlwaysClone(n.Data);
            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v) => v.VisitThumbnail(this);

        public int Width { get => width; set => width = value; }
        public int Height { get => height; set => height = value; }
        public View View { get => view; set => SetElement(ref view, value); }
        public Data Data { get => data; set => SetElement(ref data, value); }
    }
}
