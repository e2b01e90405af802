/*
 * Tests Parameter's INI storage and grid display, its ChartNodeData form and ParameterData's grid
 * arithmetic. File tests work in a TempProject folder and compare what WriteData leaves on disk,
 * including the template in the .merge file beside the INI, with what a fresh ReadData gets back.
 * The rest check converter texts, Clone's deep copy and how steps and counts derive from each
 * other.
 */
using BELVOLOR.Construction.Util;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace ParameterUtil.Tests
{
    public class ParameterTests
    {
        // Not stored in the INI file: derived from the range and M / N, or kept in the .merge file.
        static readonly string[] notStored = { "XStep", "YStep", "RefinedXStep", "RefinedYStep", "OtherData" };

        [Fact]
        public void WriteDataIsReadBackByReadData()
        {
            using (var project = new TempProject())
            {
                var written = new Parameter(project.File("middle/T1.ini"))
                {
                    DataRootPath = project.Root, Input = "data\\T1.xyz", Output = "temp\\T1.f(x,y)", Faultage = "f.dfd",
                    Outline = "o.dfd", Contour = "c.dfd", Smooth = 4, Times = 2, XMin = 10.5, XMax = 900, YMin = -20,
                    YMax = 450.25, ZMin = -3, ZMax = 7.5, Auto = 1, CurveSpace = 2.5, LableSpace = 3,
                    IsLableOutType = ConverLableType.与网格同步, LableOutMinValue = 1, LableOutMaxValue = 9,
                    IsModelOutType = ConverGridType.剔除, ModelOutMinValue = -1, ModelOutMaxValue = 2,
                    IsConverType = ConverType.是, ConvergentFillValue = 0.5, ConvergentRadius = 12,
                    IsOutLineZ = ConverType.是, OutLineZ = 6, CreateType = ModelCreateType.Curvature,
                    OutlineType = EnumOutlineType.工区边界, FaultageType = EnumFaultType.层位断层, IsAddSlantWell = ConverType.否,
                };
                written.M = 50;
                written.N = 30;
                Assert.True(written.WriteData());

                var read = new Parameter(written.FilePath) { DataRootPath = project.Root };
                Assert.True(read.ReadData());

                // Every public property but the derived ones must survive the round trip; the
                // property name is the failure message, so a new property that WriteData does not
                // store fails here until it is stored or listed in notStored.
                foreach (var property in typeof(Parameter).GetProperties().Where(p => !notStored.Contains(p.Name)))
                {
                    Assert.True(Equals(property.GetValue(written), property.GetValue(read)), property.Name);
                }
            }
        }

        [Fact]
        public void GridConvertersShowTheirText()
        {
            var parameter = new Parameter { XMin = 0, XMax = 1000, OtherData = new MergeTemplate(), CreateType = ModelCreateType.IDM };
            parameter.XStep = 12.6;
            var properties = TypeDescriptor.GetProperties(parameter);

            // 12.6 shows as "13", rounded for display only, while reading "12.4" back keeps the
            // fraction; ConvertFromString parses in the current culture, so this expects '.' as
            // its decimal separator.
            Assert.Equal("13", properties["XStep"].Converter.ConvertToString(parameter.XStep));
            Assert.Equal(12.4, properties["XStep"].Converter.ConvertFromString("12.4"));

            TypeConverter yesNo = properties["AddOtherData"].Converter;
            Assert.Equal("是", yesNo.ConvertToString(parameter.AddOtherData));
            // The bool standard values true and false are expected to show as 是 and 否, in that
            // order.
            Assert.Equal(new object[] { "是", "否" }, yesNo.GetStandardValues().Cast<object>().Select(yesNo.ConvertToString));
            // Setting 否 through the descriptor must clear the template's AddWithExcute.
            properties["AddOtherData"].SetValue(parameter, yesNo.ConvertFromString("否"));
            Assert.False(parameter.OtherData.AddWithExcute);

            TypeConverter createType = properties["CreateType"].Converter;
            Assert.Equal("反距离加权", createType.ConvertToString(parameter.CreateType));
            // Display texts read back to enum values, and QuikGrid is expected to read back from
            // its own name.
            Assert.Equal(ModelCreateType.NatureNeighbor, createType.ConvertFromString("自然临近"));
            Assert.Equal(ModelCreateType.QuikGrid, createType.ConvertFromString("QuikGrid"));
        }
    
        [Fact]
        public void ChartNodeDataShowsEditsAndSavesTheFileAndItsTemplate()
        {
            using (var project = new TempProject())
            {
                // The INI gives m=80 over xmin 0 to xmax 790, so the step is 790 / (80 - 1) = 10
                // as asserted below; faultageType=1 and outlineType=2 are expected to show as 层位断层
                // and 工区边界.
                project.File("middle/T1.ini", "[pages]\r\ninput=data/T1.xyz\r\nm=80\r\nxmin=0\r\nxmax=790\r\nymin=0\r\nymax=390\r\n[other]\r\nfaultageType=1\r\noutlineType=2");
                project.File("middle/T1.merge", "<MergeTemplate><Title>T [name]</Title></MergeTemplate>");
                var chart = new ChartNodeData(new Parameter("middle/T1.ini") { DataRootPath = project.Root });
                var properties = TypeDescriptor.GetProperties(chart);

                Assert.Equal("T1", chart.DataName);
                Assert.Equal(10, chart.XStep);
                Assert.Equal("层位断层", properties["FaultageType"].Converter.ConvertToString(properties["FaultageType"].GetValue(chart)));
                Assert.Equal("工区边界", properties["OutlineType"].Converter.ConvertToString(properties["OutlineType"].GetValue(chart)));
                Assert.Equal("T [name]", ((MergeTemplate)properties["OtherData"].GetValue(chart)).Title);

                // One value is set through its converter text and one directly; WriteData must
                // store both in the INI and the edited title in the .merge file for the fresh
                // ChartNodeData to see them.
                properties["FaultageType"].SetValue(chart, properties["FaultageType"].Converter.ConvertFromString("无"));
                properties["OutlineType"].SetValue(chart, EnumOutlineType.层位边界);
                chart.OtherData.Title = "U [name]";
                Assert.True(chart.WriteData());

                var again = new ChartNodeData(new Parameter("middle/T1.ini") { DataRootPath = project.Root });
                Assert.Equal(EnumFaultType.无, again.FaultageType);
                Assert.Equal(EnumOutlineType.层位边界, again.OutlineType);
                Assert.Equal("U [name]", again.OtherData.Title);
            }
        }
    
        [Fact]
        public void ReadDataFallsBackOnMissingAndMalformedValues()
        {
            using (var project = new TempProject())
            {
                var parameter = new Parameter("middle/T1.ini") { DataRootPath = project.Root, ConvergentRadius = 10 };
                Assert.False(parameter.ReadData());

                // xmin=abc is expected to read as NaN and an empty xmax as -1, and spaces around
                // keys and values are trimmed. ConvergentRadius, 10 above but absent from the
                // file, goes to 0, so absent keys reset to defaults instead of keeping the earlier
                // value.
                project.File("middle/T1.ini", "[pages]\r\nxmin=abc\r\nxmax=\r\n[curve]\r\noutType =是 \r\n[model]\r\noutType =抹平");
                Assert.True(parameter.ReadData());
                Assert.Equal(double.NaN, parameter.XMin);
                Assert.Equal(-1, parameter.XMax);
                Assert.Equal(ConverLableType.是, parameter.IsLableOutType);
                Assert.Equal(ConverGridType.抹平, parameter.IsModelOutType);
                Assert.Equal(0, parameter.ConvergentRadius);
                Assert.Equal(5, parameter.CurveSpace);
                Assert.Equal(ConverType.是, parameter.IsAddSlantWell);
                Assert.Equal(ModelCreateType.XY, parameter.CreateType);
            }
        }

        [Fact]
        public void ReadDataKeepsTheTemplateWhenTheMergeFileIsCorrupt()
        {
            using (var project = new TempProject())
            {
                var parameter = new Parameter("middle/T1.ini") { DataRootPath = project.Root, OtherData = new MergeTemplate { Proportion = 2000 } };
                Assert.True(parameter.WriteData());
                parameter.OtherData = new MergeTemplate { Proportion = 7 };
                Assert.True(parameter.ReadData());
                Assert.Equal(2000, parameter.OtherData.Proportion);

                project.File("middle/T1.merge", "<MergeTemplate><Proportion>x");
                // On malformed XML the template in memory is kept rather than replaced; ReadData's
                // result is not checked here.
                parameter.ReadData();
                Assert.Equal(2000, parameter.OtherData.Proportion);
            }
        }

        [Fact]
        public void CloneHasATemplateOfItsOwn()
        {
            // M and N before the range, as ReadData reads them.
            var original = new Parameter { FilePath = "middle/T1.ini", M = 50, N = 30, XMin = 5, DepthType = 2, CreateType = ModelCreateType.IDM, OtherData = new MergeTemplate { Wells = { "W1" } } };
            original.AddOtherData = false;
            Parameter clone = original.Clone();

            Assert.Equal(("middle/T1.ini", 5d, ModelCreateType.IDM, false), (clone.FilePath, clone.XMin, clone.CreateType, clone.AddOtherData));
            Assert.Equal((50, 30, 2), (clone.M, clone.N, clone.DepthType));
            Assert.Same(clone, clone.OtherData.DrawParameter);
            clone.OtherData.Wells.Add("W2");
            clone.OtherData.Title = "T1构造图";
            // Adding a well to the clone's template leaves the original's list as it was, so the
            // list is copied, not shared.
            Assert.Equal(new[] { "W1" }, original.OtherData.Wells);
            // The original's title still holds [name], filled here with T2, while the clone's T1
            // title maps back to [name].
            Assert.Equal("T2构造图", original.OtherData.ConvertPara2Name("T2"));
            Assert.Equal("[name]构造图", clone.OtherData.ConvertName2Para("T1"));
        }

        [Fact]
        public void GridStepsFollowTheRangeAndTimes()
        {
            var data = new ParameterData { XMin = 0, XMax = 790, YMin = 0, YMax = 390, Times = 3 };
            data.ComputeStep();
            // N is 390 / 10 + 1 = 40; the refined values fit a factor 2³ = 8 for Times 3: RefinedM
            // (80 - 1) × 8 + 1 = 633, RefinedN 39 × 8 + 1 = 313, steps 10 / 8 = 1.25.
            Assert.Equal((10d, 10d, 40), (data.XStep, data.YStep, data.N));
            Assert.Equal((633, 313, 1.25, 1.25), (data.RefinedM, data.RefinedN, data.RefinedXStep, data.RefinedYStep));

            data.XStep = 100;
            data.YStep = 50;
            // 790 / 100 = 7.9 and 390 / 50 = 7.8 both become 8 intervals, so M and N are 9.
            Assert.Equal((9, 9), (data.M, data.N));

            data.M = 80;
            data.N = 40;
            // Counts set the steps back: 790 / (80 - 1) = 10 and 390 / (40 - 1) = 10.
            Assert.Equal((10d, 10d), (data.XStep, data.YStep));
        }
    }
}
