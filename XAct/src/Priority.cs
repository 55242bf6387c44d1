namespace XAct
{
    /// <summary>
    /// The precedence of an item, in ascending order:
    /// when several bindings name the same contract, the highest wins.
    /// </summary>
    public enum Priority
    {
        /// <summary>
        /// The lowest precedence.
        /// </summary>
        VeryLow,

        /// <summary>
        /// A low precedence, easily overridden.
        /// </summary>
        Low,

        /// <summary>
        /// The normal precedence.
        /// </summary>
        Normal
    }
}
