/*
 * Eight directions, numbered implicitly 0 to 7 in the listed order.
 */
namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// 井位部署设计中心全向
    /// </summary>
    public enum WellDeployCenterFullDirection
    {
        上, 下, 左, 右, 左上, 右上, 左下, 右下
    }
}
