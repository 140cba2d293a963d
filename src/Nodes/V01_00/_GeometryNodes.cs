/*
 * A geometry node contract: cloneable, visitable, and carrying a settable double Accuracy.
 */
using System;

namespace gdml.Nodes.V01_00
{
	public interface _GeometryNodes : ICloneable, IAccepting
	{
		double Accuracy { get; set; }
	}
}
