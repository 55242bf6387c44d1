namespace XAct
{
    /// <summary>
    /// Contract for an entity with a readable Id.
    /// </summary>
    /// <typeparam name="TId">The type of the Id.</typeparam>
    public interface IHasIdReadOnly<TId>
    {
        /// <summary>
        /// Gets the Id.
        /// </summary>
        TId Id { get; }
    }
}
