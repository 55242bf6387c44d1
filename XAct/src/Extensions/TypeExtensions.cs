namespace XAct.Extensions
{
    using System;

    /// <summary>
    /// Extension methods to the <see cref="Type"/> type.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Gets the default value of the type: null for a reference type (or no type),
        /// else the value type's default.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static object GetDefault(this Type type)
        {
            return (type != null) && type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
