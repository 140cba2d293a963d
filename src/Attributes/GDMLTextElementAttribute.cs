/*
 * A field attribute whose minimum and maximum occurrence bounds are fixed at construction, with
 * Order and Format settable. Unlike GDMLElementAttribute, it has no default constructor and its
 * bounds are read-only.
 */
using System;

namespace gdml.Attributes
{
	[AttributeUsage(AttributeTargets.Field)]
	public class GDMLTextElementAttribute : Attribute
	{
		uint minOcc;
		uint maxOcc;
		uint order;
		string format;

		public GDMLTextElementAttribute(uint minOcc, uint maxOcc)
		{
			this.minOcc = minOcc;
			this.maxOcc = maxOcc;
		}

		public uint MinOcc
		{
			get { return minOcc; }
		}
		public uint MaxOcc
		{
			get { return maxOcc; }
		}
		public uint Order
		{
			get { return order; }
			set { order = value; }
		}

		public string Format
		{
			get { return this.format; }
			set { this.format = value; }
		}
	}
}
