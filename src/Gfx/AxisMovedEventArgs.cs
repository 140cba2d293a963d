/*
 * Event data for an axis move, carrying the machine axis and its new value, both settable by
 * handlers.
 */
using System;
using BinarySpaces.SimNCMachineApi;

namespace gdml.Gfx
{
  public class AxisMovedEventArgs : EventArgs
  {
    public AxisMovedEventArgs(MachineNodeAxisBase axis, double newValue)
    {
      Axis     = axis;
      NewValue = newValue;
    }

    public MachineNodeAxisBase Axis { get; set; }
    public double NewValue { get; set; }
  }
}
