/// <summary>
/// Contract for an object that can be marked read only.
/// </summary>
public interface IHasIsReadOnly
{
    /// <summary>
    /// Gets or sets a value indicating whether this instance is read only.
    /// </summary>
    bool IsReadOnly { get; set; }
}
