// Stand-in for com.ggb.feature.Parameter, the analysis engine's parameter object, which cannot be
// had here: only the public fields that TectonicParameter reads and writes.
namespace com.ggb.feature
{
    public class Parameter
    {
        public double FR;
        public double centerFR;
        public double wc;
        public float zoom;
        public double minH;
        public double maxH;
        public double Ra;
        public double numP;
        public int lineCount;
        public int nParts;
        public double FL;
        public int to_num;
        public int IsolineSpace;
        public bool selectTo_length;
        public int to_length;
        public double faultWC;
    }
}
