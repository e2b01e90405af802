/*
 * Holds editable numeric settings and copies them to and from a com.ggb.feature.Parameter. To load
 * the settings, construct from a Parameter or call SetData; edit the properties; then call
 * UpdateData to write them back. The Category and DisplayName attributes put every property under
 * one heading for component-model property editors. The leading tabs shrink from one property to
 * the next, and tab sorts before printable characters, so an editor that sorts alphabetically
 * shows the properties in declaration order.
 */
using ParameterDQ.Construction.Util;
using System;
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public class TectonicParameter
    {
        /// <summary>
        /// 辐射半径
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t\t\t\t\t\t辐射半径")]
        public double RadiationRadius { get; set; } = 8;
        /// <summary>
        /// 振幅辐射半径
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t\t\t\t\t振幅辐射半径")]
        public double CenterRadius { get; set; } = 8;

        /// <summary>
        /// 数据误差
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t\t\t\t数据误差")]
        public double DataPrecision { get; set; } = 0.001;
        /// <summary>
        /// 比例尺
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t\t\t比例尺")]
        public double Zoom { get; set; } = 0.001;
        /// <summary>
        /// 最小振幅
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t\t最小振幅")]
        public double HMin { get; set; } = 40;
        /// <summary>
        /// 最大振幅
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t\t最大振幅")]
        public double HMax { get; set; } = 1000;
        /// <summary>
        /// 曲率半径
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t\t曲率半径")]
        public double Curvature { get; set; } = 660;
        /// <summary>
        /// 构造点数
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t\t构造点数")]
        public int PointNum { get; set; } = 3;
        /// <summary>
        /// 沟槽线数
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t\t沟槽线数")]
        public int LineCount { get; set; } = 2;
        /// <summary>
        /// 插值段数
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t\t插值段数")]
        public int PartsNum { get; set; } = 1;
        /// <summary>
        /// 直线长度
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t\t直线长度")]
        public double StraightDistance { get; set; } = 200;
        /// <summary>
        /// 振幅点数
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t\t振幅点数")]
        public int ExtendPoint { get; set; } = 3;
        /// <summary>
        /// 等值线间差
        /// </summary>
        [Category("\t基本")]
        [DisplayName("\t等值线间差")]
        public int LineSpace { get; set; } = 2;
        /// <summary>
        /// 等值线到断层误差
        /// </summary>
        [Category("\t基本")]
        [DisplayName("等值线到断层误差")]
        public double FaultWC { get; set; } = 5;

        /// <summary>
        /// The defaults come from the property initializers, which run before any constructor body.
        /// </summary>
        public TectonicParameter()
        {
        }

        /// <summary>
        /// SetData overwrites all fourteen properties, so none of the initializer defaults survive
        /// this constructor.
        /// </summary>
        public TectonicParameter( com.ggb.feature.Parameter parameter)
            : this()
        {
            SetData(parameter);
        }

        /// <summary>
        /// Copies each field into its property with no range checks, so for example an HMin above
        /// HMax is accepted as given.
        /// </summary>
        public void SetData(com.ggb.feature.Parameter parameter)
        {
            RadiationRadius = parameter.FR;
            CenterRadius = parameter.centerFR;
            DataPrecision = parameter.wc;
            Zoom = parameter.zoom;
            HMin = parameter.minH;
            HMax = parameter.maxH;
            Curvature = parameter.Ra;
            // Narrowing conversion to int; UpdateData writes the int back unchanged, so only the
            // converted value round-trips.
            PointNum = (int)parameter.numP;
            LineCount = parameter.lineCount;
            PartsNum = parameter.nParts;
            StraightDistance = parameter.FL;
            ExtendPoint = parameter.to_num;
            LineSpace = parameter.IsolineSpace;
            FaultWC = parameter.faultWC;
        }

        /// <summary>
        /// Inverse of SetData for all fourteen properties, and it also overwrites two stress fields
        /// with fixed values.
        /// </summary>
        public void UpdateData(com.ggb.feature.Parameter parameter)
        {
            parameter.FR = RadiationRadius;
            parameter.centerFR = CenterRadius;
            parameter.wc = DataPrecision;
            // Narrowed to single precision, so a later SetData can read back a Zoom that differs
            // in its low digits; 0.001, for example, returns as the nearest float.
            parameter.zoom = Convert.ToSingle(Zoom);
            parameter.minH = HMin;
            parameter.maxH = HMax;
            parameter.Ra = Curvature;
            parameter.numP = PointNum;
            parameter.lineCount = LineCount;
            parameter.nParts = PartsNum;
            parameter.FL = StraightDistance;
            parameter.to_num = ExtendPoint;
            parameter.IsolineSpace = LineSpace;
            //应力参数
            parameter.selectTo_length = false;
            // Each call sets selectTo_length to false and to_length to 600. No property here feeds
            // them, so any other values on the target are replaced.
            parameter.to_length = 600;
            parameter.faultWC = FaultWC;
        }
    }
}
