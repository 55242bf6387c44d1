namespace XAct
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;

    /// <summary>
    /// Extensions to <see cref="IList{T}"/>
    /// </summary>
    public static class IListExtensionsFF
    {

        /// <summary>
        /// Convert a list of type T to a Comma Separated value string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="includePropertyNamesOnFistLine"></param>
        /// <returns></returns>
        public static string ToCsv<T>(this IList<T> data, bool includePropertyNamesOnFistLine = true)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));

            StringBuilder result = new StringBuilder();

            int count;

            if (includePropertyNamesOnFistLine)
            {
                for (count = 0; count < properties.Count; count++)
                {
                    PropertyDescriptor descriptor = properties[count];
                    result.Append(descriptor.Name);
                    if (count < (properties.Count - 1))
                    {
                        result.Append(",");
                    }
                }
                result.Append(System.Environment.NewLine);
            }

            object[] values = new object[properties.Count];
            foreach (T item in data)
            {
                for (count = 0; count < values.Length; count++)
                {
                    values[count] = properties[count].GetValue(item);
                    string text = values[count] == null ? string.Empty : values[count].ToString();
                    // A value with a separator, a quote or a line break is quoted, its quotes doubled.
                    result.Append(text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"");
                    if (count < (values.Length - 1))
                    {
                        result.Append(",");
                    }
                }
                result.Append(System.Environment.NewLine);
            }

            return result.ToString();
        }


    }
}
