using XAct.Extensions;
using XAct.Settings;


namespace XAct
{
    /// <summary>
    /// Extensions to the <see cref="Setting"/> type.
    /// </summary>
    public static class SettingExtensions
    {
        /// <summary>
        /// Serialized the current Setting to an equivalent SerializedApplicationSetting to facilitate communication to other services (for administration, or for alteration of, settings).
        /// </summary>
        /// <param name="setting">The setting.</param>
        /// <param name="applicationSettings">The application settings.</param>
        public static SerializedApplicationSetting SerializeAsSerializedSetting(this Setting setting, ApplicationSettings applicationSettings)
        {
            SerializedApplicationSetting result = new SerializedApplicationSetting();

            result.Id = setting.Id;

            ApplicationSettingScope applicationSettingScope = applicationSettings.ContextIdentifier;
            result.EnvironmentIdentifier = applicationSettingScope.EnvironmentIdentifier;
            result.ZoneOrTierIdentifier = applicationSettingScope.ZoneOrTierIdentifier;
            result.HostIdentifier = applicationSettingScope.HostIdentifier;

            result.Key = setting.Name;
            result.Scope = setting.EditingMetadata.Scope;


            SerializedObject serializedObject = setting.Serialize();
            result.SerializationMethod = serializedObject.SerializationMethod;
            result.SerializedValueType = serializedObject.SerializedValueType;
            result.SerializedValue = serializedObject.SerializedValue;

            return result;
        }
    }
}
