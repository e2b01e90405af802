/*
 * Declares a progress callback that receives current and total counts as long values.
 */
namespace ParameterDQ.Construction.Util
{
    public delegate void DelegateProgress(long current, long total);
}
