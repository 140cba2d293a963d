/*
 * Checks that adding points and boxes to a BoundingBox grows it to their union, and that the empty
 * box changes nothing and holds no point.
 */
using BinarySpaces.SimNCApiBasics;
using gdml.Gfx;
using Xunit;

namespace gdml.Tests
{
	public class BoundingBoxTests
	{
		[Fact]
		public void UnionWithPointsAndBoxesAndTheEmptyBox()
		{
			var box = BoundingBox.Empty + new SPoint3(1, 2, 3);
			Assert.Equal(new SPoint3(1, 2, 3), box.PtMin);
			Assert.Equal(0, box.Volume);

			box = box + new BoundingBox(new SPoint3(0, 0, 0), new SPoint3(2, 3, 4));
			Assert.Equal(new SPoint3(0, 0, 0), box.PtMin);
			Assert.Equal(new SPoint3(2, 3, 4), box.PtMax);
			// The union spans 2 × 3 × 4, giving a volume of 24.
			Assert.Equal(24, box.Volume);
			Assert.True(box.Contains(new SPoint3(1, 1, 1)));

			Assert.Equal(box, box + BoundingBox.Empty);
			Assert.True(BoundingBox.Empty.IsEmpty);
			Assert.False(BoundingBox.Empty.Contains(new SPoint3(0, 0, 0)));
		}
	}
}
