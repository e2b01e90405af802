/*
 * Three options numbered implicitly 0, 1 and 2 in declaration order, so inserting a member shifts
 * the later values.
 */
namespace BELVOLOR.Construction.Util
{
    public enum ConverLableType
    {
        否,
        是,
        与网格同步,
    }
}
