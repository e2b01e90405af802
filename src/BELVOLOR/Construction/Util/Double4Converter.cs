/*
 * Gives the base converter the format "{0:F4}", so 3.14159265 formats as 3.1416.
 */
namespace BELVOLOR.Construction.Util
{
    public class Double4Converter : DoubleConverter
    {
        protected override string FmtString { get { return "{0:F4}"; } }
    }
}
