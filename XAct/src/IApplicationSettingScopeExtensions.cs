namespace XAct
{
    using XAct.Settings;

    /// <summary>
    /// Extension methods to the <see cref="IApplicationSettingScope"/> contract.
    /// </summary>
    public static class IApplicationSettingScopeExtensions
    {
        /// <summary>
        /// Gets the identity of the scope's context, made of the environment,
        /// zone or tier, and host identifiers, separated by colons.
        /// </summary>
        /// <param name="setting">The setting scope.</param>
        /// <returns></returns>
        public static string ContextIdentity(this IApplicationSettingScope setting)
        {
            // The order is environment, zone or tier, then host, as in "Prod:Web:Srv1". Changing
            // the order changes every identity, and every composite key built from one.
            return StringExtensions.Join(
                new string[] { setting.EnvironmentIdentifier, setting.ZoneOrTierIdentifier, setting.HostIdentifier },
                ":");
        }
    }
}
