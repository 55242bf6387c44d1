namespace XAct.Settings
{
    /// <summary>
    /// Contract for the context a setting applies in: environment, zone or tier, and host.
    /// </summary>
    public interface IApplicationSettingScope
    {
        /// <summary>
        /// Gets the environment identifier.
        /// </summary>
        string EnvironmentIdentifier { get; }

        /// <summary>
        /// Gets the zone or tier identifier.
        /// </summary>
        string ZoneOrTierIdentifier { get; }

        /// <summary>
        /// Gets the host identifier.
        /// </summary>
        string HostIdentifier { get; }
    }
}
