/*
 * Lists five model-creation methods. Each Description attribute holds display text separate from
 * the member name, and the values run implicitly from 0 through 4 in order.
 */
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public enum ModelCreateType
    {
        [Description("最小张力")]
        XY,
        [Description("反距离加权")]
        IDM,
        [Description("自然临近")]
        NatureNeighbor,
        [Description("最小曲率")]
        Curvature,
        [Description("快速网格化")]
        QuikGrid,
    }
}
