namespace XAct
{
    /// <summary>
    /// How far an operation on a hierarchy (such as a directory tree) reaches.
    /// </summary>
    public enum HierarchicalOperationOption
    {
        /// <summary>
        /// The top level only.
        /// </summary>
        TopDirectoryOnly,

        /// <summary>
        /// The top level and all levels beneath it.
        /// </summary>
        DeepTraversal
    }
}
