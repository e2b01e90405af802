/*
 * Holds XML-serializable settings for extras added to a drawing: border, frame, legend layout,
 * scale, title, wells and responsibility table. The title is a template in which "[name]" stands
 * for a name supplied at use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace BELVOLOR.Construction.Util
{
    public class MergeTemplate
    {
        /// <summary>
        /// Kept out of XML so the owning parameter is not serialized with the template. Its owner
        /// must set it again after loading.
        /// </summary>
        [XmlIgnore]
        public Parameter DrawParameter { get; set; }
        public bool AddWithExcute { get; set; } = true;
        public bool IsAddWellBottom { get; set; } = false;
        public bool IsAdd2Result { get; set; } = false;
        public bool IsCutOuterLine { get; set; } = true;
        public bool IsAddVrtWellMerge { get; set; } = true;
        public bool IsAddOrgDuty { get; set; } = true;
        public bool IsAddBorder { get; set; } = true;
        public bool IsAddFrame { get; set; } = true;
        public bool IsAddLegend { get; set; } = true;
        public List<string> LegendLayers { get; set; } = new List<string>();
        /// <summary>
        /// The legend grid defaults to 3 by 3.
        /// </summary>
        public int LegendRows { get; set; } = 3;
        public int LegendColumns { get; set; } = 3;
        public string LegendFile { get; set; }
        public string SymbolFile { get; set; }
        public bool IsAddProportion { get; set; } = true;
        /// <summary>
        /// Defaults to 50000. It only matters when IsAddProportion is set.
        /// </summary>
        public int Proportion { get; set; } = 50000;
        public bool IsAddTitle { get; set; } = true;
        public bool IsSurveyLine { get; set; }
        public string Title { get; set; } = "[name]构造图";
        public SizeF LegendSize { get; set; } = new SizeF(0, 0);
        public bool ArrangeByRow { get; set; } = true;
        public bool IsCurveToFault { get; set; }
        public List<string> WellGroups { get; set; } = new List<string>();
        public List<string> Wells { get; set; } = new List<string>();

        /// <summary>
        /// Example: Title "[name]构造图" with para "T1" gives "T1构造图". A title without "[name]" comes
        /// back unchanged.
        /// </summary>
        public string ConvertPara2Name(string para)
        {
            return Title.Replace("[name]", para);
        }
        /// <summary>
        /// Turns a concrete title back into the template. Example: Title "T1构造图" with name "T1"
        /// gives "[name]构造图". Every occurrence is replaced, and an empty name throws
        /// ArgumentException.
        /// </summary>
        public string ConvertName2Para(string name)
        {
            return Title.Replace(name, "[name]");
        }
        public int LegendPosition { get; set; }
        public int LegendTitlePosition { get; set; }
        public int WellDeflectionTracksDraw { get; set; }

        /// <summary>
        /// Returns fixed text for the collapsed grid row, whatever the settings.
        /// </summary>
        public override string ToString()
        {
            return "边框、图例、井位、责任表等";
        }
    }
}
