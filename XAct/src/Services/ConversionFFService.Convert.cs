using System;
using System.ComponentModel;
using System.Globalization;
using XAct.Extensions;

namespace XAct.Services
{
    public partial class ConversionFFService
    {
        /// <summary>
        /// Converts the source to the target type.
        /// <para>
        /// Null gives the target type's default; an instance of the target type is returned as is;
        /// otherwise enums, <see cref="IConvertible"/> values and <see cref="TypeConverter"/>s convert,
        /// with the invariant culture.
        /// </para>
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="targetType">The target type.</param>
        /// <returns></returns>
        /// <exception cref="InvalidCastException">No conversion exists.</exception>
        public object Convert(object source, Type targetType)
        {
            if (source == null)
            {
                return targetType.GetDefault();
            }

            if (targetType.IsInstanceOfType(source))
            {
                return source;
            }

            if (targetType.IsEnum)
            {
                string text = source as string;
                return text != null
                           ? Enum.Parse(targetType, text, true)
                           : Enum.ToObject(targetType, source);
            }

            if ((source is IConvertible) && typeof(IConvertible).IsAssignableFrom(targetType))
            {
                return System.Convert.ChangeType(source, targetType, CultureInfo.InvariantCulture);
            }

            TypeConverter targetConverter = TypeDescriptor.GetConverter(targetType);
            if (targetConverter.CanConvertFrom(source.GetType()))
            {
                return targetConverter.ConvertFrom(null, CultureInfo.InvariantCulture, source);
            }

            TypeConverter sourceConverter = TypeDescriptor.GetConverter(source);
            if (sourceConverter.CanConvertTo(targetType))
            {
                return sourceConverter.ConvertTo(null, CultureInfo.InvariantCulture, source, targetType);
            }

            throw new InvalidCastException("Cannot convert {0} to {1}.".FormatStringInvariantCulture(source.GetType(), targetType));
        }
    }
}
