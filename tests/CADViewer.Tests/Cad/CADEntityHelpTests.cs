/*
 * Checks how CADEntityHelp copies and compares CAD entities. A copy is a separate object that
 * still compares equal. A change to one property, or the loss of an entity, makes the comparison
 * fail.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CADImport;
using CADViewer.Helper;
using Xunit;

namespace CADViewer.Tests.Cad
{
    public class CADEntityHelpTests
    {
        private static CADEntityCollection Drawing()
        {
            var box = new DRect(0, 10, 10, 0);
            return new CADEntityCollection
            {
                new CADCircle { EntType = "CIRCLE", EntName = "1A", Color = Color.Red, Point = new DPoint(5, 5, 0), Radius = 5, Box = box },
                new CADPolyLine { EntType = "LWPOLYLINE", EntName = "1B", Color = Color.Blue, Box = box, Vertexes = new List<DPoint> { new DPoint(0, 0, 0), new DPoint(10, 10, 0) } },
            };
        }

        [Fact]
        public void CopiedEntities_CompareEqual()
        {
            var original = Drawing();

            var copy = CADEntityHelp.CopyEntities(original);

            Assert.NotSame(original[0], copy[0]);
            Assert.True(CADEntityHelp.AreEntityListsEqual(original.ToList(), copy.ToList()));
        }

        [Fact]
        public void LeadersAndWipeoutsWithTheSamePoints_CompareEqual()
        {
            // The local function gives each entity its own list, so equality has to come from the
            // point values, not from a shared list.
            List<DPoint> Points() => new List<DPoint> { new DPoint(0, 0, 0), new DPoint(4, 2, 0) };

            Assert.True(CADEntityHelp.AreEntitiesEqual(new CADLeader { PolyPoints = Points() }, new CADLeader { PolyPoints = Points() }));
            Assert.True(CADEntityHelp.AreEntitiesEqual(new CADWipeout { ClipPoints = Points() }, new CADWipeout { ClipPoints = Points() }));
        }

        [Fact]
        public void ChangedRadiusOrColor_OrDeletedEntity_CompareUnequal()
        {
            var original = Drawing();
            // Three separate copies, so each change below is the only difference from the
            // original.
            var radius = CADEntityHelp.CopyEntities(original);
            var color = CADEntityHelp.CopyEntities(original);
            var deleted = CADEntityHelp.CopyEntities(original);

            ((CADCircle)radius[0]).Radius = 6;
            color[1].Color = Color.Green;
            deleted.RemoveAt(1);

            Assert.False(CADEntityHelp.AreEntityListsEqual(original.ToList(), radius.ToList()));
            // The color change is compared entity by entity, on the polyline alone.
            Assert.False(CADEntityHelp.AreEntitiesEqual(original[1], color[1]));
            Assert.False(CADEntityHelp.AreEntityListsEqual(original.ToList(), deleted.ToList()));
        }
    }
}
