/*
 * Builds grid parameters for a layer from the extent of the well coordinates in the database.
 * CreateBaseData first has GetMapRange query the minimum and maximum X and Y of the WellBase rows
 * into the instance fields. It then fills a Parameter with that box, a 640 by 304 grid and
 * project-relative paths, computes its step and writes it.
 */
using BELVOLOR.Construction.Util;
using System.Linq;
using WorkData;
using WorkData.Entity;

namespace ParameterDQ.Construction.Util
{
    public class ParameterDataManager
    {
        /// <summary>
        /// Static, so one border file path is shared by all instances.
        /// </summary>
        private static string borderFile;
        private double xMax;
        private double xMin;
        private double yMax;
        private double yMin;

        public static string BorderFile
        {
            get { return borderFile; }
            set { borderFile = value; }
        }

        public Parameter CreateBaseData(string layerName)
        {
            // When no well has an X or none has a Y, there is no range: nothing is written, and
            // null is returned.
            if (!GetMapRange())
            {
                return null;
            }
            // For example, layer T1 gives ProjectPath\middle\T1.ini, and its output goes to
            // ProjectPath\temp\T1.f(x,y).
            string iniFile = WorkData.Config.ProjectPath + "\\middle\\" + layerName + ".ini";
            Parameter param = new Parameter
            {
                FilePath = iniFile,
                DataRootPath = WorkData.Config.ProjectPath,
                Output = WorkData.Config.ProjectPath + "\\temp\\" + layerName + ".f(x,y)",
                XMin = this.xMin,
                XMax = this.xMax,
                YMin = this.yMin,
                YMax = this.yMax,
                M = 640,
                N = 304,
                Times = 0
            };
            // ComputeStep is called only after the initializer has set the box and M and N.
            param.ComputeStep();
            param.WriteData();
            return param;
        }

        private bool GetMapRange()
        {
            // These are four separate queries over all WellBase rows. The fields are assigned only
            // when every one of the four bounds has a value.
            var minX = WorkData.DBHelp.Db.Queryable<WellBase>().Min(w => w.X);
            var maxX = WorkData.DBHelp.Db.Queryable<WellBase>().Max(w => w.X);
            var minY = WorkData.DBHelp.Db.Queryable<WellBase>().Min(w => w.Y);
            var maxY = WorkData.DBHelp.Db.Queryable<WellBase>().Max(w => w.Y);
            if (minX.HasValue && maxX.HasValue && minY.HasValue && maxY.HasValue)
            {
                xMin = minX.Value;
                xMax = maxX.Value;
                yMin = minY.Value;
                yMax = maxY.Value;
                return true;
            }
            return false;
        }
    }
}
