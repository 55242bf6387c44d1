namespace XAct
{
    using System.Linq;
    using System.Xml.Serialization;
    using XAct.Services;
    using XAct.Settings;

    /// <summary>
    /// Extension methods to the
    /// <see cref="SerializedApplicationSetting" /> 
    /// type.
    /// </summary>
    public static class SerializedApplicationSettingExtensions
    {
        /// <summary>
        /// Gets the composite key.
        /// <para>
        /// The <see cref="ApplicationSettingScope">Context</see> portion is obtained by invoking <see cref="IApplicationSettingScopeExtensions.ContextIdentity"/>
        /// </para>
        /// </summary>
        public static string CompositeKey(this SerializedApplicationSetting setting)
        {
            // The key is appended after the context identity, so the composite key reads
            // "Prod:Web:Srv1:Timeout". It splits cleanly into four parts only while no part
            // contains a colon.
            return StringExtensions.Join(new string[] { setting.ContextIdentity(), setting.Key }, ":");
        }

    }
}
