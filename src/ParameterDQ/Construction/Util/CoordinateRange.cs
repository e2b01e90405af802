/*
 * Holds a file path, an optional X/Y/Z table and nullable minimum and maximum bounds for each
 * axis. InitDataTable gives Table three untyped columns, X, Y and Z, which the range readers fill
 * row by row.
 */
using System.Data;

namespace ParameterDQ.Construction.Util
{
    public class CoordinateRange
    {
        public string Path { get; set; }
        public DataTable Table { get; set; }

        public double? XMax { get; set; }

        public double? XMin { get; set; }

        public double? YMax { get; set; }

        public double? YMin { get; set; }

        public double? ZMax { get; set; }

        public double? ZMin { get; set; }

        public void InitDataTable()
        {
            Table = new DataTable();
            Table.Columns.Add("X");
            Table.Columns.Add("Y");
            Table.Columns.Add("Z");
        }
    }
}
