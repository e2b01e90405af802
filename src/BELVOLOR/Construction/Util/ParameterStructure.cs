/*
 * Two parameter sets for structure drawing. ParameterStructure is a property-grid view of the
 * basic settings. StructureCalculateParameter is a flat struct whose MarshalAs attributes fix each
 * field's native type, so it can be passed across interop in field order. The two name some
 * settings differently, such as CloseDis and CloseDistance or MinAngle and MiniAngle, and
 * FaultFilter is a double in one and a bool in the other.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// 绘图参数
    /// </summary>
    public struct ParameterStructure
    {
        /// <summary>
        /// Leading tabs sort ahead of ordinary characters, so ExtendDis, with the most tabs, lists
        /// first and FaultCloseDis, with the fewest, lists last.
        /// </summary>
        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\t\t\t\t\tExtendDis")]
        public double ExtendDis { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\t\t\t\tCloseDis")]
        public double CloseDis { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\t\t\tMinArea")]
        public double MinArea { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\t\tOffsetDis")]
        public double OffsetDis { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\tMinAngle")]
        public double MinAngle { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\t\t\tRedundant")]
        public double Redundant { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\t\tRadius")]
        public double Radius { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\t\t\tLimitNum")]
        public int LimitNum { get; set; }

        [Category("	基本"), DisplayName("\t\t\t\tFaultFilter")]
        public double FaultFilter { get; set; }

        [Category("	基本"), DisplayName("\t\t\tFaultCloseDis")]
        public double FaultCloseDis { get; set; }
    }

    /// <summary>
    /// 绘图参数
    /// </summary>
    public struct StructureCalculateParameter
    {
        /// <summary>
        /// R8 is an 8-byte double and I4 a 4-byte int. The declaration order of the fields is the
        /// order native code sees.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MinimumArea;
        [MarshalAs(UnmanagedType.I4)]
        public int LimitNum;
        /// <summary>
        /// U1 marshals the bool as one byte instead of the 4-byte Win32 BOOL used by default.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool FaultFilter;
        [MarshalAs(UnmanagedType.R8)]
        public double FaultCloseDis;


        [MarshalAs(UnmanagedType.R8)]
        public double CloseDistance;
        [MarshalAs(UnmanagedType.R8)]
        public double ExtendDis;
        [MarshalAs(UnmanagedType.R8)]
        public double OffsetDis;
        [MarshalAs(UnmanagedType.R8)]
        public double MiniAngle;
        [MarshalAs(UnmanagedType.R8)]
        public double Redundant;
        [MarshalAs(UnmanagedType.R8)]
        public double Radius;

        [MarshalAs(UnmanagedType.U1)]
        public bool Smooth;
        [MarshalAs(UnmanagedType.R8)]
        public double Zoomin;
        [MarshalAs(UnmanagedType.R8)]
        public double UnitSacle;
        [MarshalAs(UnmanagedType.R8)]
        public double MinDepth;
        [MarshalAs(UnmanagedType.R8)]
        public double MaxDepth;
        /// <summary>
        /// The enum crosses as a 4-byte integer.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public StructureType ShapeTypes;

        /// <summary>
        /// ByValTStr places a fixed 128-character buffer inline in the struct, and a longer string
        /// is cut to fit along with its terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string CurveLayer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string FaultageLayer;

        /// <summary>
        /// 构造过程计算参数 
        /// </summary>
        /// <param name="minimumArea">最小面积</param>
        /// <param name="limitNum">断层条数限制</param>
        /// <param name="faultFilter">断层距离过滤</param>
        /// <param name="faultCloseDis">断层过滤</param>
        /// <param name="m_dCloseDistance">闭合距离</param>
        /// <param name="extendDis">延长距离</param>
        /// <param name="offsetDis">偏距距离</param>
        /// <param name="miniAngle">最小角度</param>
        /// <param name="redundant">冗余系数</param>
        /// <param name="radius">广义半径</param>
        /// <param name="smooth">是否平滑</param>
        /// <param name="zoomIn">抽稀比例</param>
        /// <param name="unitScale">绘图比例</param>
        /// <param name="minDepth">图层最小值</param>
        /// <param name="maxDepth">图层最大值</param>
        /// <param name="shapeTypes">规则体类别</param>
        /// <param name="curveLayer">等值线图层</param>
        /// <param name="faultageLayer">断层图层</param>
        public StructureCalculateParameter(double minimumArea, int limitNum, bool faultFilter, double faultCloseDis, double m_dCloseDistance, double extendDis, double offsetDis, double miniAngle, double redundant, double radius, bool smooth, double zoomIn, double unitScale, double minDepth, double maxDepth, StructureType shapeTypes, string curveLayer, string faultageLayer)
        {
            MinimumArea = minimumArea;
            LimitNum = limitNum;
            FaultFilter = faultFilter;
            FaultCloseDis = faultCloseDis;
            // The m_dCloseDistance argument fills CloseDistance.
            CloseDistance = m_dCloseDistance;
            ExtendDis = extendDis;
            OffsetDis = offsetDis;
            MiniAngle = miniAngle;
            Redundant = redundant;
            Radius = radius;
            Smooth = smooth;
            Zoomin = zoomIn;
            UnitSacle = unitScale;
            MinDepth = minDepth;
            MaxDepth = maxDepth;
            ShapeTypes = shapeTypes;
            CurveLayer = curveLayer;
            FaultageLayer = faultageLayer;
        }

        /// <summary>
        /// By parameter order: minimumArea 800, limitNum 4, faultFilter true, faultCloseDis 30,
        /// closeDistance 30, extendDis 100, offsetDis 30, miniAngle 80, redundant 0.6, radius 40,
        /// smooth false, zoomIn 10, unitScale 0.5, depth 0 to 100, all shape types.
        /// </summary>
        public static StructureCalculateParameter CreateDefaultParameter()
        {
            // 默认参数绘图
            return new StructureCalculateParameter(800, 4, true, 30, 30, 100, 30, 80, 0.6, 40, false, 10, 0.5, 0.0, 100, StructureType.StructrueAll, "等值线", "断层");
        }

        /// <summary>
        /// 复制到。。
        /// </summary>
        /// <param name="other"></param>
        public void CopyTo(ref StructureCalculateParameter other)
        {
           
            // Takes other by ref so the writes reach the caller's struct rather than a copy.
            // CurveLayer and FaultageLayer are not copied, so other keeps its own layer names.
            other.MinimumArea = this.MinimumArea;
            other.LimitNum = this.LimitNum;
            other.FaultFilter = this.FaultFilter;
            other.FaultCloseDis = this.FaultCloseDis;
            other.CloseDistance = this.CloseDistance;
            other.ExtendDis = this.ExtendDis;
            other.OffsetDis = this.OffsetDis;
            other.MiniAngle = this.MiniAngle;
            other.Redundant = this.Redundant;
            other.Radius = this.Radius;
            other.Smooth = this.Smooth;
            other.Zoomin = this.Zoomin;
            other.UnitSacle = this.UnitSacle;
            other.MinDepth = this.MinDepth;
            other.MaxDepth = this.MaxDepth;
            other.ShapeTypes = this.ShapeTypes;
          
        }
    }
}
