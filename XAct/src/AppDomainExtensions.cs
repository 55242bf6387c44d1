namespace XAct
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Extension methods to the <see cref="AppDomain"/> type.
    /// </summary>
    public static class AppDomainExtensions
    {
        /// <summary>
        /// Gets the named type from the named assembly,
        /// loading the assembly by name when it is not yet loaded.
        /// </summary>
        /// <param name="appDomain">The application domain.</param>
        /// <param name="assemblyAndTypeNames">The assembly and type names.</param>
        /// <returns>The type, or null if the assembly holds no such type.</returns>
        public static Type GetTypeFromTypeFullName(this AppDomain appDomain, IHasAssemblyAndTypeNames assemblyAndTypeNames)
        {
            Assembly assembly =
                appDomain.GetAssemblies().FirstOrDefault(
                    x => (x.GetName().Name == assemblyAndTypeNames.AssemblyName) || (x.FullName == assemblyAndTypeNames.AssemblyName))
                ?? Assembly.Load(assemblyAndTypeNames.AssemblyName);

            return assembly.GetType(assemblyAndTypeNames.TypeFullName);
        }

        /// <summary>
        /// Gets the type of the given full name from mscorlib or XAct, else from the first
        /// loaded assembly that holds it.
        /// </summary>
        /// <param name="appDomain">The application domain.</param>
        /// <param name="typeFullName">The full name of the type.</param>
        /// <returns>The type, or null if no loaded assembly holds it.</returns>
        public static Type GetTypeFromTypeFullName(this AppDomain appDomain, string typeFullName)
        {
            return Type.GetType(typeFullName)
                   ?? appDomain.GetAssemblies().Select(x => x.GetType(typeFullName)).FirstOrDefault(x => x != null);
        }
    }
}
