/*
 * Runs ParameterDataWriter's conversions against small text inputs inside a TempProject and
 * compares the files or ranges they produce with literal expectations. The conversions cover XYZ
 * columns with optional M and N columns, curves written to a layered dfd file, extents read from a
 * file or a DataTable, and an XYZ copy that drops excluded wells. Each test disposes its project,
 * so the output files go with it.
 */
using ParameterDQ.Construction.Util;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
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
                // The header line, the "# note" line and the two-column row are missing from the
                // expected output. Commas, spaces and tabs are all accepted as separators. The
                // extent comes from the three kept rows: X runs from -4 to 7, Y from 5 to 20 and Z
                // from -9 to 6.
                var range = await ParameterDataWriter.CreateXYZData(Text("X Y Z\n1 20 3.5\n# note\n-4,5,6\n7\t8\t-9\n1 2\n"), output, 1, 0, 1, 2, null, null);

                Assert.Equal(new[] { "1,20,3.5", "-4,5,6", "7,8,-9" }, File.ReadAllLines(output));
                Assert.Equal(new double?[] { -4, 7, 5, 20, -9, 6 }, new[] { range.MinX, range.MaxX, range.MinY, range.MaxY, range.MinZ, range.MaxZ });
            }
        }

        [Theory]
        [InlineData(3, 4, new[] { "1,2,3,7,8", "4,5,6,9,10" })]
        [InlineData(3, null, new[] { "1,2,3", "4,5,6" })]
        public async Task CreateXYZDataWritesMAndNOnlyWhenBothAreGiven(int? m, int? n, string[] expected)
        {
            using (var project = new TempProject())
            {
                string output = project.File("out.xyz");
                // With m=3 and n=4, columns 3 and 4 follow X, Y and Z. The "0 0 0" row is expected
                // in neither output.
                await ParameterDataWriter.CreateXYZData(Text("1 2 3 7 8\n0 0 0\n4 5 6 9 10"), output, 0, 0, 1, 2, m, n);
                Assert.Equal(expected, File.ReadAllLines(output));
            }
        }

        [Theory]
        // Equal first names: the name column labels each curve, and the last one is saved as "last".
        [InlineData("skipped\n# comment\n1 1 A\n2 2 A\n3,3,B\n4 x\n4 4 B\n", true, "line A closed|1 1|2 2|line last closed|3 3|4 4")]
        // Different first names: a repeat of the first name closes the curve and opens the next.
        [InlineData("skipped\n0 0 P1\n1 0 P2\n1 1 P3\n0 0 P1\n5 5 Q\n", false, "line 1 open|0 0|1 0|1 1|line last open|0 0|5 5")]
        public async Task CreateCurveDfdGroupsRecordsIntoCurves(string input, bool autoClose, string expected)
        {
            using (var project = new TempProject())
            {
                string output = project.File("out.dfd");
                int reports = 0;
                // The callback may run on another thread, so the count is raised with Interlocked.
                await ParameterDataWriter.CreateCurveDfd(Text(input), output, "L1", 1, autoClose, progress: (current, total) => Interlocked.Increment(ref reports));

                // In the first case, the "4 x" row appears in no curve.
                Assert.Equal(("class Layer|layer L1|" + expected).Split('|'), File.ReadAllLines(output));
                // The test waits up to two seconds for a progress report instead of checking the
                // count at once.
                Assert.True(SpinWait.SpinUntil(() => reports > 0, 2000));
            }
        }

        [Fact]
        public void ReadXYZRangesGiveTheExtentAndTheTable()
        {
            using (var project = new TempProject())
            {
                // Both extents cover "4 5 NaN": X reaches 4 through it, while its NaN leaves Z at
                // 0 to 3. The table keeps that row and drops only "short 1", so it holds 3 rows.
                var file = ParameterDataWriter.ReadXYZRange(project.File("in.xyz", "1 2 3\n4 5 NaN\nshort 1\n-1,7,0\n"), true);
                Assert.Equal(new double?[] { -1, 4, 2, 7, 0, 3 }, new[] { file.XMin, file.XMax, file.YMin, file.YMax, file.ZMin, file.ZMax });
                Assert.Equal(3, file.Table.Rows.Count);

                var table = new DataTable();
                table.Columns.Add("X", typeof(double));
                table.Columns.Add("Y", typeof(double));
                table.Columns.Add("Z", typeof(double));
                table.Rows.Add(1, 2, 3);
                table.Rows.Add(-4, 8, 1);
                // Without the second argument no table is returned, only the extent.
                Assert.Null(ParameterDataWriter.ReadXYZDataTableRange(table).Table);
                var rows = ParameterDataWriter.ReadXYZDataTableRange(table, true);
                Assert.Equal(new double?[] { -4, 1, 2, 8, 1, 3 }, new[] { rows.XMin, rows.XMax, rows.YMin, rows.YMax, rows.ZMin, rows.ZMax });
                // The returned table holds the values as strings.
                Assert.Equal(new object[] { "-4", "8", "1" }, rows.Table.Rows[1].ItemArray);
            }
        }

        [Theory]
        [InlineData(null, new[] { "1,2,3", "4,5,6", "", "9,10,11" })]
        [InlineData("井2", new[] { "1,2,3", "", "9,10,11" })]
        public void CreateXyzDropsTheExcludedWells(string excluded, string[] expected)
        {
            using (var project = new TempProject())
            {
                string input = project.File("wells.xyz");
                File.WriteAllText(input, "1,2,3,井1\n4,5,6,井2\n7,8\n9,10,11\n", Encoding.GetEncoding("GB2312"));
                // Each row loses its fourth, name column. The row with only two fields becomes an
                // empty line, and the rows of an excluded well are removed entirely.
                string output = ParameterDataWriter.CreateXyz(input, excluded == null ? null : new List<string> { excluded });

                Assert.Equal(input + "_Grid.xyz", output);
                Assert.Equal(expected, File.ReadAllLines(output));
            }
        }
    }
}
