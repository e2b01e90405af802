/*
 * Gives the generic BaseConverter TypeConverter as its type argument.
 */
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public class BaseTypeConverter : BaseConverter<TypeConverter> { }
}
