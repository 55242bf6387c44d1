namespace XAct.Settings
{
    /// <summary>
    /// An application's settings.
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// Gets or sets the context the settings apply in.
        /// </summary>
        public ApplicationSettingScope ContextIdentifier { get; set; }
    }
}
