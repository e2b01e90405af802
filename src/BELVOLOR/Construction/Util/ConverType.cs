/*
 * Two options with explicit values 0 and 1.
 */
namespace BELVOLOR.Construction.Util
{
    public enum ConverType
    {
        否 = 0,
        是 = 1
    }
}
