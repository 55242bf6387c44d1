namespace XAct.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// A group of settings, by name.
    /// </summary>
    public class ModuleSettingGroup : IProfileSettingCollectionAccessor
    {
        private readonly List<Setting> _settings = new List<Setting>();

        List<Setting> IProfileSettingCollectionAccessor.Settings { get { return this._settings; } }

        /// <summary>
        /// Determines whether the group holds a setting of the given name.
        /// </summary>
        /// <param name="settingName">Name of the setting.</param>
        /// <returns></returns>
        public bool ContainsSetting(string settingName)
        {
            return this._settings.Exists(x => x.Name == settingName);
        }

        /// <summary>
        /// Adds the setting.
        /// </summary>
        /// <param name="setting">The setting.</param>
        /// <param name="replaceExisting">if set to <c>true</c>, a setting of the same name is replaced; else it stays.</param>
        public void AddSetting(Setting setting, bool replaceExisting)
        {
            int index = this._settings.FindIndex(x => x.Name == setting.Name);
            if (index < 0)
            {
                this._settings.Add(setting);
            }
            else if (replaceExisting)
            {
                this._settings[index] = setting;
            }
        }
    }
}
