namespace XAct
{
    /// <summary>
    /// Contract for an entity with a settable Id.
    /// </summary>
    /// <typeparam name="TId">The type of the Id.</typeparam>
    public interface IHasId<TId>
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        TId Id { get; set; }
    }
}
