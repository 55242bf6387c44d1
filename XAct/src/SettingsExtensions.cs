namespace XAct
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using XAct.Domain;
    using XAct.Extensions;
    using XAct.Settings;

    /// <summary>
    /// Extension methods to the <see cref="Settings"/> type.
    /// </summary>
    public static class SettingsExtensions
    {

        /// <summary>
        /// Loads the specified settings from a collection of <see cref="XAct.Settings.SerializedApplicationSetting" />.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="serializedSettings">The serialized settings.</param>
        /// <param name="serializedSettingsAreOrdered">if set to <c>true</c> [serializeds settings are ordered].</param>
        /// <param name="includeEditingInformation">if set to <c>true</c> [include editing information].</param>
        /// <param name="isUnlockedCallback"> </param>
        /// <param name="isReadableCallback"> </param>
        /// <param name="isWritableCallback"> </param>
        /// <param name="offlineModelState"> </param>
        /// <exception cref="System.ArgumentNullException">settings</exception>
        public static void Load(this XAct.Settings.Settings settings,
                                SerializedApplicationSetting[] serializedSettings,
                                bool serializedSettingsAreOrdered,
                                bool includeEditingInformation,
                                Func<string, bool> isUnlockedCallback = null, Func<string, bool> isReadableCallback = null,
                                Func<string, bool> isWritableCallback = null, OfflineModelState offlineModelState = OfflineModelState.Clean)
        {

            //We may not need to sort (if SettingsService has already given them to us sorted)
            //but just in case it does not for some reason:
            SerializedApplicationSetting[] applicationSettings =
                serializedSettingsAreOrdered
                ?
                serializedSettings
                :
                serializedSettings.OrderBy(r => r.Key).ThenByDescending(r => r.ZoneOrTierIdentifier).ThenByDescending(r => r.HostIdentifier).ToArray()
;

            //Walk across the settings, deserializing them, and adding them what's inside to the settings object:
            foreach (SerializedApplicationSetting applicationSetting in applicationSettings)
            {

                string moduleName;
                string settingName;
                Type valueType;



                //Key = Core_Foo_LockFrozeMyCore
                //Key = Core:Foo:LockFrozeMyCore
                //Key = Core:Foo:LockFrozeMyChild:Bar
                string key = applicationSetting.Key;

                settings.ExtractModuleAndPath(key, out moduleName, out settingName);
                valueType = applicationSetting.SerializedValueType.IsNullOrEmpty() ? null : AppDomain.CurrentDomain.GetTypeFromTypeFullName(applicationSetting.SerializedValueType);
                object value = applicationSetting.SerializedValueType.IsNullOrEmpty()
                                   ? null
                                   : TypeExtensionsFF.DeSerialize(valueType,
                                                                  applicationSetting.SerializedValue,
                                                                  applicationSetting.SerializationMethod);



                SettingEditingMetadata settingEditingMetadata;

                if (includeEditingInformation)
                {
                    object defaultValue = valueType.GetDefault();

                    settingEditingMetadata =
                        new SettingEditingMetadata(
                            defaultValue,
                            () => isUnlockedCallback(applicationSetting.IsUnlockedInformation),
                            () => isReadableCallback(applicationSetting.IsReadableAuthorisationInformation),
                            () => isWritableCallback(applicationSetting.IsWritableAuthorisationInformation));
                }
                else
                {
                    settingEditingMetadata = null;
                }

                ModuleSettingGroup module = moduleName.IsNullOrEmpty()
                                         ? settings
                                         : settings.GetModule(moduleName, null);

                if (module.ContainsSetting(settingName))
                {
                    //Never update existing:
                    continue;
                }

                Setting setting = new Setting(
                    applicationSetting.Id,
                    settingName,
                    valueType,
                    value,
                    applicationSetting.Tag,
                    applicationSetting.Description,
                    applicationSetting.Metadata,
                    settingEditingMetadata,
                    offlineModelState
                    );

                module.AddSetting(setting,true);
            }
        }



        /// <summary>
        /// Convenience method to get a list of all settings (including those inside nested setting groups).
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns></returns>
        public static List<Setting> GetAllSettings(this XAct.Settings.Settings settings)
        {

            List<Setting> allSettings = new List<Setting>();

            foreach (ModuleSettingGroup group in settings.Modules)
            {
                allSettings.AddRange(((IProfileSettingCollectionAccessor)group).Settings);
            }

            allSettings.AddRange(((IProfileSettingCollectionAccessor)settings).Settings);


            return allSettings;
        }

        /// <summary>
        /// Convenience method to clear a the settings in all setting groups (including those inside
        /// other setting groups.
        /// </summary>
        public static void ClearAllSettings(this XAct.Settings.Settings settings)
        {
            foreach (ModuleSettingGroup group in settings.Modules)
            {
                ((IProfileSettingCollectionAccessor)group).Settings.Clear();
            }

            ((IProfileSettingCollectionAccessor)settings).Settings.Clear();

        }
    }
}
