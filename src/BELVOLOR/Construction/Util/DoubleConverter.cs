using System;
using System.ComponentModel;
using System.Globalization;

namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// Shows a double through FmtString in the property grid; typed text is read back as a double.
    /// </summary>
    public class DoubleConverter : System.ComponentModel.DoubleConverter
    {
        protected virtual string FmtString => "{0}";

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double)
            {
                return string.Format(culture, FmtString, value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
