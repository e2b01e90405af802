/*
 * Four grid options with explicit values 0 through 3, fixed regardless of member order.
 */
namespace BELVOLOR.Construction.Util
{
    public enum ConverGridType
    {
        否 =0,
        剔除 =1,
        抹平 =2,
        抹平固定值 =3
    }
}
