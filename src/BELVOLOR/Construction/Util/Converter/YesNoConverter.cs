/*
 * Shows a bool as 是 or 否 and reads exactly those two strings back as true or false; any other
 * value, text or target type goes on to BooleanConverter unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace BELVOLOR.Construction.Util.Converter
{
    /// <summary>
    /// Shows a bool as 是 / 否 and reads the choice back.
    /// </summary>
    public class YesNoConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
            {
                return (bool)value ? "是" : "否";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text is compared as is, so " 是" with a leading space is not matched here and goes to
            // the base parse.
            if (value is string text && (text == "是" || text == "否"))
            {
                return text == "是";
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
