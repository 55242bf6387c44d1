namespace XAct.Settings
{
    using System;
    using XAct.Domain;

    /// <summary>
    /// A named, typed setting value.
    /// </summary>
    public class Setting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Setting"/> class.
        /// </summary>
        public Setting(Guid id, string name, Type valueType, object value, string tag, string description,
                       string metadata, SettingEditingMetadata editingMetadata, OfflineModelState offlineModelState)
        {
            this.Id = id;
            this.Name = name;
            this.ValueType = valueType;
            this.Value = value;
            this.EditingMetadata = editingMetadata;
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        public Type ValueType { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets the editing metadata (null when loaded without editing information).
        /// </summary>
        public SettingEditingMetadata EditingMetadata { get; private set; }

        /// <summary>
        /// Serializes the value (by its TypeConverter, else Xml, else Binary).
        /// </summary>
        /// <returns></returns>
        public SerializedObject Serialize()
        {
            return new SerializedObject(SerializationMethod.TypeConverter, this.ValueType, this.Value);
        }
    }
}
