namespace XAct
{

    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Extension methods to NameValueCollection. 
    /// </summary>
    public static class NameValueCollectionExtensions
    {
        private static readonly CultureInfo _invariantCulture = CultureInfo.InvariantCulture;
        
        
        /// <summary>
        /// Converts the Cast values to a dictionary of keys and values
        /// <para>
        /// An item without a key (a query string part with no '=') has no place in a dictionary and is left out.
        /// </para>
        /// </summary>
        /// <param name="thisNameValueCollection"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ToDictionary(this NameValueCollection thisNameValueCollection)
        {
            return thisNameValueCollection.AllKeys.Where(key => key != null)
                .ToDictionary(key => key, key => thisNameValueCollection[key]);
        }


        /// <summary>
        /// Gets the page number embedded into the given key of the form post
        /// or querystring values.
        /// <para>
        /// Used when manually hooking up a page pager.
        /// </para>
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="formOrQueryStringNameValueCollection">The form or query string, passed in as a name value collection.</param>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static T PageNumber<T>(this NameValueCollection formOrQueryStringNameValueCollection, string key)
        {
            return (formOrQueryStringNameValueCollection != null)
                       ? formOrQueryStringNameValueCollection[key].ConvertTo<T>()
                       : default(T);
        }

    }
}
