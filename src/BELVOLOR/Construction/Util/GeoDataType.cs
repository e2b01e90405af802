/*
 * Lists fifteen kinds of geological data with explicit values 0 through 14, so each member keeps
 * its number even if the members are reordered.
 */
namespace BELVOLOR.Construction.Util
{
    public enum GeoDataType
    {
        XYZ = 0,
        Time=1,
        Deep = 2,
        StratumThickness =3,
        WellSandThickness =4,
        WellVaildThickness=5,
        ForecastSandThickness=6,
        ForecastVaildThickness=7,
        Porosity =8,
        Permeability =9,
        WaterSaturation=10,
        BeamWaterSaturation=11,
        DD = 12,
        GD =13,
        SYB = 14
    }
}
