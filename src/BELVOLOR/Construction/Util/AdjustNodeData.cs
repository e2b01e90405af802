/*
 * Builds a parameter set by copying matching properties from a parent Parameter through
 * reflection, then calls ReadData, sets DataName from the input file name and calls ComputeStep,
 * in that order. For the property grid it adds three things: a fault layer picked from FileLayers,
 * a well file that is moved next to the input file whenever it is read, and a MergeTemplate that
 * is kept pointing back at this object.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using WorkData;

namespace BELVOLOR.Construction.Util
{
    public class AdjustNodeData : Parameter
    {
        private string wellFile;
        private MergeTemplate otherData;
        [Category("井位校正参数")]
        [DisplayName("\t\t\t\t\t断层层位")]
        [ReadOnly(false)]
        [TypeConverter(typeof(ParameterUtil.Converter.ExpandablelayerConvert))]
        public string FaultLayer { get;set; }
        [Category("井位校正参数")]
        [DisplayName("井位数据")]
        [Browsable(true)]
        [Editor("BELVOLOR.ConstructionLocal.Editor.EditorDialogModel, KEIndividual", typeof(UITypeEditor))]
        public string WellFile
        {
            get
            {
                string file = wellFile;
                // No input directory or no well file gives an empty string, so nothing is copied.
                string dir = Path.GetDirectoryName(FileHelp.Convert2AbsolutePath(Input));
                if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(file))
                    return string.Empty;
                // Example: with Input "d/a.dat", DataName "a" and well file "x/w.txt", the target
                // is "d/a_well_input.txt" under d's absolute path.
                string path = Path.Combine(dir, DataName + "_well_input" + Path.GetExtension(file));
                // The file is moved only when it exists and is not already the target. Later reads
                // find it gone, skip the move, and still return the target path.
                if (File.Exists(file) && !path.Equals(FileHelp.Convert2AbsolutePath(file)))
                {
                    File.Copy(file, path, true);
                    File.Delete(file);
                }
                return FileHelp.Convert2RelativePath(path);
            }
            set { wellFile = value; }
        }
        [Category("其它数据")]
        [DisplayName("附加数据")]
        [Editor("BELVOLOR.ConstructionLocal.Editor.EditorMergeParameter, KEIndividual", typeof(UITypeEditor))]
        public MergeTemplate OtherData
        {
            get
            {
                // Rebinds the template to this object, because the template's DrawParameter is not
                // kept through XML.
                if (this.otherData != null && otherData.DrawParameter != this)
                    otherData.DrawParameter = this;
                return otherData;
            }
            set { otherData = value; }
        }
        [Browsable(false)]
        public List<string> FileLayers { get; set; } = new List<string>();
        public AdjustNodeData(Parameter parent)
        {
            // Copies each parent property that has a non-null value and a writable property here
            // with the same name and type. Other properties are skipped.
            foreach (PropertyInfo p in parent.GetType().GetProperties())
            {
                PropertyInfo p2 = this.GetType().GetProperty(p.Name, p.PropertyType);
                object value = p.GetValue(parent);
                if (p2 != null && value != null && p2.CanWrite)
                {
                    p2.SetValue(this, value);
                }
            }
            ReadData();
            // ReadData puts the file's template in the base field, which this OtherData hides.
            otherData = base.OtherData ?? otherData;
            // Runs after ReadData and overrides any DataName copied from the parent.
            this.DataName = Path.GetFileNameWithoutExtension(Input);
            ComputeStep();
        }
    }
}
