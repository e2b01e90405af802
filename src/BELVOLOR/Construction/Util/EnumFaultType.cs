/*
 * Two fault options, numbered implicitly 0 and 1 in declaration order.
 */
namespace BELVOLOR.Construction.Util
{
    public enum EnumFaultType
    {
        无 ,
        层位断层 ,
    }
}
