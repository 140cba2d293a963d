/*
 * Wraps a custom-draw context for event handlers and collects four flags, one per display list
 * (background, opaque, overlay and transparent). Handlers set these flags to report which lists
 * they used. Result packs the current flags into a new SCustomDrawResult on each read, so a read
 * reflects only the flags set before it.
 */
using System;
using BinarySpaces.SimNCApiGfx;

namespace gdml.Gfx
{
  public class CustomDrawEventArgs : EventArgs
  {
    private SCustomDrawContext ctx;

    public CustomDrawEventArgs(SCustomDrawContext ctx)
    {
      this.ctx = ctx;
    }

    public SCustomDrawContext Ctx
    {
      get
      {
        return ctx;
      }
    }

    /// <summary>
    /// A fresh result is built on every read, so setting a flag afterwards does not change a result
    /// already taken.
    /// </summary>
    public SCustomDrawResult Result
    {
      get
      {
        return new SCustomDrawResult()
               {
                 displayListForBackgroundUserDrawingsUsed  = displayListForBackgroundUserDrawingsUsed,
                 displayListForOpaqueUserDrawingsUsed      = displayListForOpaqueUserDrawingsUsed,
                 displayListForOverlayUserDrawingsUsed     = displayListForOverlayUserDrawingsUsed,
                 displayListForTransparentUserDrawingsUsed = displayListForTransparentUserDrawingsUsed
               };
      }
    }

    /// <summary>
    /// All four flags default to false, so a list whose flag no handler sets is reported as unused.
    /// </summary>
    private bool displayListForBackgroundUserDrawingsUsed;
    private bool displayListForOpaqueUserDrawingsUsed;
    private bool displayListForOverlayUserDrawingsUsed;
    private bool displayListForTransparentUserDrawingsUsed;

    public bool DisplayListForBackgroundUserDrawingsUsed
    {
      get
      {
        return displayListForBackgroundUserDrawingsUsed;
      }
      set
      {
        displayListForBackgroundUserDrawingsUsed = value;
      }
    }
    public bool DisplayListForOpaqueUserDrawingsUsed
    {
      get
      {
        return displayListForOpaqueUserDrawingsUsed;
      }
      set
      {
        displayListForOpaqueUserDrawingsUsed = value;
      }
    }
    public bool DisplayListForOverlayUserDrawingsUsed
    {
      get
      {
        return displayListForOverlayUserDrawingsUsed;
      }
      set
      {
        displayListForOverlayUserDrawingsUsed = value;
      }
    }
    public bool DisplayListForTransparentUserDrawingsUsed
    {
      get
      {
        return displayListForTransparentUserDrawingsUsed;
      }
      set
      {
        displayListForTransparentUserDrawingsUsed = value;
      }
    }
  }
}
