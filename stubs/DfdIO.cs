// Stand-in for DfdIO, the drawing-file library that cannot be had here, with only the members this
// program calls. DfdStreamWriter writes a document in a plain text form of its own, a line each:
//   class <name>
//   layer <name>
//   line <name> <closed|open>
//   <x> <y>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace DfdIO
{
    public class DfPoint
    {
        public DfPoint()
        {
        }

        public DfPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace DfdIO.Elements
{
    public class DfdDocument
    {
        internal List<DfdClass> Classes { get; } = new List<DfdClass>();

        public DfdClass FindOrCreateClass(string name)
        {
            DfdClass found = Classes.Find(c => c.Name == name);
            if (found == null)
            {
                found = new DfdClass { Name = name };
                Classes.Add(found);
            }
            return found;
        }
    }

    public class DfdClass
    {
        internal string Name { get; set; }
        internal List<DfdLayer> Layers { get; } = new List<DfdLayer>();

        public DfdLayer FindOrCreateLayer(string name)
        {
            DfdLayer found = Layers.Find(l => l.Name == name);
            if (found == null)
            {
                found = new DfdLayer { Name = name };
                Layers.Add(found);
            }
            return found;
        }
    }

    public class DfdLayer
    {
        internal string Name { get; set; }
        internal List<DfdElementLine> Lines { get; } = new List<DfdElementLine>();

        public DfdElementLine CreateLine(string name)
        {
            var line = new DfdElementLine { Name = name };
            Lines.Add(line);
            return line;
        }
    }

    public class DfdElementLine
    {
        internal string Name { get; set; }
        internal List<DfPoint> Points { get; } = new List<DfPoint>();

        public bool AutoClose { get; set; }

        public void AddPoint(double x, double y)
        {
            Points.Add(new DfPoint(x, y));
        }
    }

    public class DfdStreamWriter : IDisposable
    {
        private readonly StreamWriter writer;

        public DfdStreamWriter(string path)
        {
            writer = new StreamWriter(path);
        }

        public async Task WriteDocumentAsync(DfdDocument document)
        {
            foreach (DfdClass dfdClass in document.Classes)
            {
                await writer.WriteLineAsync("class " + dfdClass.Name);
                foreach (DfdLayer layer in dfdClass.Layers)
                {
                    await writer.WriteLineAsync("layer " + layer.Name);
                    foreach (DfdElementLine line in layer.Lines)
                    {
                        await writer.WriteLineAsync("line " + line.Name + (line.AutoClose ? " closed" : " open"));
                        foreach (DfPoint point in line.Points)
                        {
                            await writer.WriteLineAsync(string.Format(CultureInfo.InvariantCulture, "{0} {1}", point.X, point.Y));
                        }
                    }
                }
            }
            await writer.FlushAsync();
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
