/*
 * Gives the base converter the format "{0:F1}", so 2.46 formats as 2.5.
 */
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public class Double1Converter : DoubleConverter
    {
        protected override string FmtString { get{ return "{0:F1}"; } }
    }
}
