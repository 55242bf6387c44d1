namespace XAct.Settings
{
    using System;

    /// <summary>
    /// Information for editing a setting.
    /// </summary>
    public class SettingEditingMetadata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingEditingMetadata"/> class.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="isUnlocked">Tells whether the setting is unlocked.</param>
        /// <param name="isReadable">Tells whether the setting is readable.</param>
        /// <param name="isWritable">Tells whether the setting is writable.</param>
        public SettingEditingMetadata(object defaultValue, Func<bool> isUnlocked, Func<bool> isReadable, Func<bool> isWritable)
        {
        }

        /// <summary>
        /// Gets or sets the scope.
        /// </summary>
        public string Scope { get; set; }
    }
}
