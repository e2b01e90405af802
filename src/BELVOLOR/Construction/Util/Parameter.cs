/*
 * Holds the gridding and contour settings for one run. The attributes let a PropertyGrid show and
 * edit them, and they are stored as an INI file with an optional XML "<name>.merge" template
 * beside it. ReadData resolves FilePath against DataRootPath, reads each key into its property
 * and, if the template exists, loads it into OtherData. WriteData writes the same keys back in the
 * same sections and then calls WriteTemplate. Keys read with an empty default leave their property
 * unchanged when absent; the others fall back to the default given in their Read call.
 * ChartNodeData copies another Parameter by reflection, reloads from the file and keeps its own
 * OtherData in step with the base one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;

namespace BELVOLOR.Construction.Util
{
    public class Parameter : ParameterData
    {
        /// <summary>
        /// Backing field for OtherData. It may stay null; AddOtherData then reads as false and
        /// ignores writes.
        /// </summary>
        private MergeTemplate otherData = null;
        /// <summary>
        /// ReadData writes this field directly, with a default of "5" that matches this
        /// initializer.
        /// </summary>
        private double curveSpace = 5;
        /// <summary>
        /// Also written directly by ReadData; a missing key gives 5, the same as here.
        /// </summary>
        private int lableSpace = 5;

        /// <summary>
        /// The initializer only lasts until ReadData runs, which sets 0 when the convergentRadius
        /// key is absent.
        /// </summary>
        [Category("收敛参数"), DisplayName("收敛半径"), ReadOnly(false)]
        public double ConvergentRadius
        {
            get;
            set;
        } = 10;

        [Category("其它数据"), DisplayName("是否生成井斜")]
        public ConverType IsAddSlantWell
        {
            get;
            set;
        } = ConverType.是;

        public Parameter()
        {
        }

        /// <summary>
        /// 参数关联文件
        /// </summary>
        /// <param name="filePath"></param>
        public Parameter(string filePath)
        {
            // DataRootPath is still unset here. ReadData and WriteData both pass it to
            // FilePath.StartsWith, so it must be assigned before either is called.
            FilePath = filePath;
        }

        #region 参数

        /// <summary>
        /// The leading tab in the category, and in some display names, does not show in the grid
        /// but sorts ahead of ordinary characters. That puts 文件 first, and a name with more tabs
        /// sorts above one with fewer.
        /// </summary>
        [Category("	文件"), DisplayName("自动打开"), Browsable(false)]
        public int Auto
        {
            get;
            set;
        }

        [Category("	文件"), DisplayName("等值线"), Browsable(false)]
        public string Contour
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only in the grid; ReadData still sets it from the faultage key.
        /// </summary>
        [Category("	文件"), DisplayName("断层"), ReadOnly(true)]
        public string Faultage
        {
            get;
            set;
        }

        /// <summary>
        /// The editor is named by an assembly-qualified type string and is resolved from KEPlatform
        /// at run time. ChartNodeData hides this property only to point at a KEIndividual editor.
        /// </summary>
        [Category("	文件"), DisplayName("	断层类型"), Editor("BELVOLOR.Construction.NewLook.Editor.EditorDropdownFaultType, KEPlatform", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(EnumTypeConverter))]
        public EnumFaultType FaultageType
        {
            get;
            set;
        }

        [Category("	文件"), DisplayName("参数文件"), Browsable(false)]
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only in the grid; its file name also becomes ChartNodeData's DataName.
        /// </summary>
        [Category("	文件"), DisplayName("散点"), Browsable(true), ReadOnly(true)]
        public string Input
        {
            get;
            set;
        }

        [Category("	文件"), DisplayName("		边界"), Browsable(true), ReadOnly(true)]
        public string Outline
        {
            get;
            set;
        }

        [Category("	文件"), DisplayName("			边界类型"), Editor("BELVOLOR.Construction.NewLook.Editor.EditorDropdownBorderType, KEPlatform", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(EnumTypeConverter))]
        public EnumOutlineType OutlineType
        {
            get;
            set;
        }

        [Category("	文件"), DisplayName("结果"), Browsable(false)]
        public string Output
        {
            get;
            set;
        }

        /// <summary>
        /// Uses an explicit field because ReadData parses straight into curveSpace with TryParse,
        /// whose out target cannot be a property.
        /// </summary>
        [Category("等值线"), DisplayName("	等值线步长")]
        public double CurveSpace
        {
            get
            {
                return curveSpace;
            }
            set
            {
                curveSpace = value;
            }
        }

        [Category("等值线"), DisplayName("标注间隔")]
        public int LableSpace
        {
            get
            {
                return lableSpace;
            }
            set
            {
                lableSpace = value;
            }
        }

        /// <summary>
        /// Stored in the file by enum name, not number. GetVauleByType maps the name back when
        /// reading.
        /// </summary>
        [Category("等值线"), DisplayName("控制输出范围"), ReadOnly(false)]
        public ConverLableType IsLableOutType
        {
            get;
            set;
        }

        /// <summary>
        /// ReadOnly(true) only locks it in the grid; ReadData still fills it from
        /// curve/outMinValue.
        /// </summary>
        [Category("等值线"), DisplayName("最小值"), ReadOnly(true)]
        public double LableOutMinValue
        {
            get;
            set;
        }

        [Category("等值线"), DisplayName("最大值"), ReadOnly(true)]
        public double LableOutMaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Written and read by enum name, so 是 and 否 appear literally in the INI file.
        /// </summary>
        [Category("收敛参数"), DisplayName("是否收敛处理"), ReadOnly(false)]
        public ConverType IsConverType
        {
            get;
            set;
        }

        [Category("收敛参数"), DisplayName("收敛临界值"), ReadOnly(false)]
        public double ConvergentFillValue
        {
            get;
            set;
        }

        /// <summary>
        /// Written as its integer value under [other]/createType and cast back from that integer on
        /// read.
        /// </summary>
        [Category("计算参数"), DisplayName("网格化		算法"), TypeConverter(typeof(EnumTypeConverter))]
        public ModelCreateType CreateType
        {
            get;
            set;
        }

        [Category("边界参数"), DisplayName("	是否计算边界Z值"), ReadOnly(false)]
        public ConverType IsOutLineZ
        {
            get;
            set;
        }

        [Category("边界参数"), DisplayName("边界Z值"), ReadOnly(false)]
        public double OutLineZ
        {
            get;
            set;
        }

        [Category("计算参数"), DisplayName("网格化输出控制"), ReadOnly(false)]
        public ConverGridType IsModelOutType
        {
            get;
            set;
        }

        [Category("计算参数"), DisplayName("最小值"), ReadOnly(true)]
        public double ModelOutMinValue
        {
            get;
            set;
        }

        [Category("计算参数"), DisplayName("最大值"), ReadOnly(true)]
        public double ModelOutMaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Forwards to OtherData.AddWithExcute. Reading it goes through the OtherData getter, so it
        /// also re-points the template's DrawParameter. A write while OtherData is null is dropped.
        /// </summary>
        [Category("其它数据"), DisplayName("	自动添加数据"), TypeConverter(typeof(BELVOLOR.Construction.Util.Converter.YesNoConverter))]
        public bool AddOtherData
        {
            get
            {
                if (OtherData == null)
                {
                    return false;
                }
                return OtherData.AddWithExcute;
            }
            set
            {
                if (OtherData == null)
                {
                    return;
                }
                OtherData.AddWithExcute = value;
            }
        }

        [Category("其它数据"), DisplayName("附加数据"), Editor("BELVOLOR.Construction.NewLook.Editor.EditorMergeParameter, KEPlatform", typeof(System.Drawing.Design.UITypeEditor))]
        public MergeTemplate OtherData
        {
            get
            {
                // Each read points the template's DrawParameter back at this object. A template
                // reached from several Parameters ends up pointing at whichever one read it last.
                if (otherData != null && !ReferenceEquals(otherData.DrawParameter, this))
                {
                    otherData.DrawParameter = this;
                }
                return otherData;
            }
            set
            {
                otherData = value;
            }
        }

        [Category("其它数据"), DisplayName("深度类型"), Browsable(false), ReadOnly(true)]
        public int DepthType
        {
            get;
            set;
        }

        /// <summary>
        /// Root joined to a relative FilePath by ReadData and WriteData; it has no key in the INI
        /// file.
        /// </summary>
        [Browsable(false)]
        public string DataRootPath
        {
            get;
            set;
        }

        #endregion

        #region 方法

        /// <summary>
        /// Builds a new Parameter field by field, so adding a property means adding a line here
        /// too. M and N come after XStep and YStep, whose setters would derive them from the
        /// steps.
        /// </summary>
        public Parameter Clone()
        {
            Parameter parameter = new Parameter();
            parameter.Input = Input;
            parameter.Outline = Outline;
            parameter.Faultage = Faultage;
            parameter.Output = Output;
            parameter.Contour = Contour;
            parameter.Smooth = Smooth;
            parameter.Times = Times;
            parameter.XMin = XMin;
            parameter.YMin = YMin;
            parameter.XMax = XMax;
            parameter.YMax = YMax;
            parameter.ZMin = ZMin;
            parameter.ZMax = ZMax;
            parameter.Auto = Auto;
            parameter.CurveSpace = CurveSpace;
            parameter.LableSpace = LableSpace;
            parameter.XStep = XStep;
            parameter.YStep = YStep;
            parameter.M = M;
            parameter.N = N;
            parameter.FilePath = FilePath;
            parameter.CreateType = CreateType;
            parameter.OutlineType = OutlineType;
            parameter.FaultageType = FaultageType;
            parameter.AddOtherData = AddOtherData;
            if (OtherData != null)
            {
                // Assigned through the clone's setter, so the clone's getter re-points
                // DrawParameter at the clone on its first read.
                parameter.OtherData = WorkData.ObjectClone<MergeTemplate, MergeTemplate>.CloneFrom(OtherData);
            }
            parameter.DataRootPath = DataRootPath;

            parameter.IsModelOutType = IsModelOutType;
            parameter.ModelOutMaxValue = ModelOutMaxValue;
            parameter.ModelOutMinValue = ModelOutMinValue;

            parameter.IsLableOutType = IsLableOutType;
            parameter.LableOutMaxValue = LableOutMaxValue;
            parameter.LableOutMinValue = LableOutMinValue;

            parameter.IsConverType = IsConverType;
            parameter.ConvergentFillValue = ConvergentFillValue;
            parameter.ConvergentRadius = ConvergentRadius;

            parameter.IsAddSlantWell = IsAddSlantWell;

            parameter.IsOutLineZ = IsOutLineZ;
            parameter.OutLineZ = OutLineZ;

            parameter.DepthType = DepthType;

            return parameter;
        }

        /// <summary>
        /// 读参数数据
        /// </summary>
        /// <returns></returns>
        public bool ReadData()
        {
            // Example: DataRootPath "C:\Data" with FilePath "grid\p1.ini" gives
            // "C:\Data\grid\p1.ini". If FilePath is already rooted elsewhere, Path.Combine returns
            // it unchanged.
            String paramPath = FilePath;
            if (!FilePath.StartsWith(DataRootPath))
            {
                paramPath = Path.Combine(DataRootPath, FilePath);
            }
            // With no file, nothing is read and every property keeps its value.
            if (!File.Exists(paramPath))
            {
                return false;
            }
            // These string keys default to "", so a missing key clears the property instead of
            // keeping it.
            Input = INIHelper.Read("pages", "input", String.Empty, paramPath);
            Output = INIHelper.Read("pages", "output", String.Empty, paramPath);
            Faultage = INIHelper.Read("pages", "faultage", String.Empty, paramPath);
            Outline = INIHelper.Read("pages", "outline", String.Empty, paramPath);
            Contour = INIHelper.Read("pages", "contour", String.Empty, paramPath);

            // Integer keys are skipped when empty. Non-numeric text makes Convert.ToInt32 throw
            // out of ReadData, and properties set before that point keep their new values.
            String smoothString = INIHelper.Read("pages", "smooth", String.Empty, paramPath);
            if (smoothString.Length > 0)
            {
                Smooth = Convert.ToInt32(smoothString);
            }

            String mString = INIHelper.Read("pages", "m", String.Empty, paramPath);
            if (mString.Length > 0)
            {
                M = Convert.ToInt32(mString);
            }

            String nString = INIHelper.Read("pages", "n", String.Empty, paramPath);
            if (nString.Length > 0)
            {
                N = Convert.ToInt32(nString);
            }

            String timesString = INIHelper.Read("pages", "times", String.Empty, paramPath);
            if (timesString.Length > 0)
            {
                Times = Convert.ToInt32(timesString);
            }

            // Double keys do not throw: "abc" gives NaN, while "" leaves XMin unchanged.
            String xMinString = INIHelper.Read("pages", "xmin", String.Empty, paramPath);
            if (xMinString.Length > 0)
            {
                try
                {
                    XMin = Convert.ToDouble(xMinString);
                }
                catch
                {
                    XMin = Double.NaN;
                }
            }

            String yMinString = INIHelper.Read("pages", "ymin", String.Empty, paramPath);
            if (yMinString.Length > 0)
            {
                try
                {
                    YMin = Convert.ToDouble(yMinString);
                }
                catch
                {
                    YMin = Double.NaN;
                }
            }

            String xMaxString = INIHelper.Read("pages", "xmax", String.Empty, paramPath);
            if (xMaxString.Length > 0)
            {
                try
                {
                    XMax = Convert.ToDouble(xMaxString);
                }
                catch
                {
                    XMax = Double.NaN;
                }
            }

            String yMaxString = INIHelper.Read("pages", "ymax", String.Empty, paramPath);
            if (yMaxString.Length > 0)
            {
                try
                {
                    YMax = Convert.ToDouble(yMaxString);
                }
                catch
                {
                    YMax = Double.NaN;
                }
            }

            // Same handling as the keys above; IsNullOrEmpty and the Length check agree whenever
            // Read returns a string.
            String zMinString = INIHelper.Read("pages", "zmin", String.Empty, paramPath);
            if (!String.IsNullOrEmpty(zMinString))
            {
                try
                {
                    ZMin = Convert.ToDouble(zMinString);
                }
                catch
                {
                    ZMin = Double.NaN;
                }
            }

            String zMaxString = INIHelper.Read("pages", "zmax", String.Empty, paramPath);
            if (!String.IsNullOrEmpty(zMaxString))
            {
                try
                {
                    ZMax = Convert.ToDouble(zMaxString);
                }
                catch
                {
                    ZMax = Double.NaN;
                }
            }


            String autoString = INIHelper.Read("pages", "auto", String.Empty, paramPath);
            if (autoString.Length > 0)
            {
                Auto = Convert.ToInt32(autoString);
            }

            // A missing key yields "5". If TryParse fails it has already set the field to 0, which
            // is then replaced with NaN.
            String curveSpaceString = INIHelper.Read("curve", "curveSpace", "5", paramPath);
            if (curveSpaceString.Length > 0)
            {
                if (!Double.TryParse(curveSpaceString, out curveSpace))
                {
                    curveSpace = Double.NaN;
                }
            }

            String lableSpaceString = INIHelper.Read("curve", "lableSpace", "5", paramPath);
            if (lableSpaceString.Length > 0)
            {
                // No fallback here: bad text throws from Convert.ToInt32.
                lableSpace = Convert.ToInt32(lableSpaceString);
            }

            // Enum keys hold the integer WriteData wrote, with "0" if missing. The cast accepts
            // any integer, even one that names no member.
            String createTypeString = INIHelper.Read("other", "createType", "0", paramPath);
            if (createTypeString.Length > 0)
            {
                CreateType = (ModelCreateType)Convert.ToInt32(createTypeString);
            }
            String outlineTypeString = INIHelper.Read("other", "outlineType", "0", paramPath);
            if (outlineTypeString.Length > 0)
            {
                OutlineType = (EnumOutlineType)Convert.ToInt32(outlineTypeString);
            }
            String faultageTypeString = INIHelper.Read("other", "faultageType", "0", paramPath);
            if (faultageTypeString.Length > 0)
            {
                FaultageType = (EnumFaultType)Convert.ToInt32(faultageTypeString);
            }


            // These keys hold enum names from WriteData's string.Format. Example: outType=与网格同步
            // gives ConverLableType.与网格同步, and a missing key reads "否" and gives 否.
            IsLableOutType = GetVauleByType<ConverLableType>(INIHelper.Read("curve", "outType", "否", paramPath));
            LableOutMinValue = GetVauleByType<Double>(INIHelper.Read("curve", "outMinValue", "0", paramPath));
            LableOutMaxValue = GetVauleByType<Double>(INIHelper.Read("curve", "outMaxValue", "0", paramPath));

            IsModelOutType = GetVauleByType<ConverGridType>(INIHelper.Read("model", "outType", "否", paramPath));
            ModelOutMinValue = GetVauleByType<Double>(INIHelper.Read("model", "outMinValue", "0", paramPath));
            ModelOutMaxValue = GetVauleByType<Double>(INIHelper.Read("model", "outMaxValue", "0", paramPath));

            IsConverType = GetVauleByType<ConverType>(INIHelper.Read("conver", "converType", "否", paramPath));
            // Missing keys give 0 here, replacing the initializer of 10.
            ConvergentRadius = GetVauleByType<Double>(INIHelper.Read("conver", "convergentRadius", "0", paramPath));
            ConvergentFillValue = GetVauleByType<Double>(INIHelper.Read("conver", "convergentFillValue", "0", paramPath));

            IsOutLineZ = GetVauleByType<ConverType>(INIHelper.Read("curve", "IsOutLineZ", "否", paramPath));
            OutLineZ = GetVauleByType<Double>(INIHelper.Read("curve", "OutLineZ", "0", paramPath));

            // Stored as a number, unlike IsConverType, which is stored as a name; the default text
            // is "1".
            String isSlantWell = INIHelper.Read("other", "IsAddSlantWell", "1", paramPath);
            if (isSlantWell.Length > 0)
            {
                IsAddSlantWell = (ConverType)Convert.ToInt32(isSlantWell);
            }

            // Example: "C:\Data\grid\p1.ini" gives the template path "C:\Data\grid\p1.merge".
            string paramName = Path.GetFileNameWithoutExtension(paramPath);
            String templatePath = Path.Combine(Path.GetDirectoryName(paramPath), paramName + ".merge");
            if (File.Exists(templatePath))
            {
                MergeTemplate template = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(templatePath))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(MergeTemplate));
                        template = serializer.Deserialize(reader) as MergeTemplate;
                    }
                    // Assigned only after a successful deserialize. A corrupt template leaves the
                    // previous OtherData in place, and ReadData still returns true.
                    OtherData = template;
                }
                catch
                {
                    template = null;
                }
            }
            return true;
        }

        private T GetVauleByType<T>(String input)
        {
            object value = default(T);
            if (typeof(T) == typeof(double))
            {
                if (string.IsNullOrWhiteSpace(input))
                {
                    value = 0d;
                }
                else
                {
                    value = Convert.ToDouble(input);
                }
            }
            else if (typeof(T) == typeof(ConverType))
            {
                if (input.Equals("是"))
                {
                    value = ConverType.是;
                }
                else
                {
                    value = ConverType.否;
                }
            }
            else if (typeof(T) == typeof(ConverLableType))
            {
                if (input.Equals("是"))
                {
                    value = ConverLableType.是;
                }
                else if (input.Equals("与网格同步"))
                {
                    value = ConverLableType.与网格同步;
                }
                else
                {
                    value = ConverLableType.否;
                }
            }
            else if (typeof(T) == typeof(ConverGridType))
            {
                if (input.Equals("抹平"))
                {
                    value = ConverGridType.抹平;
                }
                else if (input.Equals("剔除"))
                {
                    value = ConverGridType.剔除;
                }
                else
                {
                    value = ConverGridType.否;
                }
            }
            // Each branch boxes a value of exactly type T, so this unboxing cast matches.
            return (T)value;
        }

        /// <summary>
        /// 写参数数据
        /// </summary>
        /// <returns></returns>
        public bool WriteData()
        {

            String paramPath = FilePath;
            // Returns false before writing anything, the template included.
            if (String.IsNullOrEmpty(paramPath))
            {
                return false;
            }
            // FilePath is rewritten to the rooted path, so later ReadData and WriteTemplate calls
            // use it as is. The parent directory is created only in this branch.
            if (!FilePath.StartsWith(DataRootPath))
            {
                paramPath = Path.Combine(DataRootPath, FilePath);
                FilePath = paramPath;
                string pathString = Directory.GetParent(FilePath).FullName;
                if (!Directory.Exists(pathString))
                {
                    Directory.CreateDirectory(pathString);
                }
            }
            // false overwrites the file. Encoding.Default is also used for the template, so both
            // files share one encoding.
            using (StreamWriter sw = new StreamWriter(paramPath, false, System.Text.Encoding.Default))
            {
                String data = string.Format("[pages]\r\ninput={0}\r\noutput={1}\r\nfaultage={2}\r\noutline={3}\r\ncontour={4}\r\nsmooth={5}\r\nm={6}\r\nn={7}\r\ntimes={8}\r\nxmin={9}\r\nymin={10}\r\nxmax={11}\r\nymax={12}\r\nauto={13}\r\nzmin={14}\r\nzmax={15}\r\n[curve]\r\ncurveSpace={16}\r\nlableSpace={17}\r\noutType ={18}\r\noutMinValue ={19}\r\noutMaxValue ={20} \r\nIsOutLineZ ={21}\r\nOutLineZ ={22}\r\n[model]\r\noutType ={23}\r\noutMinValue ={24}\r\noutMaxValue ={25} \r\n[other]\r\ncreateType={26}\r\noutlineType={27}\r\nfaultageType={28}\r\nIsAddSlantWell={29}\r\n[conver]\r\nconverType={30}\r\nconvergentFillValue ={31}\r\nconvergentRadius ={32}",
                    Input,
                    Output,
                    Faultage,
                    Outline,
                    Contour,
                    Smooth,
                    M,
                    N,
                    Times,
                    XMin,
                    YMin,
                    XMax,
                    YMax,
                    Auto,
                    ZMin,
                    ZMax,
                    CurveSpace,
                    LableSpace,
                    IsLableOutType,
                    LableOutMinValue,
                    LableOutMaxValue,
                    IsOutLineZ,
                    OutLineZ,
                    IsModelOutType,
                    ModelOutMinValue,
                    ModelOutMaxValue,
                    (int)CreateType,
                    (int)OutlineType,
                    (int)FaultageType,
                    (int)IsAddSlantWell,
                    IsConverType,
                    ConvergentFillValue,
                    ConvergentRadius);
                sw.Write(data);
            }
            // The INI file stands either way; a template that could not be saved gives false.
            return WriteTemplate();
        }

        /// <summary>
        /// Serializes OtherData into "&lt;name&gt;.merge" next to FilePath. Any exception is traced
        /// and swallowed, and the method returns false.
        /// </summary>
        public bool WriteTemplate()
        {
            // Uses FilePath without joining DataRootPath, so the template goes beside the INI file
            // only once FilePath is rooted, as WriteData makes it.
            String loadParamPath = FilePath;
            string paramName = Path.GetFileNameWithoutExtension(loadParamPath);
            String templatePath = Path.Combine(Path.GetDirectoryName(loadParamPath), paramName + ".merge");

            // create settings
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.NewLineChars = "\r\n";
            // The XML declaration names this encoding, and the text is later written with the same
            // one.
            settings.Encoding = Encoding.Default;

            try
            {
                // The using block ends before stream.ToArray, so the writer's buffered output is
                // flushed into the stream first.
                MemoryStream stream = new MemoryStream();
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    // create namespaces
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping the empty prefix to the empty namespace keeps the serializer from
                    // adding xsi and xsd declarations to the root.
                    ns.Add(string.Empty, string.Empty);

                    // create serializer
                    XmlSerializer serializer = new XmlSerializer(typeof(MergeTemplate));

                    // serialize data
                    serializer.Serialize(writer, OtherData, ns);
                }
                // The bytes are decoded with the same encoding the writer used, then saved as
                // text, so the XML declaration and the file encoding match. The reader drops the
                // writer's byte order mark, so a UTF-8 file gets one mark, not two.
                String xml = new StreamReader(new MemoryStream(stream.ToArray()), Encoding.Default).ReadToEnd();
                File.WriteAllText(templatePath, xml, Encoding.Default);
            }
            catch (Exception ex)
            {
                // Only the message goes to Trace; the caller learns of the failure through the
                // false return.
                Trace.WriteLine(ex.Message);
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Parameter for chart nodes. It carries a layer list, editors from KEIndividual, and its own
    /// OtherData field kept in step with the base one.
    /// </summary>
    public class ChartNodeData : Parameter
    {
        public ChartNodeData()
        {
        }

        /// <summary>
        /// Hidden from the grid and not written by WriteData; starts empty.
        /// </summary>
        [Browsable(false)]
        public List<String> Layers { get; set; } = new List<string>();

        /// <summary>
        /// Hides the base property only to name another editor; the value is the base property's,
        /// so ReadData and WriteData see the same one.
        /// </summary>
        [Category("	文件"), DisplayName("	断层类型"), Editor("BELVOLOR.Construction.NewLook.Editor.EditorDropdownFaultType, KEIndividual", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(EnumTypeConverter))]
        public new EnumFaultType FaultageType
        {
            get => base.FaultageType;
            set => base.FaultageType = value;
        }

        /// <summary>
        /// Hides the base property only to name another editor, and shares its value, as
        /// FaultageType does.
        /// </summary>
        [Category("	文件"), DisplayName("			边界类型"), Editor("BELVOLOR.Construction.NewLook.Editor.EditorDropdownBorderType, KEIndividual", typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(EnumTypeConverter))]
        public new EnumOutlineType OutlineType
        {
            get => base.OutlineType;
            set => base.OutlineType = value;
        }


        public ChartNodeData(Parameter parent)
        {
            // Copies each parent property that this type also has, with the same name and type, as
            // long as it is writable and the value is not null.
            foreach (var item in parent.GetType().GetProperties())
            {
                var property = GetType().GetProperty(item.Name, item.PropertyType);
                var value = item.GetValue(parent);
                if (property != null && value != null && property.CanWrite)
                {
                    property.SetValue(this, value);
                }
            }

            // Values present in the file then override the copied ones. The result is ignored, so
            // with no file the copied values stand.
            ReadData();
            // ReadData puts the file's template in the base field, which this OtherData's getter
            // would otherwise overwrite with its own.
            otherData = base.OtherData ?? otherData;

            // Example: Input "wells\top.dat" gives DataName "top".
            DataName = Path.GetFileNameWithoutExtension(Input);

            // Runs last, after the file values and DataName are in place.
            ComputeStep();
        }

        /// <summary>
        /// Because this hides rather than overrides, Parameter's own methods such as Clone and
        /// WriteTemplate use the base property.
        /// </summary>
        [Category("其它数据"), DisplayName("附加数据"), Editor("BELVOLOR.ConstructionLocal.Editor.EditorMergeParameter, KEIndividual", typeof(System.Drawing.Design.UITypeEditor))]
        public new MergeTemplate OtherData
        {
            get
            {
                // Pushes this field into the base on every read, so base methods see it after any
                // read through this type. The setter stores only the local field.
                base.OtherData = otherData;
                return otherData;
            }
            set
            {
                otherData = value;
            }
        }

        /// <summary>
        /// Separate from Parameter's private otherData; the two are linked only by the getter above
        /// and the constructor.
        /// </summary>
        private MergeTemplate otherData = null;
    }
}
