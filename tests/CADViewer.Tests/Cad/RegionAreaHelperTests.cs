/*
 * Checks RegionAreaHelper.CalculateAreaPerimeter, which returns the area and perimeter of an
 * outline as strings.
 */
using System;
using System.Globalization;
using System.Threading;
using CADImport;
using Xunit;

namespace CADViewer.Tests.Cad
{
    public class RegionAreaHelperTests
    {
        private static CADCollection<DPoint> Points(params double[] xy)
        {
            var points = new CADCollection<DPoint>();
            for (int i = 0; i < xy.Length; i += 2)
            {
                points.Add(new DPoint(xy[i], xy[i + 1], 0));
            }
            return points;
        }

        [Fact]
        public void OpenOutline_IsClosedAndRoundedToTwoPlaces()
        {
            // Invariant culture, so the decimal separator in "3.41" is a point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            // A right triangle with legs of 1: area 0.5, and perimeter 1 + 1 + √2 = 3.414…,
            // rounded to 3.41. This requires closing the outline back to (0, 0).
            var result = RegionAreaHelper.CalculateAreaPerimeter(Points(0, 0, 1, 0, 0, 1));

            Assert.Equal(Tuple.Create("0.5", "3.41"), result);
        }

        [Fact]
        public void ClosedOutline_IsNotClosedTwice()
        {
            // The 3 × 4 rectangle repeats its first point: area 12, perimeter 3 + 4 + 3 + 4 = 14.
            // Whole numbers need no decimal separator.
            var result = RegionAreaHelper.CalculateAreaPerimeter(Points(0, 0, 3, 0, 3, 4, 0, 4, 0, 0));

            Assert.Equal(Tuple.Create("12", "14"), result);
        }

        [Fact]
        public void SinglePoint_GivesEmptyResult()
        {
            var result = RegionAreaHelper.CalculateAreaPerimeter(Points(5, 5));

            Assert.Equal(Tuple.Create("", ""), result);
        }
    }
}
