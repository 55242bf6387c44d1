namespace XAct
{
    /// <summary>
    /// The method by which a value is serialized to a string.
    /// </summary>
    public enum SerializationMethod
    {
        /// <summary>
        /// Not set: the entity's own method, or Xml, is used.
        /// </summary>
        None,

        /// <summary>
        /// Not known: a value serialized so cannot be read back.
        /// </summary>
        Unknown,

        /// <summary>
        /// The type's <see cref="System.ComponentModel.TypeConverter"/>.
        /// </summary>
        TypeConverter,

        /// <summary>
        /// The <see cref="System.Xml.Serialization.XmlSerializer"/>.
        /// </summary>
        Xml,

        /// <summary>
        /// The BinaryFormatter, as a base64 string.
        /// </summary>
        Binary,

        /// <summary>
        /// Json (no serializer is available at present).
        /// </summary>
        Json
    }
}
