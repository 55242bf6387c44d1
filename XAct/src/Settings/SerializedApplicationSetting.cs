namespace XAct.Settings
{
    using System;

    /// <summary>
    /// A setting as it is stored or sent: its value serialized, with its key, scope and context.
    /// </summary>
    public class SerializedApplicationSetting : IApplicationSettingScope
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the key ("Module:SettingName", or "SettingName").
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the scope.
        /// </summary>
        public string Scope { get; set; }

        /// <summary>
        /// Gets or sets the serialization method.
        /// </summary>
        public SerializationMethod SerializationMethod { get; set; }

        /// <summary>
        /// Gets or sets the full name of the type of the serialized value.
        /// </summary>
        public string SerializedValueType { get; set; }

        /// <summary>
        /// Gets or sets the serialized value.
        /// </summary>
        public string SerializedValue { get; set; }

        /// <summary>
        /// Gets or sets the environment identifier.
        /// </summary>
        public string EnvironmentIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the zone or tier identifier.
        /// </summary>
        public string ZoneOrTierIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the host identifier.
        /// </summary>
        public string HostIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        public string Metadata { get; set; }

        /// <summary>
        /// Gets or sets the information passed to the is-unlocked callback.
        /// </summary>
        public string IsUnlockedInformation { get; set; }

        /// <summary>
        /// Gets or sets the information passed to the is-readable callback.
        /// </summary>
        public string IsReadableAuthorisationInformation { get; set; }

        /// <summary>
        /// Gets or sets the information passed to the is-writable callback.
        /// </summary>
        public string IsWritableAuthorisationInformation { get; set; }
    }
}
