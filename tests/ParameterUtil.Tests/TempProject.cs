using System;
using System.IO;
using Xunit;

// The tests share WorkData.Config.ProjectPath, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ParameterUtil.Tests
{
    /// <summary>
    /// A temporary project folder with middle/ and temp/, set as WorkData.Config.ProjectPath.
    /// </summary>
    public sealed class TempProject : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "pu-" + Guid.NewGuid().ToString("N"));

        public TempProject()
        {
            Directory.CreateDirectory(Path.Combine(Root, "middle"));
            Directory.CreateDirectory(Path.Combine(Root, "temp"));
            WorkData.Config.ProjectPath = Root;
        }

        public string File(string relative, string text = null)
        {
            string path = Path.Combine(Root, relative);
            if (text != null)
            {
                System.IO.File.WriteAllText(path, text);
            }
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
