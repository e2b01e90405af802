/*
 * Gives the generic BaseConverter ExpandableObjectConverter as its type argument.
 */
using System.ComponentModel;

namespace BELVOLOR.Construction.Util
{
    public class BaseExpandableConverter : BaseConverter<ExpandableObjectConverter>{}
}
