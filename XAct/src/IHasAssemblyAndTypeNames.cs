namespace XAct
{
    /// <summary>
    /// Contract for an entity that names a type, and the assembly it is in.
    /// </summary>
    public interface IHasAssemblyAndTypeNames
    {
        /// <summary>
        /// Gets the name of the assembly.
        /// </summary>
        string AssemblyName { get; }

        /// <summary>
        /// Gets the full name of the type.
        /// </summary>
        string TypeFullName { get; }
    }
}
