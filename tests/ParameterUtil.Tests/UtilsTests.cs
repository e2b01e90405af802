/*
 * Checks two helpers: stream.CountLines, which counts lines from the stream's current position and
 * leaves that position where it was, and TaskUtils.RunThread, whose task passes on either the
 * delegate's result or the exception it throws.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Valretra.Utils;
using Xunit;

namespace ParameterUtil.Tests
{
    public class UtilsTests
    {
        [Theory]
        [InlineData("a\nb\n", 2)]
        [InlineData("a\r\nb", 2)]
        [InlineData("a\rb\rc", 3)]
        [InlineData("", 0)]
        public void CountLinesCountsTheFirstLineEnding(string text, long expected)
        {
            foreach (Encoding encoding in new[] { null, Encoding.Unicode })
            {
                // The prefix "x\n" takes 2 bytes in UTF-8 and 4 in UTF-16. Starting past it checks
                // that counting begins at the current position rather than at byte 0.
                var stream = new MemoryStream((encoding ?? Encoding.UTF8).GetBytes("x\n" + text)) { Position = encoding == null ? 2 : 4 };
                Assert.Equal(expected, stream.CountLines(encoding));
                Assert.Equal(encoding == null ? 2 : 4, stream.Position);
            }
        }

        [Fact]
        public async Task RunThreadHandsOnTheResultOrTheException()
        {
            Assert.Equal(42, await TaskUtils.RunThread(() => 42));
            await Assert.ThrowsAsync<InvalidOperationException>(() => TaskUtils.RunThread(() => throw new InvalidOperationException()));
        }
    }
}
