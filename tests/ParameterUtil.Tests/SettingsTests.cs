using BELVOLOR.Construction.Util;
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
            Assert.Equal(new double[] { 9, 7, 0.01, 0.5, 30, 900, 500, 4, 3, 2, 150, 5, 4, 6 }, new[] { tectonic.RadiationRadius, tectonic.CenterRadius,
                tectonic.DataPrecision, tectonic.Zoom, tectonic.HMin, tectonic.HMax, tectonic.Curvature, tectonic.PointNum, tectonic.LineCount,
                tectonic.PartsNum, tectonic.StraightDistance, tectonic.ExtendPoint, tectonic.LineSpace, tectonic.FaultWC });

            tectonic.FaultWC = 12;
            tectonic.Zoom = 0.001;
            tectonic.PointNum = 8;
            tectonic.HMax = 1200;
            tectonic.UpdateData(engine);

            Assert.Equal(12, engine.faultWC);
            Assert.Equal(0.001f, engine.zoom);
            Assert.Equal(8, engine.numP);
            Assert.Equal(1200, engine.maxH);
            Assert.Equal(9, engine.FR);
            Assert.False(engine.selectTo_length);
            Assert.Equal(600, engine.to_length);
        }
    }
}
