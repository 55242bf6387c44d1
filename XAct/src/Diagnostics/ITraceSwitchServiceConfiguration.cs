namespace XAct.Diagnostics
{
    /// <summary>
    /// Contract for the configuration of an <see cref="ITraceSwitchService"/>.
    /// </summary>
    public interface ITraceSwitchServiceConfiguration
    {
        /// <summary>
        /// Gets or sets a value indicating whether tracing is enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the caller's type and assembly switches are consulted.
        /// </summary>
        bool ReflectionEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether switches are cached by name.
        /// </summary>
        bool CacheTraceSwitches { get; set; }

        /// <summary>
        /// Gets or sets the default level of type and assembly switches.
        /// </summary>
        TraceLevel DefaultTraceLevel { get; set; }

        /// <summary>
        /// Gets or sets the default level of the application switch.
        /// </summary>
        TraceLevel DefaultApplicationTraceLevel { get; set; }
    }
}
