/*
 * Combinable bit flags, one power of two per structure kind; for example High | FaultLow is 1 | 8
 * = 9.
 */
using System;

namespace BELVOLOR.Construction.Util
{
    [Flags]
    public enum StructureType
    {
        High = 1,
        Low = 1 << 1,
        FaultHigh = 1 << 2,
        FaultLow = 1 << 3,
        NoseHigh = 1 << 4,
        NoseLow = 1 << 5,
        /// <summary>
        /// All six bits together, value 63; StructrueNone is 0, the empty combination.
        /// </summary>
        StructrueAll = High | Low | FaultHigh | FaultLow | NoseHigh | NoseLow,
        StructrueNone = 0,
    }
}
