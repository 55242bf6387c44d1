namespace XAct.Domain
{
    /// <summary>
    /// The state of an entity model held offline, relative to its store.
    /// </summary>
    public enum OfflineModelState
    {
        /// <summary>
        /// Unchanged since it was loaded.
        /// </summary>
        Clean
    }
}
