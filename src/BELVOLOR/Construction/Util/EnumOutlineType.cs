/*
 * Three outline options, numbered implicitly 0, 1 and 2 in declaration order.
 */
namespace BELVOLOR.Construction.Util
{
    public enum EnumOutlineType
    {
        无 ,
        层位边界 ,
        工区边界 ,
    }
}
