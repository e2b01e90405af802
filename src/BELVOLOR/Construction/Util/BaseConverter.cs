/*
 * Forwards type conversion to a T created once per wrapper: each of the six overridden members
 * passes its arguments to that instance and returns its answer unchanged. Members not overridden
 * here, such as GetStandardValues and GetStandardValuesSupported, run TypeConverter's own defaults
 * rather than T's, so any standard values T offers are not seen through this wrapper.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace BELVOLOR.Construction.Util
{
    /// <summary>
    /// Converts as T does, by handing each call to an instance of T.
    /// </summary>
    public class BaseConverter<T> : TypeConverter where T : TypeConverter, new()
    {
        /// <summary>
        /// Built by T's parameterless constructor when the wrapper is built; every call on this
        /// wrapper reuses it.
        /// </summary>
        private readonly T converter = new T();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return converter.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return converter.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return converter.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return converter.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return converter.GetPropertiesSupported(context);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return converter.GetProperties(context, value, attributes);
        }
    }
}
