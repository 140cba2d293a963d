/*
 * Event data holding an opaque user object and a box given by its min and max corners. Handlers
 * can reset the corners, but the user object is fixed at construction.
 */
using System;
using BinarySpaces.SimNCApiBasics;

namespace gdml.Gfx
{
  public class CustomDrawBoundingBoxEventArgs : EventArgs
  {
    private object userData;
    private SPoint3 minPt;
    private SPoint3 maxPt;

    public CustomDrawBoundingBoxEventArgs(object userData, SPoint3 minPt, SPoint3 maxPt)
    {
      this.userData = userData;
      this.minPt    = minPt;
      this.maxPt    = maxPt;
    }

    public object UserData
    {
      get
      {
        return userData;
      }
    }
    public SPoint3 MinPt
    {
      get
      {
        return minPt;
      }
      set
      {
        minPt = value;
      }
    }
    public SPoint3 MaxPt
    {
      get
      {
        return maxPt;
      }
      set
      {
        maxPt = value;
      }
    }
  }
}
