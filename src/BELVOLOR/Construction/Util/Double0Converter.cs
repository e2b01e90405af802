/*
 * Gives the base converter the format "{0:F0}", so 3.6 formats as 4.
 */
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public class Double0Converter : DoubleConverter
    {
        protected override string FmtString => "{0:F0}";
    }
}
