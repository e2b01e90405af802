using ParameterDQ.Construction.Util;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ParameterUtil.Tests
{
    public class WriterTests
    {
        static MemoryStream Text(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public async Task CreateXYZDataWritesTheColumnsAndTheirExtent()
        {
            using (var project = new TempProject())
            {
                string output = project.File("out.xyz");
                var range = await ParameterDataWriter.CreateXYZData(Text("X Y Z\n1 20 3.5\n# note\n-4,5,6\n7\t8\t-9\n1 2\n"), output, 1, 0, 1, 2, null, null);

                Assert.Equal(new[] { "1,20,3.5", "-4,5,6", "7,8,-9" }, File.ReadAllLines(output));
                Assert.Equal(new double?[] { -4, 7, 5, 20, -9, 6 }, new[] { range.MinX, range.MaxX, range.MinY, range.MaxY, range.MinZ, range.MaxZ });
            }
        }
    }
}
