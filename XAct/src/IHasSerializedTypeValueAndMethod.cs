namespace XAct
{
    /// <summary>
    /// Contract for an entity that holds a value serialized to a string,
    /// with the name of its type and the method used to serialize it.
    /// </summary>
    public interface IHasSerializedTypeValueAndMethod
    {
        /// <summary>
        /// Gets or sets the serialization method.
        /// </summary>
        SerializationMethod SerializationMethod { get; set; }

        /// <summary>
        /// Gets or sets the full name of the type of the serialized value.
        /// </summary>
        string SerializedValueType { get; set; }

        /// <summary>
        /// Gets or sets the serialized value.
        /// </summary>
        string SerializedValue { get; set; }
    }
}
