namespace XAct
{
    /// <summary>
    /// The level of a trace message.
    /// <para>
    /// The values mirror those of <see cref="System.Diagnostics.TraceLevel"/>,
    /// so the two can be compared as integers.
    /// </para>
    /// </summary>
    public enum TraceLevel
    {
        /// <summary>
        /// Nothing is traced (System.Diagnostics' Off).
        /// </summary>
        None = 0,

        /// <summary>
        /// Error messages.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Warning messages.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Informational messages.
        /// </summary>
        Info = 3,

        /// <summary>
        /// All messages.
        /// </summary>
        Verbose = 4
    }
}
