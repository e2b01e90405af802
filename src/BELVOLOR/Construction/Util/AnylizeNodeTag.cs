/*
 * Wraps a StructureCalculateParameter for the property grid. Each visible property reads and
 * writes the wrapped object directly, so edits in the grid change the shared instance that was
 * assigned. Leading tab characters in categories and display names set their sort order without
 * changing the visible text. Path and layer properties are hidden from the grid.
 */
using System.Collections.Generic;
using ParameterUtil;
using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Drawing.Design;
using WorkData;

namespace BELVOLOR.Construction.Util
{
    public class AnylizeNodeTag : NodeFileTag
    {
        /// <summary>
        /// Leaves parameter null. Parameter must be assigned before any wrapped property is read or
        /// set, or the access dereferences null.
        /// </summary>
        public AnylizeNodeTag()
        {
   
        }

        /// <summary>
        /// This constructor also leaves parameter null.
        /// </summary>
        public AnylizeNodeTag(XElement element) : base(element)
        {
        }

        [Browsable(false)]
        public int DataSourceType { get; set; }

        /// <summary>
        /// The only backing store for every wrapped property. The Parameter property replaces it as
        /// a whole.
        /// </summary>
        private StructureCalculateParameter parameter;

        /// <summary>
        /// Plain auto-property. It is not forwarded to the wrapped parameter.
        /// </summary>
        [Category("\t\t\t\t\t基本")]
        [DisplayName("\t层位")]
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// Writes go straight to parameter, so there is no per-tag copy to undo an edit.
        /// </summary>
        [Category("\t筛选条件")]
        [DisplayName("\t\t\t\t\t\t\t\t\t最小面积")]
        public double MinimumArea { get { return parameter.MinimumArea; } set { parameter.MinimumArea = value; } }
        [Category("\t筛选条件")]
        [DisplayName("\t\t\t\t\t\t\t\t最少结点数")]
        public int LimitNum { get { return parameter.LimitNum; } set { parameter.LimitNum = value; } }
        [Category("\t筛选条件")]
        [DisplayName("\t\t\t\t\t\t断层闭合距离")]
        public double FaultCloseDis { get { return parameter.FaultCloseDis; } set { parameter.FaultCloseDis = value; } }
        [Category("\t筛选条件")]
        [DisplayName("光滑处理")]
        public bool Smooth { get { return parameter.Smooth; } set { parameter.Smooth = value; } }
        [Category("\t筛选条件")]
        [DisplayName("幅度最小值")]
        public double MinDepth { get { return parameter.MinDepth; } set { parameter.MinDepth = value; } }
        [Category("\t筛选条件")]
        [DisplayName("幅度最大值")]
        public double MaxDepth { get { return parameter.MaxDepth; } set { parameter.MaxDepth = value; } }
        /// <summary>
        /// Shown as FaultLayer but stored in FaultageLayer on the wrapped object.
        /// </summary>
        [Category("其它")]
        [DisplayName("断层图层")]
        [Browsable(true)]
        [Editor("BELVOLOR.Construction.NewLook.Editor.EditorMultySelect, KEPlatform", typeof(UITypeEditor))]
        public string FaultLayer { get { return parameter.FaultageLayer; } set { parameter.FaultageLayer = value; } }
        /// <summary>
        /// Uses the same multi-select editor as FaultLayer.
        /// </summary>
        [Category("其它")]
        [DisplayName("等值线图层")]
        [Editor("BELVOLOR.Construction.NewLook.Editor.EditorMultySelect, KEPlatform", typeof(UITypeEditor))]
        public string CurveLayer { get { return parameter.CurveLayer; } set { parameter.CurveLayer = value; } }
        /// <summary>
        /// Hidden from the grid, but it still forwards to the wrapped object like the visible ones.
        /// </summary>
        [Browsable(false)]
        public bool FaultFilter { get { return parameter.FaultFilter; } set { parameter.FaultFilter = value; } }
        [Category("\t\t高点低点")]
        [DisplayName("闭合距离")]
        public double CloseDistance { get { return parameter.CloseDistance; } set { parameter.CloseDistance = value; } }

        /// <summary>
        /// This category sorts ahead of 鼻状沟槽 and after 筛选条件, because it has fewer leading tabs than
        /// the first and more than the second.
        /// </summary>
        [Category("\t\t\t断鼻断沟")]
        [DisplayName("断层延伸距离")]
        public double ExtendDis { get { return parameter.ExtendDis; } set { parameter.ExtendDis = value; } }

        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("偏移距离")]
        public double OffsetDis { get { return parameter.OffsetDis; } set { parameter.OffsetDis = value; } }
        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("最小角度")]
        public double MiniAngle { get { return parameter.MiniAngle; } set { parameter.MiniAngle = value; } }
        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("冗余参数")]
        public double Redundant { get { return parameter.Redundant; } set { parameter.Redundant = value; } }
        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("圈闭半径")]
        public double Radius { get { return parameter.Radius; } set { parameter.Radius = value; } }
        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("放大系数")]
        public double Zoomin { get { return parameter.Zoomin; } set { parameter.Zoomin = value; } }
        [Category("\t\t\t\t鼻状沟槽")]
        [DisplayName("重合比例")]
        public double UnitSacle { get { return parameter.UnitSacle; } set { parameter.UnitSacle = value; } }

        /// <summary>
        /// ParaFilePath starts as an empty string. The other path properties start as null.
        /// </summary>
        [Browsable(false)]
        public string ParaFilePath { get; set; } = string.Empty;
        [Browsable(false)]
        public string StatisticFilePath { get; set; }
        [Browsable(false)]
        public string Input { get; set; }
        [Browsable(false)]
        public string Output { get; set; }
        [Browsable(false)]
        public string OutputTemp { get; set; }
        [Browsable(false)]
        public string PosFilePath { get; set; }
        [Browsable(false)]
        public string NegFilePath { get; set; }
        /// <summary>
        /// Starts as an empty list. It is separate from the wrapped parameter's data.
        /// </summary>
        [Browsable(false)]
        public List<string> FileLayers { get; set; } = new List<string>();
        /// <summary>
        /// Hidden despite its category and converter attributes. Setting it redirects every wrapped
        /// property to the new object.
        /// </summary>
        [Category("基本")]
        [DisplayName("参数")]
        [TypeConverter(typeof(BaseExpandableConverter))]
        [Browsable(false)]
        public StructureCalculateParameter Parameter { get => parameter; set => parameter = value; }
    }
}
