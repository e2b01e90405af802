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

            Assert.Equal("13", properties["XStep"].Converter.ConvertToString(parameter.XStep));
            Assert.Equal(12.4, properties["XStep"].Converter.ConvertFromString("12.4"));

            TypeConverter yesNo = properties["AddOtherData"].Converter;
            Assert.Equal("是", yesNo.ConvertToString(parameter.AddOtherData));
            Assert.Equal(new object[] { "是", "否" }, yesNo.GetStandardValues().Cast<object>().Select(yesNo.ConvertToString));
            properties["AddOtherData"].SetValue(parameter, yesNo.ConvertFromString("否"));
            Assert.False(parameter.OtherData.AddWithExcute);

            TypeConverter createType = properties["CreateType"].Converter;
            Assert.Equal("反距离加权", createType.ConvertToString(parameter.CreateType));
            Assert.Equal(ModelCreateType.NatureNeighbor, createType.ConvertFromString("自然临近"));
            Assert.Equal(ModelCreateType.QuikGrid, createType.ConvertFromString("QuikGrid"));
        }
    }
}
