namespace XAct.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// Gives access to the settings list held by a setting group.
    /// </summary>
    public interface IProfileSettingCollectionAccessor
    {
        /// <summary>
        /// Gets the settings.
        /// </summary>
        List<Setting> Settings { get; }
    }
}
