/*
 * Makes a string property a closed drop-down whose values are the FileLayers list of the object
 * being edited.
 */
using System.ComponentModel;
using System;
using System.ComponentModel.Design;
using WorkData;

namespace ParameterUtil.Converter
{
    public class ExpandablelayerConvert : StringConverter
    {
        /// <summary>
        /// Returns an empty string.
        /// </summary>
        public override string ToString()
        {
            return "";
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Closes UpdateType over the instance's runtime type and calls it through reflection.
            // The result is held as dynamic, so FileLayers is looked up at run time on whatever
            // type the instance has. A type without FileLayers fails at that lookup.
            Type type = context.Instance.GetType();
            dynamic obj = typeof(ExpandablelayerConvert).GetMethod("UpdateType",
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic).MakeGenericMethod(type).Invoke(this, new object[] { context.Instance, type });
            // A null result gives a collection built from null instead of from a list.
            return new StandardValuesCollection(obj == null ? null : obj.FileLayers);
        }

        private T UpdateType<T>(object instance, Type t)
        {
            return (T)System.Convert.ChangeType(instance, typeof(T));
        }

        /// <summary>
        /// Only values from the list can be chosen. Typed text outside the list is not offered as a
        /// choice.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
