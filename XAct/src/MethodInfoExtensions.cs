namespace XAct
{
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Extension methods to the <see cref="MethodBase"/> type (methods and constructors).
    /// </summary>
    public static class MethodInfoExtensions
    {
        /// <summary>
        /// Gets the signature of the method, in the form
        /// "DeclaringClass.Method(Int32 p1,DateTime p2)".
        /// </summary>
        /// <param name="methodInfo">The method info.</param>
        /// <param name="includeClassName">if set to <c>true</c>, the declaring class's name comes first.</param>
        /// <returns></returns>
        public static string ToStringSignature(this MethodBase methodInfo, bool includeClassName)
        {
            string parameters = StringExtensions.Join(
                methodInfo.GetParameters().Select(x => x.ParameterType.Name + " " + x.Name).ToArray(),
                ",");

            return (includeClassName ? methodInfo.DeclaringType.Name + "." : string.Empty) +
                   methodInfo.Name + "(" + parameters + ")";
        }
    }
}
