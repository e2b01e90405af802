/*
 * Five positions numbered implicitly 0 to 4; the last member is 4.
 */
namespace BELVOLOR.Construction.Util
{
   public enum WellDeployDirection
    {
        左上,
        右上,
        左下,
        右下,
        中心
    }
}
