/*
 * Holds the settings for laying out wells around a center point (X, Y), stores them as key=value
 * lines under a [pages] section, and turns them into candidate well coordinates. ReadData and
 * WriteData both resolve FilePath against DataRootPath and use the same keys, so a file written by
 * one can be read back by the other. CalculateStartDfPoints expands the center into a deduplicated
 * lattice spaced OffsetX by OffsetY out to LayerCount steps, calling GenerateLine for each layer
 * and direction. CalculateStartDfPoint instead shifts a single start point toward a corner, either
 * by row and column spans or by the plain offsets.
 */
using DfdIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Text;

namespace BELVOLOR.Construction.Util
{
    public class WellDeployParameter
    {
        [Browsable(false)]
        public string FilePath { get; set; }

        [Category("网格布井"), DisplayName("偏移量X"), ReadOnly(false)]
        public int OffsetX { get; set; } = 100;

        [Category("网格布井"), DisplayName("偏移量Y"), ReadOnly(false)]
        public int OffsetY { get; set; } = 100;

        [Category("网格布井"), DisplayName("中心布井层数"), ReadOnly(false)]
        public int LayerCount { get; set; } = 1;

        #region 左右布井输入项
        /// <summary>
        /// 行数
        /// </summary>
        [Category("网格布井"), DisplayName("排数"), ReadOnly(true)]
        public int RowCount { get; set; } = 2;

        /// <summary>
        /// 行间距
        /// </summary>
        [Category("网格布井"), DisplayName("排间隔"), ReadOnly(true)]
        public int RowSpan { get; set; } = 50;

        /// <summary>
        /// 列数
        /// </summary>
        [Category("网格布井"), DisplayName("列数"), ReadOnly(true)]
        public int ColumnCount { get; set; } = 2;

        /// <summary>
        /// 列间距
        /// </summary>
        [Category("网格布井"), DisplayName("列间隔"), ReadOnly(true)]
        public int ColumnSpan { get; set; } = 150;

        /// <summary>
        /// 开始方向
        /// </summary>
        [Category("网格布井"), DisplayName("部署方向")]
        public WellDeployDirection DeployDirection { get; set; } = WellDeployDirection.中心;
        #endregion

        public WellDeployParameter()
        {

        }

        public WellDeployParameter(string filePath)
        {
            FilePath = filePath;
        }

        [Category("网格布井"), DisplayName("井号"), ReadOnly(true), Editor("BELVOLOR.Construction.NewLook.Editor.EditorDropdownWellName, KEPlatform", typeof(UITypeEditor))]
        public string JH { get; set; }

        [Category("网格布井"), ReadOnly(false)]
        public double X { get; set; }

        [Category("网格布井"), ReadOnly(false)]
        public double Y { get; set; }

        [Category("网格布井"), DisplayName("角度")]
        public int DeployAngle { get; set; }

        [Browsable(false)]
        public string DataRootPath { get; set; }

        public void ComputeStep()
        {
        }

        /// <summary>
        /// Returns false when the resolved file does not exist and true after loading. FilePath and
        /// DataRootPath must both be non-null, because StartsWith is called on one with the other
        /// as its argument. A FilePath that does not already begin with DataRootPath is treated as
        /// relative to it.
        /// </summary>
        public bool ReadData()
        {
            var path = FilePath;
            if (!FilePath.StartsWith(DataRootPath))
            {
                path = Path.Combine(DataRootPath, FilePath);
            }
            if (!File.Exists(path))
            {
                return false;
            }

            // FilePath is replaced by the stored input value, which WriteData sets to the full
            // path it wrote to, so a round trip leaves FilePath pointing at the same file.
            FilePath = INIHelper.Read("pages", "input", string.Empty, path);
            JH = INIHelper.Read("pages", "jh", string.Empty, path);
            // Each numeric key is read with the current property value as the default argument,
            // and an empty result leaves the property untouched; non-numeric text makes
            // Convert.ToInt32 throw FormatException.
            var cc = INIHelper.Read("pages", "columnCount", ColumnCount.ToString(), path);
            if (cc.Length > 0)
            {
                ColumnCount = Convert.ToInt32(cc);
            }
            var rc = INIHelper.Read("pages", "rowCount", RowCount.ToString(), path);
            if (rc.Length > 0)
            {
                RowCount = Convert.ToInt32(rc);
            }
            var rs = INIHelper.Read("pages", "rowSpan", RowSpan.ToString(), path);
            if (rs.Length > 0)
            {
                RowSpan = Convert.ToInt32(rs);
            }
            var cs = INIHelper.Read("pages", "columnSpan", ColumnSpan.ToString(), path);
            if (cs.Length > 0)
            {
                ColumnSpan = Convert.ToInt32(cs);
            }
            var da = INIHelper.Read("pages", "deployAngle", DeployAngle.ToString(), path);
            if (da.Length > 0)
            {
                DeployAngle = Convert.ToInt32(da);
            }
            var ox = INIHelper.Read("pages", "offsetX", OffsetX.ToString(), path);
            if (ox.Length > 0)
            {
                OffsetX = Convert.ToInt32(ox);
            }
            var oy = INIHelper.Read("pages", "offsetY", OffsetY.ToString(), path);
            if (oy.Length > 0)
            {
                OffsetY = Convert.ToInt32(oy);
            }
            var x = INIHelper.Read("pages", "x", "-1", path);
            if (x.Length > 0)
            {
                X = Convert.ToDouble(x);
            }
            var y = INIHelper.Read("pages", "y", "-1", path);
            if (y.Length > 0)
            {
                Y = Convert.ToDouble(y);
            }
            var index = INIHelper.Read("pages", "direction", "0", path);
            if (index.Length > 0)
            {
                DeployDirection = (WellDeployDirection)Convert.ToInt32(index);
            }
            var layer = INIHelper.Read("pages", "layerCount", "1", path);
            if (layer.Length > 0)
            {
                LayerCount = Convert.ToInt32(layer);
            }
            return true;
        }

        /// <summary>
        /// Returns false for a null or empty FilePath; otherwise prefixes DataRootPath when needed,
        /// stores that combined path back into FilePath, and overwrites the file.
        /// </summary>
        public bool WriteData()
        {
            string path = FilePath;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!FilePath.StartsWith(DataRootPath))
            {
                path = Path.Combine(DataRootPath, FilePath);
                FilePath = path;
            }
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.Default))
            {
                // Writes the same keys ReadData reads, with CRLF separators and no trailing
                // newline; input receives the resolved FilePath and direction the enum's integer
                // value.
                string s = string.Format("[pages]\r\ninput={0}\r\njh={1}\r\nx={2}\r\ny={3}\r\nrowCount={4}\r\nrowSpan={5}\r\ncolumnCount={6}\r\ncolumnSpan={7}\r\ndeployAngle={8}\r\noffsetX={9}\r\noffsetY={10}\r\ndirection={11}\r\nlayerCount={12}", FilePath, JH, X, Y, RowCount, RowSpan, ColumnCount, ColumnSpan, DeployAngle, OffsetX, OffsetY, (int)DeployDirection, LayerCount);
                writer.Write(s);
            }
            return true;
        }

        /// <summary>
        /// Returns an empty list when LayerCount is below 1. Otherwise the four diagonal rectangles
        /// of each layer together cover the full square around the center, giving (2 * LayerCount +
        /// 1) squared points; with offsets of 100 around (0, 0) and LayerCount 1, that is the 3 x 3
        /// lattice from (-100, -100) to (100, 100).
        /// </summary>
        public List<DfPoint> CalculateStartDfPoints()
        {
            // A zero or negative step would keep GenerateLine's while loops from advancing past
            // their bounds.
            if (OffsetX <= 0 || OffsetY <= 0)
            {
                return new List<DfPoint>();
            }

            List<WellDeployCenterFullDirection> directions = Enum.GetValues(typeof(WellDeployCenterFullDirection)).Cast<WellDeployCenterFullDirection>().ToList();
            List<DfPoint> allPoints = new List<DfPoint>();
            for (int layer = 1; layer <= LayerCount; layer++) // 布井 layer 层
            {
                foreach (WellDeployCenterFullDirection direction in directions)
                {
                    allPoints.AddRange(GenerateLine(new DfPoint(X, Y), layer, direction));
                }
            }

            // Rectangles overlap, and every one of them includes the center, so points repeat;
            // duplicates are dropped by comparing their "X,Y" text, keeping the first occurrence.
            List<DfPoint> pointCenters = new List<DfPoint>();

            List<string> xys = new List<string>();
            foreach (DfPoint p in allPoints)
            {
                var xy = $"{p.X},{p.Y}";
                if (!xys.Contains(xy))
                {
                    xys.Add(xy);
                    pointCenters.Add(p);
                }
            }

            // Orders the result by descending Y, and by ascending X within equal Y.
            return pointCenters.OrderByDescending(p => p.Y).ThenBy(p => p.X).ToList();
        }

        /// <summary>
        /// Moves a corner layer * offset away from startPoint in the given direction and returns
        /// every lattice point of the rectangle spanned by the start and that corner. Straight
        /// directions therefore give a line and diagonal ones fill a block. For example, start (0,
        /// 0), layer 2, 右上 and offsets of 100 give corner (200, 200) and nine points from (0, 0) to
        /// (200, 200); 上 with layer 2 gives (0, 0), (0, 100), (0, 200).
        /// </summary>
        private List<DfPoint> GenerateLine(DfPoint startPoint, int layer, WellDeployCenterFullDirection direction)
        {
            List<DfPoint> points = new List<DfPoint>();
            double x1 = startPoint.X;
            double y1 = startPoint.Y;
            double x2 = x1;
            double y2 = y1;
            int offsetX = OffsetX;
            int offsetY = OffsetY;
            switch (direction)
            {
                case WellDeployCenterFullDirection.上:
                    y2 += (layer * offsetY);
                    break;
                case WellDeployCenterFullDirection.下:
                    y2 -= (layer * offsetY);
                    break;
                case WellDeployCenterFullDirection.左:
                    x2 -= (layer * offsetX);
                    break;
                case WellDeployCenterFullDirection.右:
                    x2 += (layer * offsetX);
                    break;
                case WellDeployCenterFullDirection.左上:
                    x2 -= (layer * offsetX); y2 += (layer * offsetY);
                    break;
                case WellDeployCenterFullDirection.右上:
                    x2 += (layer * offsetX); y2 += (layer * offsetY);
                    break;
                case WellDeployCenterFullDirection.左下:
                    x2 -= (layer * offsetX); y2 -= (layer * offsetY);
                    break;
                case WellDeployCenterFullDirection.右下:
                    x2 += (layer * offsetX); y2 -= (layer * offsetY);
                    break;
                // A direction not matched above leaves the corner on startPoint, so only
                // startPoint itself is returned.
                default:
                    break;
            }
            // Steps run from the smaller to the larger coordinate on each axis, so left and down
            // directions produce the same ascending order as right and up.
            var minX = Math.Min(x1, x2);
            while (minX <= Math.Max(x1, x2))
            {
                var minY = Math.Min(y1, y2);
                while (minY <= Math.Max(y1, y2))
                {
                    DfPoint point = new DfPoint(minX, minY);
                    points.Add(point);
                    minY += offsetY;
                }
                minX += offsetX;
            }

            return points;
        }


        /// <summary>
        /// 计算左右布井起始点
        /// </summary>
        public DfPoint CalculateStartDfPoint(WellDeployDirection direction, DfPoint startPoint, int rowIndex = -1, int columnIndex = -1)
        {
            // The default index of -1 gives no span on its axis; with -1 on both, isInside is false
            // and the plain offsets are used instead.
            int colSpan = Math.Max(columnIndex, 0) * ColumnSpan;
            int rowSpan = Math.Max(rowIndex, 0) * RowSpan;
            if (startPoint == null)
            {
                startPoint = new DfPoint(X, Y);
            }
            // isInside holds when either index is at least 1 with a positive span; the corner is
            // then reached purely by the spans, e.g. 右上 with rowIndex 1, columnIndex 2, RowSpan 50
            // and ColumnSpan 150 gives (startX + 300, startY + 50).
            bool isInside = (colSpan > 0 || rowSpan > 0); // 内部，中心布井，正好是行列偏移量的情况
            // The plain offsets apply only for an index of -1, with rowIndex controlling the X
            // offset and columnIndex the Y offset. With both indices 0, both offsets are 0 and the
            // start point comes back unchanged; with both at -1 and the default offsets, 左上 gives
            // (startX - 100, startY + 100).
            int offsetX = rowIndex == -1 ? OffsetX : 0; // 排偏移
            int offsetY = columnIndex == -1 ? OffsetY : 0;  // 列偏移
            DfPoint point = new DfPoint();
            switch (direction)
            {
                case WellDeployDirection.左上:
                    if (isInside)
                    {
                        point.X = startPoint.X - colSpan;
                        point.Y = startPoint.Y + rowSpan;
                    }
                    else
                    {
                        point = new DfPoint(startPoint.X - offsetX, startPoint.Y + offsetY);
                    }
                    break;
                case WellDeployDirection.右上:
                    if (isInside)
                    {
                        point.X = startPoint.X + colSpan;
                        point.Y = startPoint.Y + rowSpan;
                    }
                    else
                    {
                        point = new DfPoint(startPoint.X + offsetX, startPoint.Y + offsetY);
                    }
                    break;
                case WellDeployDirection.左下:
                    if (isInside)
                    {
                        point.X = startPoint.X - colSpan;
                        point.Y = startPoint.Y - rowSpan;
                    }
                    else
                    {
                        point = new DfPoint(startPoint.X - offsetX, startPoint.Y - offsetY);
                    }
                    break;
                case WellDeployDirection.右下:
                    if (isInside)
                    {
                        point.X = startPoint.X + colSpan;
                        point.Y = startPoint.Y - rowSpan;
                    }
                    else
                    {
                        point = new DfPoint(startPoint.X + offsetX, startPoint.Y - offsetY);
                    }
                    break;
                case WellDeployDirection.中心:
                default:
                    // 中心 and any value not listed above return a new point at startPoint with no
                    // offset.
                    point = new DfPoint(startPoint.X, startPoint.Y);
                    break;
            }
            return point;
        }
    }
}
