namespace XAct
{

    using System.Collections.Specialized;

    /// <summary>
    /// Extension methods to the <see cref="StringDictionary"/> type.
    /// </summary>
    public static class StringDictionaryExtensions
    {
        /// <summary>
        /// Gets the value associated with a key. Or returns the default value provided if unfound.
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static TProperty GetValue<TProperty>(this StringDictionary dictionary, string key, TProperty defaultValue)
        {
            // StringDictionary keys are case-insensitive, so "Port" and "port" find the same
            // entry.
            if (!dictionary.ContainsKey(key))
            {
                return defaultValue;
            }

            string stringvalue = dictionary[key];

            // A key that is present but holds null or "" also yields defaultValue.
            if (stringvalue.IsNullOrEmpty())
            {
                return defaultValue;
            }

            TProperty value = stringvalue.ConvertTo<TProperty>();
            // A converted value that IsUnitialized reports true for is replaced by defaultValue
            // too, so that value can never be returned from storage.
            return value.IsUnitialized()
                ? defaultValue
                : value;
        }



    }
}
