/*
 * Describes a rectangular grid through bounds XMin..XMax and YMin..YMax, node counts M and N, and
 * spacings xStep and yStep that are kept tied together. Setting a count recomputes its step from
 * the current bounds, and setting a step recomputes its count. The bounds must therefore be
 * assigned before M, N, XStep or YStep; with the -1 defaults the range is zero. The Refined
 * members derive a finer grid by halving the spacing Times times. EnumTypeConverter lets enum
 * values be shown and entered as their DescriptionAttribute text.
 */
using System;
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// Converts enum values to and from strings, preferring each member's DescriptionAttribute text
    /// and falling back to the member name.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        private Type enumType;

        public EnumTypeConverter(Type type) : base(type)
        {
            this.enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }

        /// <summary>
        /// A null value yields an empty string; otherwise the member's field is found by name and
        /// its description returned, or value.ToString() when it has none.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (value == null)
            {
                return string.Empty;
            }
            DescriptionAttribute da = (DescriptionAttribute)Attribute.GetCustomAttribute(this.enumType.GetField(Enum.GetName(this.enumType, value)), typeof(DescriptionAttribute));
            if (da != null)
            {
                return da.Description;
            }

            return value.ToString();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// Scans the enum's public fields for a description equal to the text, and parses the first
        /// match by its member name.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            foreach (var fi in this.enumType.GetFields())
            {
                DescriptionAttribute dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if ((dna != null) && ((string)value == dna.Description))
                {
                    return Enum.Parse(this.enumType, fi.Name);
                }
            }

            // With no description match the text is parsed as a member name, which is
            // case-sensitive and throws ArgumentException when nothing matches.
            return Enum.Parse(this.enumType, (string)value);
        }
    }

    public class ParameterData
    {
        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\t\t\t\t\t名称"), ReadOnly(true)]
        public string DataName { get; set; }

        [Browsable(false)]
        public GeoDataType DataType { get; set; }

        private int m = 80;

        [Category("\t\t\t基础数据"), DisplayName("\tX网格数"), ReadOnly(true)]
        public int M
        {
            get { return m; }
            // Setting M recomputes xStep over M - 1 intervals, as XStep and ComputeStep count them.
            set
            {
                m = value;
                xStep = (XMax - XMin) / (value - 1);
            }
        }

        private int n = 40;

        [Category("\t\t\t基础数据"), DisplayName("\tY网格数"), ReadOnly(true)]
        public int N
        {
            get { return n; }
            set
            {
                n = value;
                // As with M, N - 1 intervals are assumed; N = 1 divides by zero, giving an
                // infinite or NaN step.
                yStep = (YMax - YMin) / (value - 1);
            }
        }

        [Category("计算参数"), DisplayName("\t\t加密Y网格数"), ReadOnly(true)]
        public int RefinedN
        {
            get
            {
                // Each of the N - 1 intervals is split into 2^Times parts, giving (N - 1) *
                // 2^Times + 1 nodes, which equals N * pow - (pow - 1); for N = 40 and Times = 3
                // that is 40 * 8 - 7 = 313.
                int pow = (int)Math.Pow(2, Times);
                return N * pow - (pow - 1);
            }
        }

        [Category("计算参数"), DisplayName("\t\t\t加密X网格数"), ReadOnly(true)]
        public int RefinedM
        {
            get
            {
                // Same refinement on X: M = 80 and Times = 3 give 80 * 8 - 7 = 633 nodes.
                int pow = (int)Math.Pow(2, Times);
                return M * pow - (pow - 1);
            }
        }

        [Category("计算参数"), DisplayName("加密Y间隔"), ReadOnly(true)]
        public double RefinedYStep
        {
            get { return yStep / Math.Pow(2, Times); }
        }

        [Category("计算参数"), DisplayName("\t加密X间隔"), ReadOnly(true)]
        public double RefinedXStep
        {
            get { return xStep / Math.Pow(2, Times); }
        }

        [Category("\t\t参数"), DisplayName("\t\t\t\tX间隔")]
        [TypeConverter(typeof(Double0Converter))]
        public double XStep
        {
            get { return xStep; }
            set
            {
                xStep = value;
                // Adding 0.5 before the int cast rounds to nearest: XMin 0, XMax 1000 and XStep
                // 12.5 give 80 + 1 + 0.5 = 81.5, so m = 81; xStep keeps the value given even when
                // the range is not an exact multiple of it.
                m = (int)((XMax - XMin) / xStep + 1 + 0.5);
            }
        }

        [Category("\t\t参数"), DisplayName("\t\tY间隔")]
        [TypeConverter(typeof(Double0Converter))]
        public double YStep
        {
            get { return yStep; }
            set
            {
                yStep = value;
                n = (int)((YMax - YMin) / yStep + 1 + 0.5);
            }
        }

        private double xStep, yStep;


        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\tZ最小"), ReadOnly(true)]
        public double ZMin { get; set; }

        [Category("\t\t\t基础数据"), DisplayName("\t\t\tZ最大"), ReadOnly(true)]
        public double ZMax { get; set; }

        [Category("\t\t参数"), DisplayName("\t\t加密次数")]
        public int Times { get; set; } = 3;

        [Category("\t\t参数"), DisplayName("\t光滑度")]
        public int Smooth { get; set; } = 8;

        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\t\t\tX最大"), ReadOnly(true)]
        public double XMax { get; set; } = -1;

        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\t\t\t\tX最小"), ReadOnly(true)]
        public double XMin { get; set; } = -1;

        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\t\tY最小"), ReadOnly(true)]
        public double YMin { get; set; } = -1;

        [Category("\t\t\t基础数据"), DisplayName("\t\t\t\tY最大"), ReadOnly(true)]
        public double YMax { get; set; } = -1;

        public void ComputeStep()
        {

            // Derives square cells from the current M: XMin 0, XMax 1000 and M 81 give xStep =
            // yStep = 12.5, and a Y range of 500 gives n = (int)(40 + 1.5) = 41; m is left
            // unchanged.
            xStep = (XMax - XMin) / (M - 1);
            yStep = xStep;
            n = (int)((YMax - YMin) / yStep + 1 + 0.5);
        }
    }
}
