namespace XAct
{
    /// <summary>
    /// Contract for a wrapper that gives read access to the item it wraps.
    /// </summary>
    public interface IHasInnerItemReadOnly
    {
        /// <summary>
        /// Gets the inner item, converted to <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type wanted.</typeparam>
        /// <returns></returns>
        T GetInnerItem<T>();
    }
}
