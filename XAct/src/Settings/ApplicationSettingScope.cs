namespace XAct.Settings
{
    /// <summary>
    /// The context an application's settings apply in.
    /// </summary>
    public class ApplicationSettingScope : IApplicationSettingScope
    {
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
    }
}
