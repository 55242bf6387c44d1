using XAct.Services;

namespace XAct.Diagnostics
{
    /// <summary>
    /// Defaults to Singleton (note binding).
    /// </summary>
    [DefaultBindingImplementation(typeof(ITraceSwitchServiceConfiguration), BindingLifetimeType.Singleton, Priority.Low /* OK: Overridable*/)]
    public class TraceSwitchServiceConfiguration : ITraceSwitchServiceConfiguration 
    {
        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [reflection enabled].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [reflection enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ReflectionEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [cache trace switches].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [cache trace switches]; otherwise, <c>false</c>.
        /// </value>
        public bool CacheTraceSwitches { get; set; }

        /// <summary>
        /// Gets or sets the default  <see cref="TraceLevel"/>.
        /// </summary>
        /// <value>
        /// The default  <see cref="TraceLevel"/>.
        /// </value>
        public TraceLevel DefaultTraceLevel { get; set; }

        /// <summary>
        /// Gets or sets the default application <see cref="TraceLevel"/>.
        /// </summary>
        /// <value>
        /// The default application <see cref="TraceLevel"/>.
        /// </value>
        public TraceLevel DefaultApplicationTraceLevel { get; set; }


        /// <summary>
        /// These defaults apply until configuration changes them: tracing on, no stack walks,
        /// switches cached, per-type and per-assembly levels None, and the application switch at
        /// Warning.
        /// </summary>
        public TraceSwitchServiceConfiguration():base()
        {
            this.Enabled = true;
            this.ReflectionEnabled = false;
            // Caching reuses one TraceSwitch per name, so a level set on it persists for later
            // lookups.
            this.CacheTraceSwitches = true;
            // None here means only the Application switch can let messages through by default.
            this.DefaultTraceLevel = TraceLevel.None;
            // With Warning, Warning and Error messages pass by default while Info and Verbose are
            // dropped.
            this.DefaultApplicationTraceLevel = TraceLevel.Warning;
        }
    }
}
