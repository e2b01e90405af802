/*
 * Tag objects for tree nodes backed by XML elements, plus small data holders. NodeTagBase keeps
 * the XElement and reads its category attribute. NodeFileTag adds a read-only name and extension
 * shown in a property grid. ChartNodeTag and AdjustNodeTag attach node data and report, lazily,
 * whether that data's input file exists. LayerData and StructureStatistic are plain property bags.
 */
using System.IO;
using System.Xml.Linq;
using WorkData;

namespace ParameterUtil
{
    public class ParamBase
    {
    }

    public class NodeTagBase
    {
        /// <summary>
        /// Browsable(false) keeps the member out of a property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public XElement Element { get; set; }

        /// <summary>
        /// The ?. guards only against a null Element; the category attribute itself must exist, or
        /// reading Value throws.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Category => Element?.Attribute("category").Value;
    }

    public class NodeFolderTag : NodeTagBase
    {
    }

    public class NodeFileTag : NodeTagBase
    {
        public NodeFileTag()
        {

        }
        /// <summary>
        /// The name and extension below come from this element's name attribute.
        /// </summary>
        public NodeFileTag(XElement element)
        {
            Element = element;
        }
        [System.ComponentModel.DisplayName("路径")]
        [System.ComponentModel.ReadOnly(true)]
        public string FileName => Element?.Attribute("name").Value;
        [System.ComponentModel.DisplayName("扩展名")]
        [System.ComponentModel.ReadOnly(true)]
        public string Extension => Path.GetExtension(FileName);
    }

    public class ChartNodeTag : NodeFileTag
    {
        public ChartNodeTag(XElement element, LayerData layerData, BELVOLOR.Construction.Util.ChartNodeData data = null) : base(element)
        {
            Data = data;
            LayerData = layerData;
        }

        public LayerData LayerData { get; private set; }

        private bool? isLoaded;

        [System.ComponentModel.Browsable(false)]
        public bool IsLoaded
        {
            // The existence check runs once and is cached. While Data is null the getter returns
            // false without caching, so setting Data later still triggers the check. The setter
            // overrides the cached value.
            get
            {
                if (isLoaded == null && Data != null)
                {
                    isLoaded = File.Exists(FileHelp.Convert2AbsolutePath(Data.Input));
                }
                return isLoaded ?? false;
            }
            set => isLoaded = value;
        }

        [System.ComponentModel.Browsable(false)]
        public BELVOLOR.Construction.Util.ChartNodeData Data { get; set; }
    }

    public class AdjustNodeTag : NodeFileTag
    {
        public AdjustNodeTag(XElement element, BELVOLOR.Construction.Util.AdjustNodeData data = null) : base(element)
        {
            Data = data;
        }

        private bool? isLoaded;

        [System.ComponentModel.Browsable(false)]
        public bool IsLoaded
        {
            get
            {
                // Same lazy, cached existence check as ChartNodeTag.IsLoaded.
                if (isLoaded == null && Data != null)
                {
                    isLoaded = File.Exists(FileHelp.Convert2AbsolutePath(Data.Input));
                }
                return isLoaded ?? false;
            }
            set => isLoaded = value;
        }

        [System.ComponentModel.Browsable(false)]
        public BELVOLOR.Construction.Util.AdjustNodeData Data { get; set; }
    }

    public class LayerData
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Checked { get; set; }
    }

    public class StructureStatistic
    {
        public string StratumName { get; set; }
        public double Area { get; set; }
        public double AxisLong { get; set; }
        public double AxisShort { get; set; }
        public double ElevationHeigh { get; set; }
        public double ElevationDifference { get; set; }
        public double ElevationScope { get; set; }
    }
}
