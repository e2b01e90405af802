using BELVOLOR.Construction.Util;
using ParameterDQ.Construction.Util;
using System.IO;
using Xunit;

namespace ParameterUtil.Tests
{
    public class ProjectTests
    {
        static Parameter Read(TempProject project, string file)
        {
            var parameter = new Parameter(file) { DataRootPath = project.Root };
            Assert.True(parameter.ReadData());
            return parameter;
        }

        [Fact]
        public void CreateBaseDataWritesTheLayerFromTheWellExtent()
        {
            using (var project = new TempProject())
            {
                project.File("WellBase.xml", "<ArrayOfWellBase><WellBase><X>100</X><Y>900</Y></WellBase><WellBase><X>300.5</X><Y>500</Y></WellBase><WellBase><Y>700</Y></WellBase></ArrayOfWellBase>");
                new ParameterDataManager().CreateBaseData("T1");
                var wells = Read(project, "middle/T1.ini");
                Assert.Equal(new[] { 100, 300.5, 500, 900 }, new[] { wells.XMin, wells.XMax, wells.YMin, wells.YMax });
                Assert.Equal(640, wells.M);

                File.Delete(project.File("WellBase.xml"));
                new ParameterDataManager().CreateBaseData("T2");
                var none = Read(project, "middle/T2.ini");
                Assert.Equal(new double[] { 0, 0, 0, 0 }, new[] { none.XMin, none.XMax, none.YMin, none.YMax });
            }
        }
    }
}
