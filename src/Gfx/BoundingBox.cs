/*
 * Axis-aligned 3D box stored as a min and a max corner, which grows by union with other boxes or
 * points. Empty is an inverted box with min at Double.MaxValue and max at Double.MinValue. The
 * union operators special-case it, and Contains and Volume treat it as holding nothing. Emptiness
 * is tested by exact equality with that sentinel.
 */
using System;
using BinarySpaces.SimNCApiBasics;

namespace gdml.Gfx
{
  public struct BoundingBox : IEquatable<BoundingBox>
  {
    private SPoint3 _ptMin;
    private SPoint3 _ptMax;

    public BoundingBox(SPoint3 ptMin, SPoint3 ptMax)
    {
      _ptMin = ptMin;
      _ptMax = ptMax;
    }

    /// <summary>
    /// Only a box with exactly these corners counts as empty; any other box, even one whose min
    /// exceeds its max, is treated as non-empty.
    /// </summary>
    public static readonly BoundingBox Empty = new BoundingBox(new SPoint3(Double.MaxValue, Double.MaxValue, Double.MaxValue),
                                                               new SPoint3(Double.MinValue, Double.MinValue, Double.MinValue));

    public SPoint3 PtMin
    {
      get { return _ptMin; }
      set { _ptMin = value; }
    }

    public SPoint3 PtMax
    {
      get { return _ptMax; }
      set { _ptMax = value; }
    }

    public bool IsEmpty
    {
      get { return Equals(Empty); }
    }

    public Double Volume
    {
      get
      {
        if(IsEmpty)
        {
          return 0;
        }
        // Example: min (0,0,0) and max (2,3,4) give 2*3*4 = 24, while a box made from a single
        // point gives 0.
        return (_ptMax.X - _ptMin.X) * (_ptMax.Y - _ptMin.Y) * (_ptMax.Z - _ptMin.Z);
      }
    }

    #region Operator Overloads

    public override bool Equals(Object obj)
    {
      if(!(obj is BoundingBox))
      {
        return false;
      }
      return Equals((BoundingBox)obj);
    }

    public bool Equals(BoundingBox other)
    {
      return _ptMax.Equals(other._ptMax) &&
             _ptMin.Equals(other._ptMin);
    }

    public override int GetHashCode()
    {
      return _ptMin.GetHashCode() ^ _ptMax.GetHashCode();
    }

    public static bool operator ==(BoundingBox A, BoundingBox B)
    {
      return A.Equals(B);
    }

    public static bool operator !=(BoundingBox A, BoundingBox B)
    {
      return !A.Equals(B);
    }

    /// <summary>
    /// Returns the smallest box holding both inputs, with Empty as the identity; example:
    /// (0,0,0)-(1,1,1) + (2,-1,0)-(3,0,5) gives (0,-1,0)-(3,1,5).
    /// </summary>
    public static BoundingBox operator +(BoundingBox A, BoundingBox B)
    {
      // Checke Sonderfälle zuerst, da diese effektiv sind.
      if(A == Empty && B == Empty)
      {
        return Empty;
      }
      if(A == Empty)
      {
        return B;
      }
      if(B == Empty)
      {
        return A;
      }

      // Größere Box erstellen
      var newBox = new BoundingBox(new SPoint3(Math.Min(A._ptMin.X, B._ptMin.X),
                                               Math.Min(A._ptMin.Y, B._ptMin.Y),
                                               Math.Min(A._ptMin.Z, B._ptMin.Z)),
                                   new SPoint3(Math.Max(A._ptMax.X, B._ptMax.X),
                                               Math.Max(A._ptMax.Y, B._ptMax.Y),
                                               Math.Max(A._ptMax.Z, B._ptMax.Z)));
      return newBox;
    }

    /// <summary>
    /// Adding a point to Empty gives a zero-volume box at that point; otherwise each axis widens
    /// only as far as needed to include the point.
    /// </summary>
    public static BoundingBox operator +(BoundingBox A, SPoint3 pt)
    {
      if(A == Empty)
      {
        return new BoundingBox(pt, pt);
      }
      var newBox = new BoundingBox(new SPoint3(Math.Min(A._ptMin.X, pt.X),
                                               Math.Min(A._ptMin.Y, pt.Y),
                                               Math.Min(A._ptMin.Z, pt.Z)),
                                   new SPoint3(Math.Max(A._ptMax.X, pt.X),
                                               Math.Max(A._ptMax.Y, pt.Y),
                                               Math.Max(A._ptMax.Z, pt.Z)));
      return newBox;
    }

    #endregion

    /// <summary>
    /// The test is inclusive on every face, so a box contains itself; Empty neither contains nor is
    /// contained by any box.
    /// </summary>
    public bool Contains(BoundingBox other)
    {
      if(IsEmpty || other.IsEmpty)
      {
        return false;
      }
      return _ptMin.X <= other._ptMin.X && other._ptMax.X <= _ptMax.X &&
             _ptMin.Y <= other._ptMin.Y && other._ptMax.Y <= _ptMax.Y &&
             _ptMin.Z <= other._ptMin.Z && other._ptMax.Z <= _ptMax.Z;
    }

    /// <summary>
    /// Points lying on a face or edge count as inside.
    /// </summary>
    public bool Contains(SPoint3 pt)
    {
      if(IsEmpty)
      {
        return false;
      }
      return _ptMin.X <= pt.X && pt.X <= _ptMax.X &&
             _ptMin.Y <= pt.Y && pt.Y <= _ptMax.Y &&
             _ptMin.Z <= pt.Z && pt.Z <= _ptMax.Z;
    }
  }
}
