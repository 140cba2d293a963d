/*
 * Cloneable material settings: base, emissive and specular colors, an optional ambient color that
 * may be null, a shininess, a byte transparency and a read-only IsDefault.
 */
using System;
using System.Drawing;

namespace gdml.Nodes
{
	public interface IMaterial : ICloneable
	{
		Color Color { get; set; }

		Color? Ambient { get; set; }

		Color Emissive { get; set; }

		double Shininess { get; set; }

		Color SpecularIntensity { get; set; }

		byte Transparency { get; set; }

		bool IsDefault { get; }
	}
}
