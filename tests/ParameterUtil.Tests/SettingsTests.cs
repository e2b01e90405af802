/*
 * Tests the settings objects: TectonicParameter copying the engine's fields in and writing edits
 * back, WellDeployParameter's INI round trip and its well point layout, and AnylizeNodeTag editing
 * a StructureCalculateParameter. All but the INI test work in memory.
 */
using BELVOLOR.Construction.Util;
using DfdIO;
using System.Linq;
using Xunit;

namespace ParameterUtil.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TectonicParameterWritesItsEditsBackToTheEngine()
        {
            var engine = new com.ggb.feature.Parameter { FR = 9, centerFR = 7, wc = 0.01, zoom = 0.5f, minH = 30, maxH = 900, Ra = 500, numP = 4.7, lineCount = 3, nParts = 2, FL = 150, to_num = 5, IsolineSpace = 4, faultWC = 6 };
            var tectonic = new TectonicParameter(engine);
            // Each engine field shows through one property; numP 4.7 shows as PointNum 4, cut
            // rather than rounded.
            Assert.Equal(new double[] { 9, 7, 0.01, 0.5, 30, 900, 500, 4, 3, 2, 150, 5, 4, 6 }, new[] { tectonic.RadiationRadius, tectonic.CenterRadius,
                tectonic.DataPrecision, tectonic.Zoom, tectonic.HMin, tectonic.HMax, tectonic.Curvature, tectonic.PointNum, tectonic.LineCount,
                tectonic.PartsNum, tectonic.StraightDistance, tectonic.ExtendPoint, tectonic.LineSpace, tectonic.FaultWC });

            tectonic.FaultWC = 12;
            tectonic.Zoom = 0.001;
            tectonic.PointNum = 8;
            tectonic.HMax = 1200;
            // UpdateData writes the edited properties back; zoom goes down to float, and 0.001
            // must arrive as 0.001f.
            tectonic.UpdateData(engine);

            Assert.Equal(12, engine.faultWC);
            Assert.Equal(0.001f, engine.zoom);
            Assert.Equal(8, engine.numP);
            Assert.Equal(1200, engine.maxH);
            // Unedited FR keeps 9, while to_length, never given, comes back 600 and
            // selectTo_length false after UpdateData.
            Assert.Equal(9, engine.FR);
            Assert.False(engine.selectTo_length);
            Assert.Equal(600, engine.to_length);
        }
    
        [Fact]
        public void WellDeployParameterReadsBackWhatItWrites()
        {
            using (var project = new TempProject())
            {
                var written = new WellDeployParameter("middle/deploy.ini") { DataRootPath = project.Root, JH = "井1", X = 100.5, Y = -20, RowCount = 3,
                    RowSpan = 60, ColumnCount = 4, ColumnSpan = 120, DeployAngle = 30, OffsetX = 90, OffsetY = 80, DeployDirection = WellDeployDirection.右下, LayerCount = 2 };
                var read = new WellDeployParameter("middle/deploy.ini") { DataRootPath = project.Root };
                // Before WriteData there is no file, and ReadData reports false.
                Assert.False(read.ReadData());
                Assert.True(written.WriteData());
                Assert.True(read.ReadData());

                // No property is excluded, so every public property of WellDeployParameter must be
                // stored.
                foreach (var property in typeof(WellDeployParameter).GetProperties())
                {
                    Assert.True(Equals(property.GetValue(written), property.GetValue(read)), property.Name);
                }
            }
        }

        [Fact]
        public void CalculateStartDfPointsLaysTheCentrePatternTopRowFirst()
        {
            var deploy = new WellDeployParameter { X = 1000, Y = 2000 };
            var points = deploy.CalculateStartDfPoints().Select(p => (p.X, p.Y));
            // The centre pattern runs top row first, each row left to right: Y 2100, 2000, 1900
            // and X 900, 1000, 1100 around (1000, 2000).
            Assert.Equal(new[] { (900d, 2100d), (1000, 2100), (1100, 2100), (900, 2000), (1000, 2000), (1100, 2000), (900, 1900), (1000, 1900), (1100, 1900) }, points);

            deploy.LayerCount = 2;
            // Two layers give 5 × 5 = 25 points, against the 3 × 3 = 9 above.
            Assert.Equal(25, deploy.CalculateStartDfPoints().Count);
            deploy.OffsetY = 0;
            // With OffsetY 0 no points are made.
            Assert.Empty(deploy.CalculateStartDfPoints());
        }

        [Theory]
        [InlineData(WellDeployDirection.左上, -1, -1, 900, 2050)]
        [InlineData(WellDeployDirection.右上, -1, -1, 1100, 2050)]
        [InlineData(WellDeployDirection.左下, -1, -1, 900, 1950)]
        [InlineData(WellDeployDirection.右下, -1, -1, 1100, 1950)]
        [InlineData(WellDeployDirection.中心, -1, -1, 1000, 2000)]
        [InlineData(WellDeployDirection.右下, 1, 2, 1240, 1950)]
        [InlineData(WellDeployDirection.左上, 0, -1, 1000, 2050)]
        [InlineData(WellDeployDirection.左上, 2, -1, 1000, 2100)]
        public void CalculateStartDfPointStepsByDirection(WellDeployDirection direction, int row, int column, double x, double y)
        {
            // Row and column -1 give the first step from the centre, OffsetX 100 and OffsetY 50
            // toward the named corner and none for 中心; other rows and columns are expected as
            // listed.
            var deploy = new WellDeployParameter { X = 1000, Y = 2000, OffsetX = 100, OffsetY = 50, RowSpan = 50, ColumnSpan = 120 };
            DfPoint point = deploy.CalculateStartDfPoint(direction, null, row, column);
            Assert.Equal((x, y), (point.X, point.Y));
        }

        [Fact]
        public void AnylizeNodeTagEditsTheStructureParameter()
        {
            var tag = new AnylizeNodeTag { Parameter = StructureCalculateParameter.CreateDefaultParameter() };
            // The defaults are minimum area 800, limit 4, fault layer 断层, curve layer 等值线 and
            // StructrueAll.
            Assert.Equal((800d, 4, "断层", "等值线", StructureType.StructrueAll), (tag.MinimumArea, tag.LimitNum, tag.FaultLayer, tag.CurveLayer, tag.Parameter.ShapeTypes));
            tag.MinimumArea = 500;
            tag.Smooth = true;

            var other = new StructureCalculateParameter { CurveLayer = "c" };
            tag.Parameter.CopyTo(ref other);
            // Tag edits reach tag.Parameter; CopyTo carries MinimumArea, Smooth, UnitSacle and
            // ShapeTypes, while other's own CurveLayer "c" stays and its FaultageLayer stays null,
            // though the tag's fault layer is 断层.
            Assert.Equal((500d, true, 0.5, StructureType.StructrueAll, "c", null), (other.MinimumArea, other.Smooth, other.UnitSacle, other.ShapeTypes, other.CurveLayer, other.FaultageLayer));
        }
    }
}
