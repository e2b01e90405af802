/*
 * Turns delimited point text into output files and computes coordinate bounds. CreateCurveDfd and
 * CreateXYZData share a producer/consumer pattern: the caller's async loop reads lines into a
 * ConcurrentQueue, while a background thread from TaskUtils.RunThread drains the queue, picks
 * fields by index and writes either a DFD curve layer or comma-separated XYZ text. A
 * CancellationTokenSource, fired one second after the last enqueue, ends that thread's loop.
 * CountLines runs first to size the progress reports. ReadXYZRange and ReadXYZDataTableRange scan
 * a file or table into a CoordinateRange, and CreateXyz copies an XYZ file while dropping listed
 * wells.
 */
using DfdIO.Elements;
using Valretra.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ParameterDQ.Construction.Util
{
    /// <summary>
    /// 曲线数据处理
    /// </summary>
    public static class ParameterDataWriter
    {
        /// <summary>
        /// One parsed curve row kept as raw strings; X and Y are parsed only when saveToLayer adds
        /// the row to a line.
        /// </summary>
        private class LineData
        {
            public string Name { get; set; }
            public string X { get; set; }
            public string Y { get; set; }
        }

        /// <summary>
        /// Running bounds per axis, filled by CreateXYZData; each bound stays null until its axis
        /// receives a first value.
        /// </summary>
        public class RangeData
        {
            public double? MaxX { get; set; }
            public double? MaxY { get; set; }
            public double? MaxZ { get; set; }
            public double? MinX { get; set; }
            public double? MinY { get; set; }
            public double? MinZ { get; set; }

            /// <summary>
            /// The first value sets both MinX and MaxX, and later values widen them; for example, 5
            /// then 2 then 9 gives MinX 2 and MaxX 9. UpdateY and UpdateZ follow the same pattern.
            /// </summary>
            public void UpdateX(double value)
            {
                if (MinX == null)
                {
                    MinX = value;
                }
                else
                {
                    MinX = Math.Min(MinX.Value, value);
                }

                if (MaxX == null)
                {
                    MaxX = value;
                }
                else
                {
                    MaxX = Math.Max(MaxX.Value, value);
                }
            }

            public void UpdateY(double value)
            {
                if (MinY == null)
                {
                    MinY = value;
                }
                else
                {
                    MinY = Math.Min(MinY.Value, value);
                }

                if (MaxY == null)
                {
                    MaxY = value;
                }
                else
                {
                    MaxY = Math.Max(MaxY.Value, value);
                }
            }

            public void UpdateZ(double value)
            {
                if (MinZ == null)
                {
                    MinZ = value;
                }
                else
                {
                    MinZ = Math.Min(MinZ.Value, value);
                }

                if (MaxZ == null)
                {
                    MaxZ = value;
                }
                else
                {
                    MaxZ = Math.Max(MaxZ.Value, value);
                }
            }
        }

        /// <summary>
        /// With RemoveEmptyEntries, runs of these delimiters collapse, so "1, 2,,3" splits into the
        /// three fields 1, 2 and 3, and a trailing CR is dropped.
        /// </summary>
        static char[] separator = new char[] { '\r', '\n', '\t', ',', ' ' };

        /// <summary>
        /// Reads name, X and Y fields from stream and writes one DFD layer named layername to
        /// outputfile, grouping rows into lines. xIndex, yIndex and nameIndex are field positions
        /// after splitting, the first skip lines are discarded, and autoClose is copied to each
        /// line. The returned task ends once the worker thread has written the document.
        /// </summary>
        public static async Task CreateCurveDfd(Stream stream, string outputfile, string layername, int skip, bool autoClose, int xIndex = 0, int yIndex = 1, int nameIndex = 2, DelegateProgress progress = null)
        {
            ConcurrentQueue<string> queue = new ConcurrentQueue<string>();
            CancellationTokenSource source = new CancellationTokenSource();
            // Decided from the first two parsed rows. True when they share a name: each run of
            // equal names then becomes one line. False when the names differ: a line then ends
            // when a row repeats the first name of the current line.
            bool? nameIsGroup = null;
            int count = 0;
            // The largest field index a row must reach; rows with fewer fields are skipped.
            int maxIndex = new[] { xIndex, yIndex, nameIndex }.Max();
            var lineCount = stream.CountLines(Encoding.Default);
            // reportCount is the stride between progress reports, about a twentieth of the lines.
            // The +1 keeps it above zero when there are fewer than 20 lines, so the modulo never
            // divides by zero. For example, 1000 lines gives 51, with reports at 51, 102 and so
            // on.
            long reportCount = lineCount / 20 + 1, current = 0;
            var task = TaskUtils.RunThread(() =>
             {
                 var ct = source.Token;
                 AutoResetEvent eventReset = new AutoResetEvent(false);
                 using (DfdStreamWriter writer = new DfdStreamWriter(outputfile))
                 {
                     DfdDocument doc = new DfdDocument();
                     var layer = doc.FindOrCreateClass("Layer").FindOrCreateLayer(layername);
                     List<LineData> listLine = new List<LineData>();

                     // Turns the buffered rows into one line named name in dfdLayer, leaving out
                     // rows whose X or Y does not parse. The buffer is then cleared so the caller
                     // can start the next line; an empty buffer adds nothing.
                     void saveToLayer(DfdLayer dfdLayer, string name, List<LineData> listData)
                     {
                         if (listData.Count > 0)
                         {
                             DfdElementLine line = dfdLayer.CreateLine(name);
                             line.AutoClose = autoClose;
                             foreach (var item in listData)
                             {
                                 if (double.TryParse(item.X, out double x) && double.TryParse(item.Y, out double y))
                                 {
                                     line.AddPoint(x, y);
                                 }
                             }
                             listData.Clear();
                         }
                     }
                     // Callbacks run on the thread pool, so a slow handler does not hold up the
                     // worker, but their order is not guaranteed.
                     void report(long cur, long total)
                     {
                         Task.Run(() =>
                         {
                             progress?.Invoke(cur, total);
                         });
                     }

                     // Returns null for rows too short for maxIndex; for example, with indices 0,
                     // 1 and 2 a row needs at least three fields.
                     LineData formateLine(string line)
                     {
                         var arr = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                         if (arr.Length > maxIndex)
                         {
                             return new LineData()
                             {
                                 Name = arr[nameIndex],
                                 X = arr[xIndex],
                                 Y = arr[yIndex]
                             };
                         }
                         return null;
                     }
                     // Loops until the token is cancelled, one second after the reader has queued
                     // the last line; each pass drains every queued line.
                     while (!ct.IsCancellationRequested)
                     {
                         // Nothing sets this event, so WaitOne only pauses up to 200 ms between
                         // drains.
                         eventReset.WaitOne(200);
                         while (queue.TryDequeue(out string line))
                         {
                             // Every dequeued line is counted, including comment lines and short
                             // rows, so progress keeps pace with lineCount.
                             current++;
                             if (progress != null && current % reportCount == 0)
                             {
                                 report(current, lineCount);
                             }

                             if (line.StartsWith("#"))
                             {
                                 continue;
                             }
                             var lineData = formateLine(line);
                             if (lineData == null)
                             {
                                 continue;
                             }
                             else
                             {
                                 // Until the mode is known, the first two rows are only buffered.
                                 if (nameIsGroup == null)
                                 {
                                     listLine.Add(lineData);
                                     if (listLine.Count == 2)
                                     {
                                         nameIsGroup = listLine[0].Name == lineData.Name;
                                     }
                                 }
                                 else if (nameIsGroup == true)
                                 {
                                     // Grouped mode: a new name closes the current line under its
                                     // shared name, and the row then starts the next line.
                                     if (listLine[0].Name == lineData.Name)
                                     {
                                         listLine.Add(lineData);
                                     }
                                     else
                                     {
                                         saveToLayer(layer, listLine[0].Name, listLine);
                                         listLine.Add(lineData);
                                     }
                                 }
                                 else
                                 {
                                     // Ungrouped mode: meeting the current line's first name again
                                     // closes the line, named by a running counter (1, 2, 3 and so
                                     // on), and the row starts the next line.
                                     if (listLine[0].Name != lineData.Name)
                                     {
                                         listLine.Add(lineData);
                                     }
                                     else
                                     {
                                         saveToLayer(layer, (++count).ToString(), listLine);
                                         listLine.Add(lineData);
                                     }
                                 }
                             }
                         }
                     }

                     // Whatever is still buffered becomes a line named last, and the document is
                     // written before the using disposes the writer.
                     saveToLayer(layer, "last", listLine);
                     writer.WriteDocumentAsync(doc).Wait();
                 }
             });

            using (var reader = new StreamReader(stream))
            {
                // Skipped lines also advance current, because lineCount includes them.
                for (int i = 0; i < skip; i++)
                {
                    if (!reader.EndOfStream)
                    {
                        await reader.ReadLineAsync();
                        current++;
                    }
                }
                while (!reader.EndOfStream)
                {
                    string line = await reader.ReadLineAsync();
                    queue.Enqueue(line);
                }
            }
            // Gives the worker one second after the last enqueue before its loop stops.
            source.CancelAfter(1000);
            await task;
        }

        /// <summary>
        /// Copies the X, Y and Z fields of each row, plus M and N when both of their indices are
        /// given, from stream into outputfile as comma-joined text, and returns the X, Y and Z
        /// bounds. The reader/worker split, skip handling and progress stride are the same as in
        /// CreateCurveDfd.
        /// </summary>
        public static async Task<RangeData> CreateXYZData(Stream stream, string outputfile, int skip, int xIndex, int yIndex, int zIndex, int? mIndex, int? nIndex, DelegateProgress progress = null)
        {
            ConcurrentQueue<string> queue = new ConcurrentQueue<string>();
            CancellationTokenSource source = new CancellationTokenSource();
            void report(long cur, long total)
            {
                Task.Run(() =>
                {
                    progress?.Invoke(cur, total);
                });
            }

            RangeData data = new RangeData();
            // A null mIndex or nIndex counts as 0 here, so it never raises the required field
            // count.
            int maxIndex = new[] { xIndex, yIndex, zIndex, mIndex ?? 0, nIndex ?? 0 }.Max();
            var lineCount = stream.CountLines(Encoding.Default);
            long reportCount = lineCount / 20 + 1, current = 0;
            var task = TaskUtils.RunThread(() =>
            {
                var ct = source.Token;
                AutoResetEvent eventReset = new AutoResetEvent(false);
                // The 800 KB buffer batches the many small WriteLine calls. Returning from the
                // loop leaves these usings, which flush and close the file.
                using (var fs = File.Create(outputfile))
                using (var buffer = new BufferedStream(fs, 1024 * 800))
                using (StreamWriter writer = new StreamWriter(buffer))
                {
                    while (true)
                    {
                        if (ct.IsCancellationRequested)
                        {
                            return;
                        }
                        // Only a timed pause of up to 100 ms; nothing signals the event.
                        eventReset.WaitOne(100);
                        while (queue.TryDequeue(out string line))
                        {
                            current++;
                            if (progress != null && current % reportCount == 0)
                            {
                                report(current, lineCount);
                            }

                            if (line.StartsWith("#"))
                            {
                                continue;
                            }
                            var arr = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length > maxIndex)
                            {
                                // Fields are parsed with '.' as the decimal point whatever the
                                // culture. Only the bounds use the parsed doubles; the original
                                // text is what gets written.
                                double x = csFastFloat.FastDoubleParser.ParseDouble(arr[xIndex], System.Globalization.NumberStyles.Float, '.');
                                double y = csFastFloat.FastDoubleParser.ParseDouble(arr[yIndex], System.Globalization.NumberStyles.Float, '.');
                                double z = csFastFloat.FastDoubleParser.ParseDouble(arr[zIndex], System.Globalization.NumberStyles.Float, '.');
                                data.UpdateX(x);
                                data.UpdateY(y);
                                data.UpdateZ(z);
                                //书写传可选参数
                                var listStr = new List<string>() { arr[xIndex], arr[yIndex], arr[zIndex] };
                                // With only one of mIndex and nIndex set, rows keep three fields.
                                if (mIndex != null && nIndex != null)
                                {
                                    listStr.Add(arr[mIndex.Value]);
                                    listStr.Add(arr[nIndex.Value]);
                                }

                                writer.WriteLine(string.Join(",", listStr));
                            }
                        }
                    }
                }
            });

            using (var reader = new StreamReader(stream))
            {
                for (int i = 0; i < skip; i++)
                {
                    if (!reader.EndOfStream)
                    {
                        await reader.ReadLineAsync();
                        current++;
                    }
                }
                while (!reader.EndOfStream)
                {
                    string line = await reader.ReadLineAsync();
                    queue.Enqueue(line);
                }
            }
            source.CancelAfter(1000);
            await task;
            return data;
        }

        public static CoordinateRange ReadXYZDataTableRange(DataTable table, bool writeDatatable = false)
        {
            CoordinateRange coordinateRange = new CoordinateRange() { Path = string.Empty };
            if (writeDatatable)
            {
                coordinateRange.InitDataTable();
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                double x = Convert.ToDouble(table.Rows[i][0]);
                double y = Convert.ToDouble(table.Rows[i][1]);
                double z = Convert.ToDouble(table.Rows[i][2]);
                // A null bound is seeded with int.MaxValue or int.MinValue so the first row sets
                // it; for example, x = 5 gives XMin = Math.Min(2147483647, 5) = 5 for values
                // within the int range.
                coordinateRange.XMin = Math.Min(coordinateRange.XMin ?? int.MaxValue, x);
                coordinateRange.XMax = Math.Max(coordinateRange.XMax ?? int.MinValue, x);
                coordinateRange.YMin = Math.Min(coordinateRange.YMin ?? int.MaxValue, y);
                coordinateRange.YMax = Math.Max(coordinateRange.YMax ?? int.MinValue, y);
                coordinateRange.ZMin = Math.Min(coordinateRange.ZMin ?? int.MaxValue, z);
                coordinateRange.ZMax = Math.Max(coordinateRange.ZMax ?? int.MinValue, z);
                if (writeDatatable)
                {
                    coordinateRange.Table.Rows.Add(x, y, z);
                }
            }
            return coordinateRange;
        }

        /// <summary>
        /// 已知井数据中，去掉要剔除的井生成xyz
        /// </summary>
        /// <param name="oldFile">xyyzf(x,y),包含井名的xyz</param>
        /// <param name="excludeWells">不使用的井</param>
        /// <returns></returns>
        public static string CreateXyz(string oldFile, List<string> excludeWells = null)
        {
            FileInfo info = new FileInfo(oldFile);
            // The output goes beside the input, with _Grid.xyz appended to the full name, so
            // wells.txt becomes wells.txt_Grid.xyz. An existing file there is overwritten.
            string path = Path.Combine(info.Directory.FullName, info.Name + "_Grid.xyz");
            long length = info.Length;
            // Mapping an empty file throws; the using closes the writer then too. The random map
            // name keeps it from clashing with another named map.
            using (StreamWriter streamWriter = new StreamWriter(path))
            using (MemoryMappedFile memoryMappedFile = MemoryMappedFile.CreateFromFile(oldFile, FileMode.Open, Guid.NewGuid().ToString()))
            {
                using (MemoryMappedViewStream stream = memoryMappedFile.CreateViewStream(0L, length))
                {
                    using (StreamReader streamReader = new StreamReader(stream, Encoding.GetEncoding("GB2312")))
                    {
                        string line;
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            string[] fields = line.Split(',');
                            // Rows with at least three fields keep only X, Y and Z. The fourth
                            // field is the well name checked against excludeWells. Rows with
                            // exactly three fields, or any row when excludeWells is null, are
                            // copied.
                            if (fields.Length >= 3)
                            {
                                if (fields.Length >= 4 && excludeWells != null)
                                {
                                    if (!excludeWells.Contains(fields[3]))
                                    {
                                        streamWriter.WriteLine(fields[0] + "," + fields[1] + "," + fields[2]);
                                    }
                                }
                                else
                                {
                                    streamWriter.WriteLine(fields[0] + "," + fields[1] + "," + fields[2]);
                                }
                            }
                            else
                            {
                                // Shorter rows become blank lines, so every input line except
                                // those of excluded wells gives one output line.
                                streamWriter.WriteLine();
                            }
                        }
                    }
                }
            }
            GC.Collect();
            return path;
        }

        /// <summary>
        /// Gives the same bounds as ReadXYZDataTableRange, but reads a text file through a memory
        /// map, skips rows with fewer than three fields and sets Path to filepath.
        /// </summary>
        public static CoordinateRange ReadXYZRange(string filepath, bool writeDatatable = false)
        {
            CoordinateRange coordinateRange = new CoordinateRange
            {
                Path = filepath
            };
            if (writeDatatable)
            {
                coordinateRange.InitDataTable();
            }
            long length = new FileInfo(filepath).Length;
            using (MemoryMappedFile mmf = MemoryMappedFile.CreateFromFile(filepath, FileMode.Open, Guid.NewGuid().ToString()))
            {
                using (var stream = mmf.CreateViewStream(0, length))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        while (!reader.EndOfStream)
                        {
                            var arr = reader.ReadLine().Split(separator, StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length >= 3)
                            {
                                double x = Convert.ToDouble(arr[0]), y = Convert.ToDouble(arr[1]), z = Convert.ToDouble(arr[2]);
                                coordinateRange.XMin = Math.Min(coordinateRange.XMin ?? int.MaxValue, x);
                                coordinateRange.XMax = Math.Max(coordinateRange.XMax ?? int.MinValue, x);

                                coordinateRange.YMin = Math.Min(coordinateRange.YMin ?? int.MaxValue, y);
                                coordinateRange.YMax = Math.Max(coordinateRange.YMax ?? int.MinValue, y);
                                // A NaN Z is left out of the Z bounds but is still added to the
                                // table.
                                if (!double.IsNaN(z))
                                {
                                    coordinateRange.ZMin = Math.Min(coordinateRange.ZMin ?? int.MaxValue, z);
                                    coordinateRange.ZMax = Math.Max(coordinateRange.ZMax ?? int.MinValue, z);
                                }
                                if (writeDatatable)
                                {
                                    coordinateRange.Table.Rows.Add(x, y, z);
                                }
                            }
                        }
                        return coordinateRange;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the stream into lines byte by byte, taking each byte as one char, so only
        /// single-byte text keeps its characters. CR is dropped and LF ends a line. lineParser
        /// receives the same reused StringBuilder each time, so it must copy whatever it keeps.
        /// Bytes after the last LF reach the builder but are never passed on. Any failure is
        /// rethrown wrapped, with the original as the inner exception.
        /// </summary>
        private static void FastParse(
           Stream reader,
           Action<StringBuilder> lineParser)
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                bool eof = false;
                while (reader.CanRead)
                {
                    stringBuilder.Clear();
                    while (!eof)
                    {
                        int current = reader.ReadByte();
                        if (current == -1)//文件末尾
                        {
                            eof = true;
                            break;
                        }
                        char ch = (char)current;
                        if (ch != '\r')
                        {
                            if (ch == '\n')
                            {
                                break;
                            }
                            stringBuilder.Append(ch);
                        }
                    }
                    if (eof)
                    {
                        break;
                    }
                    lineParser(stringBuilder);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("File could not be parsed", ex);
            }
        }

    }
}
