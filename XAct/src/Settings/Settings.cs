namespace XAct.Settings
{
    using System.Collections.Generic;

    /// <summary>
    /// The settings of an application: its own settings, and its modules' groups of settings.
    /// </summary>
    public class Settings : ModuleSettingGroup
    {
        private readonly Dictionary<string, ModuleSettingGroup> _modules = new Dictionary<string, ModuleSettingGroup>();

        /// <summary>
        /// Gets the modules.
        /// </summary>
        public IEnumerable<ModuleSettingGroup> Modules { get { return this._modules.Values; } }

        /// <summary>
        /// Gets the named module, adding it when missing.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="moduleToAddIfMissing">The module to add when none has that name; if null, an empty one.</param>
        /// <returns></returns>
        public ModuleSettingGroup GetModule(string moduleName, ModuleSettingGroup moduleToAddIfMissing)
        {
            ModuleSettingGroup module;
            if (!this._modules.TryGetValue(moduleName, out module))
            {
                module = moduleToAddIfMissing ?? new ModuleSettingGroup();
                this._modules[moduleName] = module;
            }
            return module;
        }

        /// <summary>
        /// Splits a key at its first ':' into the module's name and the setting's name;
        /// a key without one names a setting of no module.
        /// </summary>
        /// <param name="key">The key (e.g. "Core:Foo:LockFrozeMyCore").</param>
        /// <param name="moduleName">Name of the module (e.g. "Core"), or empty.</param>
        /// <param name="settingName">Name of the setting (e.g. "Foo:LockFrozeMyCore").</param>
        public void ExtractModuleAndPath(string key, out string moduleName, out string settingName)
        {
            int index = key.IndexOf(':');
            moduleName = index < 0 ? string.Empty : key.Substring(0, index);
            settingName = key.Substring(index + 1);
        }
    }
}
