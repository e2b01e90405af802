// Stand-in for WorkData, the platform's project library that cannot be had here: the open project's
// folder, its paths, deep copies and its database, with only the members this program calls. The
// database keeps each table as a file in the project folder, "<type name>.xml", a List<T> in
// XmlSerializer's form, read on each call; no file, no rows.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace WorkData
{
    public static class Config
    {
        /// <summary>
        /// The open project's folder; the program sets it at start.
        /// </summary>
        public static string ProjectPath { get; set; }
    }

    public static class FileHelp
    {
        /// <summary>
        /// A path relative to Config.ProjectPath made absolute; an absolute path and null stay as they are.
        /// </summary>
        public static string Convert2AbsolutePath(string path)
        {
            return path == null ? null : Path.Combine(Config.ProjectPath, path);
        }

        /// <summary>
        /// A path inside Config.ProjectPath made relative to it; any other path and null stay as they are.
        /// </summary>
        public static string Convert2RelativePath(string path)
        {
            if (path == null || !path.StartsWith(Config.ProjectPath))
            {
                return path;
            }
            return path.Substring(Config.ProjectPath.Length).TrimStart('\\', '/');
        }
    }

    /// <summary>
    /// Deep copy through XmlSerializer: what TIn writes, TOut reads back as a new object graph.
    /// </summary>
    public static class ObjectClone<TIn, TOut>
    {
        public static TOut CloneFrom(TIn source)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(TIn)).Serialize(stream, source);
                stream.Position = 0;
                return (TOut)new XmlSerializer(typeof(TOut)).Deserialize(stream);
            }
        }
    }

    public class DBHelp
    {
        public static DBHelp Db { get; } = new DBHelp();

        /// <summary>
        /// The rows of the project's table of T, from "&lt;ProjectPath&gt;/&lt;T's name&gt;.xml".
        /// </summary>
        public IQueryable<T> Queryable<T>()
        {
            string file = Path.Combine(Config.ProjectPath, typeof(T).Name + ".xml");
            if (!File.Exists(file))
            {
                return new List<T>().AsQueryable();
            }
            using (var stream = File.OpenRead(file))
            {
                return ((List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream)).AsQueryable();
            }
        }
    }
}

namespace WorkData.Entity
{
    public class WellBase
    {
        public double? X { get; set; }
        public double? Y { get; set; }
    }
}
