namespace XAct
{
    using System.Collections.Generic;
    using XAct.Services;

    /// <summary>
    /// Extension methods to <see cref="object"/>
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts the object to <typeparamref name="T"/>, through the
        /// <see cref="IConversionService"/> that the <see cref="DependencyResolver"/> hands out.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static T ConvertTo<T>(this object source)
        {
            return DependencyResolver.Current.GetInstance<IConversionService>(true).Convert<T>(source);
        }

        /// <summary>
        /// Determines whether the value equals the default of its type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool IsUnitialized<T>(this T value)
        {
            return EqualityComparer<T>.Default.Equals(value, default(T));
        }
    }
}
